/*
 * Builds the galaxy in Awake from StateManager.state, which must already exist. A new game picks 8
 * to 13 solar systems, lays them out at growing distances and records each one's parameters in the
 * saved galaxy state. A restored game rebuilds the systems from those saved values instead. Both
 * paths create each system through SetUpSolarSystem and collect the returned pivots. The galaxy
 * then picks or restores a core prefab and a background texture, and instantiates the core as a
 * child.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Galaxy : MonoBehaviour
{
	public GameObject galacticCore;
	public List<GameObject> solarSystemPivots = new List<GameObject> ();
	

	private bool deathStarGenerated = false;
	/// <summary>
	/// Indexed by solar system index, and 13 names cover the largest count the random roll can
	/// produce.
	/// </summary>
	private string[] solarSystemNames;
	
	void Awake ()
	{
		// Replaces any list set in the Inspector, so the list holds only the pivots created below.
		solarSystemPivots = new List<GameObject>();
		solarSystemNames = new string[] {"System1", "System2", "System3", "System4", "System5", "System6", "System7", "System8", "System9", "System10",
			"System11", "System12", "System13"};

		Debug.Log("Checking for previous games");
		
		if (StateManager.state.isNew) {
			StateManager.state.galaxy = new GalaxyState ();
			StateManager.state.incident = new IncidentState();
			if(StateManager.state.isNew){
				StateManager.state.incident.deathStarGenerated = false;
			}
			// Mathf.Round sends 7.5 to the even 8 and 13.33 to 13, so the count runs from 8 to 13.
			int solarSystems = (int)Mathf.Round (Random.Range (7.5f, 13.33f));
			float distanceFromGalaxy = 240.0f;
			for (int i = 0; i < solarSystems; i++) {
				// The list in a fresh GalaxyState starts empty, so this entry lands at index i,
				// which the writes below depend on.
				StateManager.state.galaxy.solarSystems.Add (new SolarSystemState ());
				float rotationSpeed = Tweak.solarRotationSpeed;
				float planetRotation = Tweak.planetRotation;
				int numOfPlanets = Tweak.numberOfPlanets;
				float starSize = Tweak.starSize * (numOfPlanets * 0.3f);
				// Keeps small stars visible; for example, 1 × (2 × 0.3) = 0.6 is raised to 0.7.
				if (starSize < 0.7) {
					starSize = 0.7f;
				}
				
				// This is so to keep all suns spaced apart
				if (i != 0) {
					// Reads the previous system's planet count, which the last iteration stored,
					// so that store must come before the next iteration.
					float minDistance = Tweak.minSunDistanceFromGalaxy * ((StateManager.state.galaxy.solarSystems [i - 1].numOfPlanets + numOfPlanets) * 3);
					// Distances add up, so every sun sits farther out than the one before it.
					distanceFromGalaxy += 2.0f * minDistance;
				} else {
					distanceFromGalaxy += (Tweak.sunSpacing * numOfPlanets) + (2.0f * starSize * 3.0f);
				}
				
				SolarSystem solar = SetUpSolarSystem (i, numOfPlanets, starSize, planetRotation, rotationSpeed, distanceFromGalaxy);
				// The parameters are saved so a later restore can rebuild the same layout.
				StateManager.state.galaxy.solarSystems [i].numOfPlanets = numOfPlanets;
				StateManager.state.galaxy.solarSystems [i].rotationSpeed = rotationSpeed;
				StateManager.state.galaxy.solarSystems [i].name = solar.name;
				StateManager.state.galaxy.solarSystems [i].distanceFromGalaxy = distanceFromGalaxy;
				StateManager.state.galaxy.solarSystems [i].starSize = starSize;
				
				solarSystemPivots.Add (solar.transform.gameObject);
			}
		} else {
			// Restoring walks backwards, so solarSystemPivots ends up in reverse index order, with
			// the last system first.
			for (int i = StateManager.state.galaxy.solarSystems.Count - 1; i >= 0; i--) {
				int numOfPlanets = StateManager.state.galaxy.solarSystems [i].numOfPlanets;
				// A restore uses the saved rotation, where a new game uses Tweak.planetRotation.
				float planetRotation = StateManager.state.galaxy.solarSystems [i].rotation;
				float rotationSpeed = StateManager.state.galaxy.solarSystems[i].rotationSpeed;
				float distanceFromGalaxy = StateManager.state.galaxy.solarSystems [i].distanceFromGalaxy;
				float starSize = StateManager.state.galaxy.solarSystems [i].starSize;
				SolarSystem solar = SetUpSolarSystem (i, numOfPlanets, starSize, planetRotation, rotationSpeed, distanceFromGalaxy);
				solarSystemPivots.Add (solar.transform.gameObject);
			}
		}


		
		//ADDING RANDOM BACKGROUND---
		string galaxyCoreName;
		if (StateManager.state.isNew) {
			int galaxyCoreCount = 2;
			string[] galaxyCore = new string[galaxyCoreCount];
			string tempGalaxyCoreName = "GalacticCore";
			for (int i = 0; i < galaxyCoreCount; i++) {
				galaxyCore [i] = tempGalaxyCoreName + (i + 1);
			}
			// The integer Random.Range excludes its maximum, so the result is GalacticCore1 or
			// GalacticCore2.
			galaxyCoreName = galaxyCore [Random.Range (0, galaxyCoreCount)];
			
			StateManager.state.galaxy.galaxyCoreType = galaxyCoreName;
			
			int backgroundCount = 6;
			string[] backgroundTempName = new string[backgroundCount];
			string tempBackgroundName = "UniverseBG";
			for (int i = 0; i < backgroundCount; i++) {
				backgroundTempName [i] = tempBackgroundName + (i + 1);
			}
			// Gives UniverseBG1 to UniverseBG6, and the name is saved so a restore loads the same
			// texture.
			string backgroundName = backgroundTempName [Random.Range (0, backgroundCount)];
			StateManager.state.galaxy.universeBackground = backgroundName;
			// A scene object named ParallaxStarsFar must exist, or this dereferences null.
			GameObject.Find("ParallaxStarsFar").renderer.material.mainTexture = Resources.Load(backgroundName) as Texture;

		} else {
			galaxyCoreName = StateManager.state.galaxy.galaxyCoreType;
			GameObject.Find("ParallaxStarsFar").renderer.material.mainTexture = Resources.Load(StateManager.state.galaxy.universeBackground) as Texture;

		}
		// The core is loaded from Resources by the chosen or restored name and centred on the
		// galaxy.
		galacticCore = Instantiate (Resources.Load (galaxyCoreName)) as GameObject;
		galacticCore.transform.position = this.transform.position;
		galacticCore.transform.parent = this.transform;
	
		//Destroy temp since we don't need it anymore
		Destroy (GameObject.Find ("Temp_Removable"));

		if (!StateManager.state.isNew) {
			// This runs after every system is parented, so the saved position moves them all with
			// the galaxy.
			this.transform.position = StateManager.state.galaxy.lastPosition;
		}

	}

	/// <summary>
	/// Creates an empty pivot under the galaxy and a sun object offset from it along the galaxy's
	/// right axis by distanceFromGalaxy. It attaches a SolarSystem holding the index, planet count
	/// and rotation speed, then calls Init.
	/// </summary>
	SolarSystem SetUpSolarSystem (int solarIndex, int numOfPlanets, float starSize, float planetRotation, float rotationSpeed, float distanceFromGalaxy)
	{
		GameObject pivot = new GameObject ();
		pivot.name = "pivot_" + solarSystemNames [solarIndex];
		pivot.transform.parent = this.transform;
		GameObject solar1 = new GameObject ();
		solar1.name = solarSystemNames [solarIndex];
		solar1.transform.position = pivot.transform.position;
		solar1.transform.parent = pivot.transform;
		solar1.transform.position += (this.transform.right * distanceFromGalaxy);

		SolarSystem solarSystem = solar1.AddComponent<SolarSystem> ();
		solarSystem.sun = solar1;
		solarSystem.parentGalaxy = this.transform.gameObject;
		solarSystem.solarIndex = solarIndex;
		solarSystem.numOfPlanets = numOfPlanets;
		solarSystem.rotationSpeed = rotationSpeed;

		solarSystem.Init(solar1, planetRotation, starSize);



		return solarSystem;
	}

	private void Update(){

		if (StateManager.state != null) {
			for (int i = StateManager.state.galaxy.solarSystems.Count - 1; i >= 0; i--) {
				
				
			}
				
			
		}


	}
}
