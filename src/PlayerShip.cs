using UnityEngine;
using System.Collections;

public class PlayerShip : MonoBehaviour {

	public static PlayerShip Instance;

	public float power;
	// The direction that gravity pulls the ship in; the camera turns toward it.
	public Vector3 gravity = Vector3.forward;
	public Trader shipTrader;

	void Awake()
	{
		Instance = this;
		// A first game's state has no ship yet.
		if (StateManager.state.playerShip == null) {
			StateManager.state.playerShip = new PlayerShipState() {
				inventory = new Inventory(),
				fuel = 1000
			};
		}
		// The ship trades from the saved inventory, so its funds are saved and loaded with the game.
		shipTrader = new Trader();
		shipTrader.Inventory = StateManager.state.playerShip.inventory;
	}

	/// <summary>
	/// Stops the ship and shrinks it to nothing over the given number of frames. The object stays,
	/// since others still read its transform.
	/// </summary>
	public IEnumerator ExplodeShip(int frames)
	{
		power = 0;
		rigidbody.velocity = Vector3.zero;
		Vector3 startScale = transform.localScale;
		for (int i = frames - 1; i >= 0; i--) {
			transform.localScale = startScale * ((float)i / frames);
			yield return null;
		}
	}
}
