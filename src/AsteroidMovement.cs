/*
 * Sends an asteroid forward toward the player ship's position at Start, with a slight tumble.
 */
using UnityEngine;

public class AsteroidMovement : MonoBehaviour {

	private float speed = 25f;
	private float speedOffset = 0.2f;

	void Start()
	{
		SetRandomSpeed ();
		AimAtPlayer ();
	}

	void SetRandomSpeed()
	{
		// The factor lies in [0.8, 1.2], so the speed ranges from 20 to 30 units per second.
		speed *= (1  + Random.RandomRange (-speedOffset, speedOffset));
	}

	void AimAtPlayer()
	{
		transform.LookAt (PlayerShip.Instance.transform);
	}

	void MoveAsteroid()
	{
		transform.position = transform.position + ( transform.forward * speed * Time.deltaTime);
		// The object turns one degree per second about its local right axis, and forward turns
		// with it, so the path bends slowly.
		transform.Rotate(Vector3.right * Time.deltaTime);
	}

	void Update()
	{
		MoveAsteroid ();
	}


}
