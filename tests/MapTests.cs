/*
 * Drives the galaxy map and camera with simulated mouse, touch and scroll input, then checks where
 * the dolly and camera end up. Dolly looks up the CameraDolly object by name on each access. Touch
 * replaces the whole touch list with two touches, so pinch gestures can be measured from the
 * distance between them. One test changes the shared Tweak settings and puts them back afterwards.
 */
using UnityEngine;
using Xunit;

public class MapTests
{
	static Transform Dolly { get { return GameObject.Find("CameraDolly").transform; } }

	static void Touch(Vector2 position, Vector2 delta, TouchPhase phase = TouchPhase.Moved)
	{
		// The first touch stays at the origin, so a pinch is set only by the second touch's
		// position and delta.
		Input.touches = new[] { new Touch { position = Vector2.zero }, new Touch { position = position, deltaPosition = delta, phase = phase } };
	}

	[Fact]
	public void MapLooksDownShowsIconsAndPansAndZoomsOnlyWhileShown()
	{
		Play.Game();
		GalaxyMap.ShowGalaxyMap(true);
		Assert.Equal(new Vector3(90, 0, 0), Camera.main.transform.localEulerAngles);
		Assert.NotNull(Object.FindObjectOfType<PlanetEconomyHUD>());

		Vector3 start = Dolly.position;
		Input.mousePosition = new Vector3(100, 100, 0);
		Input.SetMouseButton(0, true);
		Play.Frames(1);
		Input.mousePosition = new Vector3(612, 484, 0);
		Play.Frames(1);
		Input.SetMouseButton(0, false);
		// A drag of 512 by 384 pixels is expected to pan the dolly by 0.5 on both x and z.
		Assert.Equal(start.x + 0.5f, Dolly.position.x, 3);
		Assert.Equal(start.z + 0.5f, Dolly.position.z, 3);

		GalaxyMap.ZoomLevel = 100;
		// The moving touch is 200 pixels from the fixed one and spreading by 50, which halves the
		// zoom from 100 to 50.
		Touch(new Vector2(200, 0), new Vector2(50, 0));
		Play.Frames(1);
		Assert.Equal(50, GalaxyMap.ZoomLevel);
		Assert.Equal(50, Dolly.position.y, 3);
		Assert.Equal(36, Camera.main.fieldOfView, 3);
		// Zoom values are clamped to the range 35 to 800.
		GalaxyMap.ZoomLevel = 5000;
		Assert.Equal(800, GalaxyMap.ZoomLevel);
		GalaxyMap.ZoomLevel = 0;
		Assert.Equal(35, GalaxyMap.ZoomLevel);

		GalaxyMap.ToggleGalaxyMap();
		Assert.Null(Object.FindObjectOfType<PlanetEconomyHUD>());
		// With the map hidden, the same pinch must leave the zoom at 35.
		Touch(new Vector2(200, 0), new Vector2(-100, 0));
		Play.Frames(1);
		Assert.Equal(35, GalaxyMap.ZoomLevel);
	}

	[Fact]
	public void ScrollZoomNeverReachesZero()
	{
		Play.Game();
		Input.SetAxis("Mouse ScrollWheel", 0.001f);
		Play.Frames(1);
		// Tiny scroll steps are expected to leave the orthographic size at 4, well away from zero.
		Assert.Equal(4, Camera.main.orthographicSize, 3);
		Input.SetAxis("Mouse ScrollWheel", 0.004f);
		Play.Frames(1);
		Assert.Equal(4, Camera.main.orthographicSize, 3);
	}

	[Fact]
	public void TouchOverAPlanetPointsTheIndicatorAtIt()
	{
		Play.Game();
		Play.Frames(1);
		ParticleSystem indicator = Play.Field<ParticleSystem>(PlayerShip.Instance.GetComponent<PlanetIndicator>(), "_indicator");
		Transform planet = Play.All<Planet>()[0].transform;
		GalaxyMap.ShowGalaxyMap(true);
		Dolly.position = new Vector3(5000, 0, 5000);
		// The tap is at the screen point used for the dolly. With the dolly far from any planet,
		// the map stays open and the indicator stays off.
		Touch(new Vector2(512, 384), Vector2.zero, TouchPhase.Ended);
		Play.Frames(1);
		Assert.True(GalaxyMap.Viewing);
		Assert.False(indicator.enableEmission);

		Dolly.position = new Vector3(planet.position.x, 0, planet.position.z);
		Touch(new Vector2(512, 384), Vector2.zero, TouchPhase.Ended);
		Play.Frames(1);
		Assert.False(GalaxyMap.Viewing);
		Assert.True(indicator.enableEmission);
		Assert.True(Vector3.Distance((planet.position - indicator.transform.position).normalized, indicator.transform.forward) < 0.01f);

		// Once the ship is 19 units from the planet, the indicator is expected to switch off.
		PlayerShip.Instance.transform.position = planet.position + new Vector3(19, 0, 0);
		Play.Frames(1);
		Assert.False(indicator.enableEmission);
	}

	[Fact]
	public void CameraFollowsTheShipAndTurnsTowardItsGravity()
	{
		Play.Game();
		Transform camera = Camera.main.transform;
		PlayerShip.Instance.transform.position = new Vector3(100, 0, 0);
		PlayerShip.Instance.gravity = Vector3.right;
		Play.Frames(1);
		// After one frame the dolly has only moved part of the way toward the ship at x = 100.
		Assert.InRange(Dolly.position.x, 1, 50);
		Play.Seconds(5);
		Assert.InRange(Dolly.position.x, 99.5f, 100.5f);
		Assert.InRange(camera.localPosition.y, 29.9f, 30.1f);
		// Gravity along +x is expected to turn the camera to a yaw of 270 degrees.
		Assert.InRange(camera.eulerAngles.y, 269.5f, 270.5f);

		TradeMenuManager.Instance.Showing = true;
		Play.Seconds(10);
		// With the trade menu showing, the camera height settles at about half, 15 instead of 30.
		Assert.InRange(camera.localPosition.y, 14.5f, 15.5f);

		// Another camera distance scales the height it settles at; the camera doesn't drift.
		Tweak.cameraDistance = 2;
		// Tweak is shared static state, and tests run one at a time, so finally restores it for
		// the tests that follow.
		try { Play.Seconds(10); Assert.InRange(camera.localPosition.y, 29.5f, 30.5f); }
		finally { Tweak.cameraDistance = 1; }
	}

	[Fact]
	public void ParallaxLayersMoveAgainstTheCamera()
	{
		Play.Game();
		GalaxyMap.ShowGalaxyMap(true);
		Play.Frames(1);
		Material far = GameObject.Find("ParallaxStarsFar").renderer.material;
		Transform medium = GameObject.Find("ParallaxStarsMed").transform;
		Vector2 offset = far.GetTextureOffset("_MainTex");
		Vector3 mediumStart = medium.position;
		Dolly.position += new Vector3(100, 0, 50);
		Play.Frames(1);
		// A dolly move of (100, 0, 50) shifts the far texture by (-0.01, -0.005), 0.0001 per unit.
		// It moves the medium layer by 0.7 of the dolly's move.
		Assert.Equal(offset.x - 0.01f, far.GetTextureOffset("_MainTex").x, 5);
		Assert.Equal(offset.y - 0.005f, far.GetTextureOffset("_MainTex").y, 5);
		Assert.Equal(mediumStart + new Vector3(70, 0, 35), medium.position);
	}
}
