using UnityEngine;

/// <summary>
/// Game-wide flags shared by every scene, and the saved remove-ads state.
/// </summary>
public static class GlobalData {
	public const string LVL_MENU = "Menu";
	const string AD_REMOVED_KEY = "isAdRemoved";

	public static bool isInTutorial;
	public static bool backFromTutorial;
	public static bool playFromPurchase;
	public static bool isInGamePlay;
	public static bool isInPause;
	public static bool isGameOver;
	public static bool tutoButtonPressed;
	public static int GamePassed;

	/// <summary>
	/// Saves that the remove-ads good is owned, so IsAdRemoved knows it before the store starts.
	/// </summary>
	public static void CheckToRemoveAd() {
		if (IStore.IsPurchased(IStoreIDS.REMOVE_AD)) {
			PlayerPrefs.SetInt(AD_REMOVED_KEY, 1);
		}
	}

	public static bool IsAdRemoved() {
		return PlayerPrefs.GetInt(AD_REMOVED_KEY) == 1;
	}
}
