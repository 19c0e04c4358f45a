using UnityEngine;

/// <summary>
/// In-app purchase of the key and crown pack through the store; mapAI's buy and restore buttons
/// call it through instance.
/// </summary>
public class InApp : MonoBehaviour {
	public static InApp instance;
	void Start () {
		instance = this;
	}
	public void onBuy1 () {
		Store.Buy ("keys_crowns_pack", onPurchased);
	}
	// Each purchase the store restores is handed on like a new one.
	public void RestorePurchases () {
		Store.Restore (onPurchased);
	}
	void onPurchased (string product) {
		mapAI.instanse.onBuyed ();
	}
}
