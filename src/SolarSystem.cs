/*
 * Builds a star system at runtime: Init loads the sun prefab, scales it by starSize, gives it a
 * trigger sphere as a gravity well, then either rolls new planets or rebuilds them from the saved
 * values in StateManager.state. Both paths go through SetUpPlanet, which hangs each planet on its
 * own pivot under the sun. Update spins the parent transform at the speed saved for this system,
 * and OnApplicationQuit writes that parent's yaw back into state. solarIndex and numOfPlanets must
 * be set before Init, since every state lookup uses them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SolarSystem : MonoBehaviour 
{
	public int solarIndex;

	public GameObject sun;
	public GameObject parentGalaxy;

	public float rotationSpeed;

	public int numOfPlanets;

	public string[] planetNames = {"Planet1", "Planet2", "Planet3", "Planet4", "Planet5", 
		"Planet6", "Planet7", "Planet8", "Planet9", "Planet10", "Planet11", "Planet12"};
	public List<Planet> planetarySystems = new List<Planet>(); 
	public List<GameObject> planets = new List<GameObject>();
	public List<GameObject> planetPivots = new List<GameObject>();

	/// <summary>
	/// Loaded by index: index 0 is held for the single death star, and ordinary random picks use 1
	/// to 7.
	/// </summary>
	string[] planetTypes = {"Planet_Deathstar", "Planet_Dinosaur", "Planet_Prism", "Planet_Junk", "Planet_Jungle", "Planet_Ice", "Planet_Desert", "Planet_Water"};

	/// <summary>
	/// The transform must have a parent, because its yaw is set here and turned in Update.
	/// </summary>
	public void Init(GameObject parent, float pivotRotation, float starSize)
	{
		// Create new planet list which will be inited later
		planets = new List<GameObject>();

		// Load and set up the sun
		sun = Instantiate(Resources.Load("Sun")) as GameObject;
		sun.tag = "Sun";
		sun.name = "Sun_" + gameObject.name;
		sun.transform.parent = parent.transform;
		sun.transform.position = parent.transform.position;

		// Scale the star (particles)
		ParticleSystem p = sun.GetComponent<ParticleSystem>();
		p.startSize = p.startSize * starSize;

		// Scale the star (mesh) 
		sun.transform.localScale = sun.transform.localScale * starSize;


		// Tweak: Add a gravity well to the sun.
		GameObject gravWell = new GameObject("SunGravityWell");
		SphereCollider c = gravWell.AddComponent<SphereCollider>();		
		c.radius = Tweak.sunGravityRadius;
		c.isTrigger = true;
		gravWell.transform.parent = sun.transform;
		gravWell.transform.localPosition = Vector3.zero;
		gravWell.layer = 9;

		if (Tweak.lineUpPlanets == false)
			transform.parent.transform.eulerAngles = new Vector3(0, pivotRotation, 0);

		// Check if this is a new file
		if (StateManager.state.isNew == true)
		{
			// A new save starts with a fresh list; one PlanetState is added at the top of each
			// pass, so planets[i] exists when it is written below.
			StateManager.state.galaxy.solarSystems[solarIndex].planets = new List<PlanetState> ();

			float planetDistances = Tweak.planetSpacing;

			float distanceFromSun = Tweak.minPlanetDistanceFromSun;

			// Starts at -1 so the first increment gives 0; past the last name it wraps to the
			// first.
			int index = -1;

			for (int i = 0; i < numOfPlanets; i ++)
			{
				// Bookkeeping
				StateManager.state.galaxy.solarSystems [solarIndex].planets.Add (new PlanetState ());

				// With twelve names, i = 11 uses index 11; on i = 12 index resets to -1 and the
				// increment gives 0, so Planet1 is reused.
				if (index >= planetNames.Length - 1)
					index = -1;

				index ++;

				// Generates rotation
				float planetRotation = Random.rotation.y * 360;

				// For solarIndex 2 and index 0 this gives s2_Planet1.
				string planetName = "s" + solarIndex + "_" + planetNames[index];

				int planetType;

				// Check death star generation
				if (Random.Range(0,35) == 0 && StateManager.state.incident.deathStarGenerated == false) 
				{
					planetType = 0;
					StateManager.state.incident.deathStarGenerated = true;
				}
				else 
					planetType = Random.Range(1,planetTypes.Length); 

				// Increment distance from sun
				distanceFromSun += planetDistances + Random.Range(8f,13f);

				float maxRange = 100;
				float normalization = 0.2f;

				AnimationCurve planetSizeCurve = new AnimationCurve ();
				planetSizeCurve.AddKey (maxRange * 0.3f, 0.5f);
				planetSizeCurve.AddKey (maxRange * 0.6f, 1.2f);
				planetSizeCurve.AddKey (maxRange * 0.9f, 0.7f);


				// The curve holds 0.5 below distance 30 and 0.7 past 90, and blends between keys,
				// so a planet at 45 gets a value between 0.5 and 1.2 before scaling by the tweak
				// and the star size.
				float planetSize = planetSizeCurve.Evaluate (distanceFromSun) * (Tweak.planetSize * starSize);

				AnimationCurve rotationCurve = new AnimationCurve ();
				// All keys scale with 100 minus distance, so farther planets turn slower; at
				// distance 50 the keys are 10, 6 and 2, and past 100 they go negative.
				rotationCurve.AddKey (0, 1 * normalization * (maxRange - distanceFromSun));
				rotationCurve.AddKey (0.85f, 0.6f * normalization * (maxRange - distanceFromSun));
				rotationCurve.AddKey (1, 0.2f * normalization * (maxRange - distanceFromSun));

				float rotationSpeed = rotationCurve.Evaluate (Random.Range (0, 1.0f));

				SetUpPlanet (i, planetRotation, rotationSpeed, planetSize, planetName, planetType, distanceFromSun);

				// Stored after SetUpPlanet so the load branch can rebuild the same planet from
				// these six values.
				StateManager.state.galaxy.solarSystems [solarIndex].planets [i].rotation = planetRotation; 
				StateManager.state.galaxy.solarSystems [solarIndex].planets [i].rotationSpeed = rotationSpeed; 
				StateManager.state.galaxy.solarSystems [solarIndex].planets [i].planetSize = planetSize; 
				StateManager.state.galaxy.solarSystems [solarIndex].planets [i].name = planetName; 
				StateManager.state.galaxy.solarSystems [solarIndex].planets [i].type = planetType;
				StateManager.state.galaxy.solarSystems [solarIndex].planets [i].distanceFromSun = distanceFromSun;
			}
		}
		else 
		{
			// Load from state
			for (int i = 0; i < numOfPlanets; i ++)
			{
				float planetRotation = StateManager.state.galaxy.solarSystems[solarIndex].planets[i].rotation;
				float rotationSpeed = StateManager.state.galaxy.solarSystems[solarIndex].planets[i].rotationSpeed;
				float planetSize = StateManager.state.galaxy.solarSystems[solarIndex].planets[i].planetSize;
				string planetName = StateManager.state.galaxy.solarSystems[solarIndex].planets[i].name;
				int planetType = StateManager.state.galaxy.solarSystems[solarIndex].planets[i].type;
				float distanceFromSun = StateManager.state.galaxy.solarSystems[solarIndex].planets[i].distanceFromSun;

				SetUpPlanet(i, planetRotation, rotationSpeed, planetSize, planetName, planetType, distanceFromSun);
			}
		}
	}

	/// <summary>
	/// Rotating the pivot, which sits at the sun's position, orbits the planet, because the planet
	/// is offset along the pivot's local x by distanceFromSun.
	/// </summary>
	public void SetUpPlanet (int planetIndex, float planetRotation, float rotationSpeed, float planetSize, string planetName, int planetType, float distanceFromSun)
	{
		// Create pivot: for rotation around sun.
		GameObject pivot= new GameObject();
		pivot.name = "Planet_pivot_" + planetName;		
		pivot.transform.position = sun.transform.position;
		pivot.transform.parent = sun.transform;	
		planetPivots.Add(pivot);
		
		// Load planet
		GameObject _planet = Instantiate(Resources.Load(planetTypes[planetType])) as GameObject;
		_planet.name = planetName;
		_planet.transform.position = pivot.transform.position;
		_planet.transform.parent = pivot.transform;
		_planet.transform.localPosition += new Vector3(distanceFromSun,0,0);		
		_planet.transform.localScale = _planet.transform.localScale * planetSize;


		// Create the economy HUD
		GameObject hud = Instantiate (Resources.Load ("EconomyHUD")) as GameObject;
		hud.transform.position = _planet.transform.position;
		hud.transform.parent = _planet.transform;

		// Add and init planet component
		Planet p = _planet.AddComponent<Planet>();
		p.planetType = planetTypes[planetType];
		p.parentSun = sun;
		p.parentSolarSystem = this.gameObject;
		p.rotationSpeed = rotationSpeed;
		p.solarIndex = solarIndex;
		p.planetIndex = planetIndex;
		p.trader = DebugAddTrader();
		p.Init (planetRotation);

		gameObject.transform.position = transform.position;
		gameObject.transform.parent = sun.transform;

		// Add planet component and planet to lists.		  
		planetarySystems.Add(p);		
		planets.Add(_planet);		
	}
	
	/// <summary>
	/// Chooses one of eight trader kinds at random, independent of planetType.
	/// </summary>
	private Trader DebugAddTrader()
	{
		List<Trader> allTraders = new List<Trader> () { new DesertTrader(), new DinosaurTrader(), new IceTrader(), new DeathStarTrader(), new JunkTrader(), new PrismTrader(), 
			new WaterTrader(), new JungleTrader() } ;

		return allTraders [Random.Range (0, allTraders.Count)];
	}

	public void OnApplicationQuit()
	{
		StateManager.state.galaxy.solarSystems [solarIndex].rotation = transform.parent.rotation.eulerAngles.y;
	}
	

	void Update ()
	{		
		// Rotate solar system
		if (Tweak.lineUpPlanets == false)
			transform.parent.transform.Rotate(Vector3.up * StateManager.state.galaxy.solarSystems[solarIndex].rotationSpeed * Time.deltaTime);

	}

	void OnDrawGizmos()
	{
		if (sun != null && parentGalaxy != null)
			Gizmos.DrawLine(sun.transform.position, parentGalaxy.transform.position);
	}
}
