/*
 * Runs an in-app purchase panel that sends buy and restore requests through a parent gate before
 * calling native store functions. Start initializes the gate and points all three buttons at one
 * listener, which tells them apart by GameObject name. Each press clears the gate's finish
 * callbacks before adding its own, so only the latest action runs.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IAPController : MonoBehaviour
{

    /// <summary>
    /// The __Internal binding resolves to functions linked into the player binary itself.
    /// </summary>
    [DllImport ("__Internal")]
    public static extern bool CanPurchase();
    [DllImport ("__Internal")]
    public static extern  void BuySomething(string PID, string ObjName, string FunName, string ValName);
    [DllImport ("__Internal")]
    public static extern  void RestoreBuy();
    [DllImport ("__Internal")]
    public static extern  void init();
    [DllImport ("__Internal")]
    public static extern void RemoveObserver();

    public string IapID = "com.ixmero.shoppingmall.fourgame";

    public GameObject _buy_floos_btn;
    public GameObject _restore_buy_floos_btn;
    public GameObject _close_btn;

    public string ObjName;
	public string FunName;
	public string ValName;

    public ParentGate gate;

    void Start() {
        gate.Init();
        UIEventListener.Get(_buy_floos_btn).onClick = BuyEventListener;
        UIEventListener.Get(_restore_buy_floos_btn).onClick = BuyEventListener;
        UIEventListener.Get(_close_btn).onClick = BuyEventListener;
    }

    void OnDestroy() {
        RemoveObserver();
    }

    void BuyEventListener(GameObject _target) {

        // Matching is by exact object name, so renaming a button in the scene leaves its branch
        // unreachable.
        if (_target.gameObject.name.Equals("buy_floos_btn")) {
            gate.onFinished.Clear();
            gate.AddOnFinished(GoBuySomething);
            gate.ShowUI(true);
        }
        else if (_target.gameObject.name.Equals("restore_buy_floos_btn")) {
            gate.ShowUI(true);
            gate.onFinished.Clear();
            gate.AddOnFinished(RestoreBuy);
        }
        else if (_target.gameObject.name.Equals("close_btn")) {
            ShowUI(false);
        }
	}

	void GoBuySomething() {
        gate.ShowUI(false);

		BuySomething(IapID, ObjName, FunName, ValName);
    }

	void GoRestoreBuy() {
        gate.ShowUI(false);
		RestoreBuy();
	}

	public void ShowUI(bool isShow) {
        gameObject.SetActive(isShow);
	}

	void GoOn() {
	}

	void GoOnSuccess() {
		// Setting gameLock to 1 in PlayerPrefs keeps the unlock across sessions.
		PlayerPrefs.SetInt("gameLock", 1);
        FloorChooseMgr.Instance().UnluckGame();
        ShowUI(false);
	}

	void GoOnFail() {
	}

	void GoOnRestore() {
		PlayerPrefs.SetInt("gameLock", 1);
        FloorChooseMgr.Instance().UnluckGame();
        ShowUI(false);
	}

	void CheckNet() {
	}
}
