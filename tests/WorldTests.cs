/*
 * Loads games and checks the world's moving parts: asteroid spawning and lifetime, turning orbits
 * and rings, orbit lines, planet colliders and which traders planets get. Turn measures the yaw
 * between two rotations, so each test can compare one frame's rotation with its speed times the
 * frame time. The trader test loads three seeds in turn and pools the trader types they produce.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
	[Fact]
	public void AsteroidsComeEverySecondAtTheShipAndAgeAway()
	{
		Play.Game();
		Vector3 ship = PlayerShip.Instance.transform.position;
		AsteroidMovement first = UnityEngine.Object.FindObjectOfType<AsteroidMovement>();
		// The first asteroid spawns 50 units from the ship.
		Assert.Equal(50, Vector3.Distance(first.transform.position, ship), 3);
		Play.Frames(1);
		float distance = Vector3.Distance(first.transform.position, ship);
		Play.Frames(1);
		// The approach speed, measured over one frame, is expected to be between 20 and 30 units
		// per second.
		Assert.InRange((distance - Vector3.Distance(first.transform.position, ship)) / Time.deltaTime, 20, 30);
		Play.Seconds(3.5f);
		Assert.Equal(4, Play.All<AsteroidMovement>().Length);
		Play.Seconds(6.5f);
		// By about 11 seconds in, the first asteroid has aged away and compares false.
		Assert.False(first);
	}

	/// <summary>
	/// The result is in degrees from 0 to 360, so small turns read directly.
	/// </summary>
	static float Turn(Quaternion from, Quaternion to) { return (Quaternion.Inverse(from) * to).eulerAngles.y; }

	[Fact]
	public void PlanetsSystemsAndRingsTurn()
	{
		Play.Game();
		Planet planet = Play.All<Planet>()[0];
		SolarSystem system = planet.parentSolarSystem.GetComponent<SolarSystem>();
		Quaternion orbit = planet.transform.parent.localRotation, spin = planet.transform.localRotation;
		Quaternion aroundGalaxy = system.transform.parent.localRotation;
		Transform ring = new GameObject("Ring").AddComponent<RotateRing>().transform;
		Play.Frames(1);
		float dt = Time.deltaTime;
		// Orbit and spin both turn by 0.2 × rotationSpeed per second, wrapped into 0 to 360 by
		// Mathf.Repeat.
		Assert.Equal(Mathf.Repeat(0.2f * planet.rotationSpeed * dt, 360), Turn(orbit, planet.transform.parent.localRotation), 2);
		Assert.Equal(Mathf.Repeat(0.2f * planet.rotationSpeed * dt, 360), Turn(spin, planet.transform.localRotation), 2);
		Assert.Equal(system.rotationSpeed * dt, Turn(aroundGalaxy, system.transform.parent.localRotation), 2);
		Assert.Equal(Tweak.planetRingRotationSpeed * dt, ring.localEulerAngles.y, 2);
	}

	[Fact]
	public void EachPlanetHasARingAroundItsSunThatCanBeHidden()
	{
		Play.Game();
		foreach (Planet planet in Play.All<Planet>())
		{
			PolyLine line = planet.orbitRing.GetComponent<PolyLine>();
			Assert.Equal(65, line.points.Length);
			// 65 points give 130 vertices, two per point.
			Assert.Equal(130, line.GetComponent<MeshFilter>().mesh.vertices.Length);
			Assert.Same(planet.parentSun.transform, line.transform.parent);
			Assert.True(Vector3.Distance(planet.parentSun.transform.position, line.transform.position) < 0.001f);
			float radius = Vector3.Distance(planet.transform.position, planet.parentSun.transform.position);
			// Points are relative to the ring, which sits on the sun, so their length equals the
			// planet's orbit radius.
			Assert.Equal(radius, line.points[0].position.magnitude, 2);
			Assert.Equal(radius, line.points[20].position.magnitude, 2);
			Assert.Same(Resources.Load("Line Material"), line.renderer.material);
		}
		Planet.SetOrbitLineVisibility(false);
		Assert.All(Play.All<Planet>(), p => Assert.False(p.orbitRing.activeSelf));
		Planet.SetOrbitLineVisibility(true);
		// Hiding deactivates each ring, and showing must make it active in the hierarchy again.
		Assert.All(Play.All<Planet>(), p => Assert.True(p.orbitRing.activeInHierarchy));
	}

	[Fact]
	public void PointOnSurfaceAndColliderSwitchedOnAfterAFifthOfASecond()
	{
		Play.Game();
		Planet planet = Play.All<Planet>()[0];
		// The surface point lies 1.4 times the planet's x scale from its centre, in the given
		// direction.
		Assert.Equal(planet.transform.position + Vector3.up * 1.4f * planet.transform.localScale.x, planet.PointOnSurface(Vector3.up));
		planet.StartCoroutine(planet.DoEnableCollider());
		Play.Seconds(0.1f);
		// The collider is still off at 0.1 s and on by 0.25 s, bracketing the fifth of a second.
		Assert.False(planet.sphereCollider.enabled);
		Play.Seconds(0.15f);
		Assert.True(planet.sphereCollider.enabled);
	}

	[Fact]
	public void PlanetsGetEachOfTheEightTradersAndTradersListTheirGoods()
	{
		HashSet<Type> traders = new HashSet<Type>();
		// No single seed is relied on to produce all eight trader types, so three are pooled.
		for (int seed = 1; seed <= 3; seed++)
		{
			Play.Game(seed);
			foreach (Planet planet in Play.All<Planet>()) traders.Add(planet.trader.GetType());
		}
		Assert.Equal(8, traders.Count);
		foreach (Type type in traders)
		{
			Trader trader = (Trader)Activator.CreateInstance(type);
			Assert.NotEmpty(trader.GeneratedProducts);
			Assert.NotEmpty(trader.NeededProducts);
			Assert.NotEmpty(trader.ExcludedProducts);
			// No product type a trader generates may also be one it excludes.
			Assert.Empty(trader.GeneratedProducts.Select(p => p.GetType()).Intersect(trader.ExcludedProducts.Select(p => p.GetType())));
		}
		Assert.Empty(new Trader().GeneratedProducts);
	}
}
