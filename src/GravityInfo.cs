using UnityEngine;

/// <summary>
/// The reach of a body's gravity; the radius also sizes its gravity trigger.
/// </summary>
[System.Serializable]
public class GravityInfo {
	public Transform transform;
	public float gravityRadius = 3f;
	public float gravityRadiusSqr;
}
