using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shop scene: shows each character item owned or locked and applies the chosen character's
/// colours.
/// </summary>
public class PlayerPurchaseManager : MonoBehaviour {
	public static PlayerPurchaseManager Instance;
	/// <summary>
	/// The character items in index order; each carries PlayerInfo, BGColorInfo and ObsColorInfo.
	/// </summary>
	public GameObject[] purchasableItems;

	void Awake() {
		Instance = this;
	}

	void Start() {
		CheckToShowPlayer();
	}

	public void CheckToShowPlayer() {
		int current = PlayerPrefs.GetInt("CURRENT_CHAR");
		for (int i = 0; i < purchasableItems.Length; i++) {
			GameObject item = purchasableItems[i];
			PlayerInfo info = item.GetComponent<PlayerInfo>();
			PurchasePage.SetPlayerStatus(info, IStore.IsPurchased(item.name), info.index == current);
		}
	}

	public static void SelectPlayer(PlayerInfo p) {
		Manager.bgColor = p.bgColor;
		Manager.levelColor = p.levelColor;
		Manager.barColor = p.barColor;
	}

	/// <summary>
	/// Selects (buys with stars) a random character not yet owned; nothing when all are owned.
	/// </summary>
	public void UnlockRandomCharacter() {
		List<PlayerInfo> locked = new List<PlayerInfo>();
		for (int i = 0; i < purchasableItems.Length; i++) {
			PlayerInfo info = purchasableItems[i].GetComponent<PlayerInfo>();
			if (!IStore.IsPurchased(purchasableItems[i].name)) {
				locked.Add(info);
			}
		}
		if (locked.Count == 0) {
			return;
		}
		locked[Random.Range(0, locked.Count)].Select();
	}
}
