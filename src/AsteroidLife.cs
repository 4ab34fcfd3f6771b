/*
 * Destroys its object ten seconds after Start through a coroutine, then logs it.
 */
using UnityEngine;
using System.Collections;

public class AsteroidLife : MonoBehaviour {

	private float life = 10f;

	void Start()
	{
		StartCoroutine ("AgeAsteroid");
	}


	IEnumerator AgeAsteroid()
	{
		yield return new WaitForSeconds(life);
		Destroy (gameObject);
		Debug.Log ("Destroyed Asteroid");
	}
}
