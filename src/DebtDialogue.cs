using UnityEngine;

/// <summary>
/// Shows the debt that is due and the next one; SpaceDebt waits while it shows.
/// </summary>
public class DebtDialogue : MonoBehaviour {

	public static DebtDialogue Instance;

	public bool Showing;

	[SerializeField]
	private GameObject _panel;
	[SerializeField]
	private UILabel _debtLabel;
	[SerializeField]
	private UILabel _nextDebtLabel;

	void Awake()
	{
		Instance = this;
	}

	public void ShowDialogue()
	{
		_debtLabel.text = "$" + SpaceDebt.Instance.Debt;
		_nextDebtLabel.text = "$" + SpaceDebt.Instance.GetNextDebt();
		Show(true);
	}

	// Called by the pay button.
	public void PayDebt()
	{
		SpaceDebt.Instance.SetNewDebt();
		Show(false);
	}

	void Show(bool show)
	{
		Showing = show;
		_panel.SetActive(show);
	}
}
