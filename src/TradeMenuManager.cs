using UnityEngine;

public class TradeMenuManager : MonoBehaviour {

	public static TradeMenuManager Instance;

	// True while the trade menu is open; the debt timer waits and the camera comes closer.
	public bool Showing;

	[SerializeField]
	private GameObject _hud;
	[SerializeField]
	private UILabel _debtTimerLabel;
	[SerializeField]
	private UILabel _debtAmountLabel;

	void Awake()
	{
		Instance = this;
	}

	public void ShowHUD(bool show)
	{
		_hud.SetActive(show);
	}

	public static void UpdateDebtTimer(float timeLeft)
	{
		Instance._debtTimerLabel.text = ((int)timeLeft).ToString();
	}

	public static void UpdateDebtAmount(int debt)
	{
		Instance._debtAmountLabel.text = "$" + debt;
	}
}
