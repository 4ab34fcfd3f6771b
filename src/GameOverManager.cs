/*
 * Ends the game when the player's ship has no stock and 20 or less funds, or when TriggerGameOver
 * is called, then freezes time and submits a score.
 */
using UnityEngine;
using System.Collections;

public class GameOverManager : MonoBehaviour
{
	public static GameOverManager Instance { get; set; }

	public bool GameOver;
	
	PlayerShip _playerShip;
	
	public static void TriggerGameOver()
	{
		Instance.GameOver = true;
		PlayerShip player = PlayerShip.Instance;
		player.rigidbody.AddExplosionForce(1, player.transform.position, 1);
		player.StartCoroutine(PlayerShip.Instance.ExplodeShip(10));
	}
	
	IEnumerator Start()
	{
		Instance = this;
		_playerShip = FindObjectOfType<PlayerShip>();
		Inventory inv = _playerShip.shipTrader.Inventory;
		
		// Polled every half second; a GameOver set by TriggerGameOver also ends this loop.
		while (!GameOver)
		{
			if (inv.Funds <= 20 && inv.Stock.Count == 0)
			{
				GameOver = true;
			}
			else
			{
				yield return new WaitForSeconds(0.5f);
			}
		}

		// This pause runs before timeScale is zeroed, since scaled waits would never finish
		// afterwards.
		yield return new WaitForSeconds(0.2f);

		Time.timeScale = 0;
		TradeMenuManager.Instance.ShowHUD(false);

		ScoreBoard.Instance.SubmitScore(inv.Funds + SpaceDebt.Instance.Debt);
	}

	public void NewGame()
	{
		StateManager.NewGame();
		StateManager.state.isNew = true;
		Application.LoadLevel(Application.loadedLevel);
		Time.timeScale = 1; 
	}
}
