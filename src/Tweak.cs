using UnityEngine;

/// <summary>
/// The game's tuning values. The three read as properties give a fresh value for each new solar
/// system.
/// </summary>
public static class Tweak {

	public static bool gameWillSave = true;

	//=============GALAXY=============
	public static float solarRotationSpeed { get { return Random.Range (0.5f, 2f); } }
	// The angle at which a new system starts around the galaxy.
	public static float planetRotation { get { return Random.Range (0f, 360f); } }
	public static int numberOfPlanets { get { return Random.Range (1, 6); } }
	public static float starSize = 1f;
	public static float minSunDistanceFromGalaxy = 2f;
	public static float sunSpacing = 20f;
	public static bool lineUpPlanets = false;
	public static float sunGravityRadius = 15f;

	//=============PLANETS=============
	// With these, planets sit about 30 to 90 units from their sun.
	public static float planetSpacing = 2f;
	public static float minPlanetDistanceFromSun = 20f;
	public static float planetSize = 4f;
	public static float planetRingRotationSpeed = 10f;

	//=============CAMERA=============
	public static float cameraMoveSpeed = 0.3f;
	public static float cameraZoomSpeed = 2f;
	public static float cameraRotationSpeed = 10f;
	public static float landedCameraDistance = 0.5f;
	// Scales the height the camera settles at.
	public static float cameraDistance = 1f;
}
