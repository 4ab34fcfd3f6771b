using UnityEngine;

public class GameManager : MonoBehaviour {
	
	public static bool initialized = false; 
	public static bool save = Tweak.gameWillSave;
	
	void Awake()
	{
		// State is loaded before the galaxy and the ship are created.
		StateManager.state = StateManager.loadState();

		GameObject gal = new GameObject() { name = "Galaxy" };
		gal.AddComponent<Galaxy>();

		Instantiate(Resources.Load("PlayerShip"));

		// if name is not set, switch scene
		if (PlayerPrefs.GetString("PlayerName") == string.Empty){
			Application.LoadLevel("PlayerSetup");
		}
		
		initialized = true;
	}
	
	void OnApplicationQuit(){
		if (!save) return;
		// The systems and planets write their rotations into the state before it is saved.
		foreach (SolarSystem solar in FindObjectsOfType(typeof(SolarSystem))) solar.OnApplicationQuit();
		foreach (Planet planet in FindObjectsOfType(typeof(Planet))) planet.OnApplicationQuit();
		StateManager.saveState();
	}
}
