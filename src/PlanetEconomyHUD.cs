using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The economy icons over a planet, shown only while the galaxy map is.
/// </summary>
public class PlanetEconomyHUD : MonoBehaviour {

	static List<PlanetEconomyHUD> huds = new List<PlanetEconomyHUD>();

	void Awake()
	{
		huds.Add(this);
		gameObject.SetActive(GalaxyMap.Viewing);
	}

	void OnDestroy()
	{
		huds.Remove(this);
	}

	public static void ShowIcons(bool show)
	{
		foreach (PlanetEconomyHUD hud in huds)
			hud.gameObject.SetActive(show);
	}
}
