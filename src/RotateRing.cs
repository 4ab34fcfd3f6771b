/*
 * Spins its object about local up by Tweak.planetRingRotationSpeed degrees per second.
 */
using UnityEngine;

public class RotateRing : MonoBehaviour {
	
	void Update () {
		transform.Rotate (Vector3.up, Tweak.planetRingRotationSpeed * Time.deltaTime);
	}
}
