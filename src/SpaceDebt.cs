/*
 * Runs the debt countdown on a scene object. The debt and its timer live in
 * StateManager.state.spaceDebt, so they are saved with the game. Awake creates that state if it is
 * missing and marks a new game. Update counts the timer down while no menu is open. When the timer
 * runs out, the player loses unless their funds cover the debt.
 */
using UnityEngine;

public class SpaceDebt : MonoBehaviour {

    const float debtWindow = 100;
    const float debtIncrease = 3;
    public static SpaceDebt Instance;
    /// <summary>
    /// Forwards to the saved state, so StateManager.state must exist before this component wakes.
    /// </summary>
    int debt { 
        get {
            return StateManager.state.spaceDebt.debt;
        }
        set {
            StateManager.state.spaceDebt.debt = value;
        }
    }
    public float debtTimer {
        get {
            return StateManager.state.spaceDebt.debtTimer;
        }
        set {
            Debug.Log(value);
            StateManager.state.spaceDebt.debtTimer = value;
        }
    }
    public bool IsNewGame = false;
    public int Debt { get { return debt; } }

    void Awake () {
        Instance = this;
        // A null spaceDebt means no saved debt, such as after loadState finds no file.
        if(StateManager.state.spaceDebt == null) {
            StateManager.state.spaceDebt = new SpaceDebtState();
            IsNewGame = true;
        }
    }

    void Start () {
        if(IsNewGame) StartSpaceDebt();
        else UpdateInterface();
    }
	
    void Update () {
        // The timer pauses while either menu is open, which also stops DebtCheck from firing again
        // behind the dialogue.
        if(DebtDialogue.Instance.Showing || TradeMenuManager.Instance.Showing)
            return;

        if(debtTimer > 0) {
            debtTimer -= Time.deltaTime;
            TradeMenuManager.UpdateDebtTimer(debtTimer);
        }
        else DebtCheck();
    }

    void DebtCheck() {
        if(GameOverManager.Instance.GameOver) return;

        int funds = PlayerShip.Instance.shipTrader.Inventory.Funds;
        if(funds < debt) {
            GameOverManager.TriggerGameOver();
        } else DebtDialogue.Instance.ShowDialogue();
    }

    public void UpdateInterface() {
        ResourceHUDBinding.RefreshUI();
        TradeMenuManager.UpdateDebtTimer(debtTimer);
        TradeMenuManager.UpdateDebtAmount(debt);
    }

    public void SetNewDebt() {
        PlayerShip.Instance.shipTrader.Inventory.Funds -= debt;
        // debt plus debt times 3 quadruples it: 2000 becomes 8000.
        debt += (int)(debt * debtIncrease);
        debtTimer = debtWindow;
        UpdateInterface();
    }
    /// <summary>
    /// Uses the same formula as SetNewDebt without changing anything, so a preview matches the next
    /// charge.
    /// </summary>
    public int GetNextDebt() {
        return debt + (int)(debt * debtIncrease);
    }

    public void Reset() {
        debtTimer = debtWindow;
        debt = 1000;
    }

    public void SetNewGameTimer() {
        debtTimer = debtWindow;
    }

    public void StartSpaceDebt() {
        debtTimer = debtWindow;
        UpdateInterface();
    }


}
