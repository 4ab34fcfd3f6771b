/*
 * Static galaxy-map state: showing it turns the main camera straight down, and each toggle shows
 * or hides the planet HUD icons to match.
 */
using UnityEngine;

public class GalaxyMap
{
	private static float _zoomLevel = 35;

	private static bool _viewing = false;
	public static bool Viewing{ get{ return _viewing; } }

	public static float ZoomLevel{
		get{ return _zoomLevel; }
		// Clamped to 35–800, so 900 becomes 800.
		set{ _zoomLevel = Mathf.Clamp(value, 35, 800); }
	}

	public static void ToggleGalaxyMap()
	{
		ShowGalaxyMap(!Viewing);
	}

	public static void ShowGalaxyMap(bool show)
	{
		_viewing = show;
		if (_viewing)
			Camera.main.transform.localEulerAngles = new Vector3(90, 0, 0) ;
		PlanetEconomyHUD.ShowIcons(show);
	}
}
