using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// Shop scene: the character carousel, the selected character and the star balance.
/// </summary>
public class PurchasePage : MonoBehaviour {
	public static bool fromPurchase;
	public static PurchasePage Instance;
	/// <summary>
	/// The PlayerInfo items under purchaseCharHolder.
	/// </summary>
	public static List<GameObject> hammers = new List<GameObject>();

	public Text UIStarBalance, UIStarShadow;
	public GameObject purchaseCharHolder, arrow;

	static readonly Color LOCKED_COLOR = new Color(0.35f, 0.35f, 0.35f, 1f);
	PlayerInfo selectedPlayer;

	void Awake() {
		Instance = this;
		hammers = new List<GameObject>();
		Transform holder = purchaseCharHolder.transform;
		for (int i = 0; i < holder.childCount; i++) {
			GameObject child = holder.GetChild(i).gameObject;
			PlayerInfo info = child.GetComponent<PlayerInfo>();
			if (info != null) {
				// Its place among the holder's cells, the index RectSnap centres.
				info.listIndex = i;
				hammers.Add(child);
			}
		}
	}

	void Start() {
		ShowBalance();
	}

	void OnEnable() {
		StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
	}

	void OnDisable() {
		StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
	}

	void OnCurrencyBalanceChanged(VirtualCurrency vc, int balance, int amount) {
		ShowBalance();
	}

	void ShowBalance() {
		UIStarBalance.text = "" + IStore.GetBalance("vc");
	}

	public void SetSelectedPlayer(PlayerInfo info) {
		selectedPlayer = info;
	}

	public void UnLockThisChar() {
		selectedPlayer.Unlock();
	}

	/// <summary>
	/// Price and lock show only while not owned; the item image is white when owned, dimmed when
	/// not; the background shows whether it is the selected one.
	/// </summary>
	public static void SetPlayerStatus(PlayerInfo info, bool purchased, bool selected) {
		info.price.SetActive(!purchased);
		info.lockedItemImage.SetActive(!purchased);
		info.itemImage.GetComponent<Image>().color = purchased ? Color.white : LOCKED_COLOR;
		info.bg.sprite = selected ? info.selectedSprite : info.deslectedSprite;
	}
}
