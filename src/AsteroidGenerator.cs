/*
 * Spawns asteroids around the player without end. Each run of the GenerateAsteroid coroutine
 * clones the Asteroid prefab at spawnDistance from the player ship, in a random direction on the
 * horizontal plane. It then waits spawnDelay seconds and starts a fresh coroutine for the next
 * asteroid.
 */
using UnityEngine;
using System.Collections;

public class AsteroidGenerator : MonoBehaviour {

	/// <summary>
	/// Points at whichever instance ran Awake last.
	/// </summary>
	public static AsteroidGenerator Instance;

	public GameObject Asteroid;
	private float spawnDistance = 50.0f;
	private float spawnDelay = 1.0f; 

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		GenerateNewAsteroid();
	}


	public void GenerateNewAsteroid()
	{
		StartCoroutine("GenerateAsteroid");
	}

	IEnumerator GenerateAsteroid()
	{
		GameObject _clone = Instantiate (Asteroid) as GameObject;
		
		Vector2 randomCirclePos = Random.insideUnitCircle;
		Vector3 playerPos = PlayerShip.Instance.transform.position;
		Vector3 randomDir = new Vector3 (randomCirclePos.x, 0, randomCirclePos.y);
		Vector3 spawnPos = playerPos + randomDir.normalized * spawnDistance;
		_clone.transform.position = spawnPos;
		yield return new WaitForSeconds(spawnDelay);
		// The string-named start means StopCoroutine("GenerateAsteroid") can halt the chain.
		GenerateNewAsteroid();
	}
}
