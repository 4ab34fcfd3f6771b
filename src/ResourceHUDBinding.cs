/*
 * Writes the player's funds and fuel into two HUD labels found by name; the static setters only
 * work after Awake has cached the labels.
 */
using UnityEngine;

public class ResourceHUDBinding : MonoBehaviour {
	
	static UILabel fundsLabel;
	static UILabel fuelLabel;
	
	void Awake() {
		fundsLabel = GameObject.Find("Funds Label").GetComponent<UILabel>();
		fuelLabel = GameObject.Find("Fuel Label").GetComponent<UILabel>();
		RefreshUI();
	}
	
	public static string Fuel { 
		set { 
			fuelLabel.text = value; 
		}
	}
	
	public static string Funds {
		set {
			fundsLabel.text = ("$" + value);
		}
	}
	
	public static void RefreshUI() {
		if (PlayerShip.Instance.shipTrader != null) 
			Funds = PlayerShip.Instance.shipTrader.Inventory.Funds.ToString();
		// Fuel is truncated, so 12.9 shows as 12.
		if (StateManager.state.playerShip != null)
            Fuel = ((int)StateManager.state.playerShip.fuel).ToString();
	}		
}
