using UnityEngine;
using System.Collections;

/// <summary>
/// Menu: the celebration after a bonus, the Facebook and settings options, and the daily free
/// offer icon.
/// </summary>
public class BonusCurrency : MonoBehaviour {
	public static BonusCurrency Instance;
	public GameObject celebration, fbOptions, settingsBar, freeOffer;

	const string DAILY_OFFER_KEY = "DAILY_OFFER_TIME";
	const float CELEBRATION_TIME = 2f;
	const float TOGGLE_TIME = 0.2f;

	void Awake() {
		Instance = this;
	}

	void Start() {
		ShowIncentiveIcons();
	}

	public void ShowCelebration() {
		CancelInvoke("HideCelebration");
		celebration.SetActive(true);
		Invoke("HideCelebration", CELEBRATION_TIME);
	}

	/// <summary>
	/// Also refreshes the offer icon, since a claimed daily offer has saved its time by now.
	/// </summary>
	void HideCelebration() {
		celebration.SetActive(false);
		ShowIncentiveIcons();
	}

	public IEnumerator ToggleFBOption() {
		yield return Toggle(fbOptions);
	}

	public IEnumerator ToggleSettingsOption() {
		yield return Toggle(settingsBar);
	}

	/// <summary>
	/// Opens a closed panel with a zoom from nothing, or zooms an open one away and hides it.
	/// </summary>
	IEnumerator Toggle(GameObject panel) {
		if (panel.activeSelf) {
			yield return Action2.ZoomTo(panel, PV.VECTOR_0, TOGGLE_TIME);
			panel.SetActive(false);
		} else {
			panel.transform.localScale = PV.VECTOR_0;
			panel.SetActive(true);
			yield return Action2.ZoomTo(panel, PV.VECTOR_1, TOGGLE_TIME);
		}
	}

	/// <summary>
	/// Saves the current time (ticks) under key.
	/// </summary>
	public static void SaveCurrentTime(string key) {
		PlayerPrefs.SetString(key, System.DateTime.Now.Ticks.ToString());
	}

	/// <summary>
	/// The free offer shows only when a day has passed since it was last taken (or never was).
	/// </summary>
	public void ShowIncentiveIcons() {
		freeOffer.SetActive(HasDayPassed(DAILY_OFFER_KEY));
	}

	static bool HasDayPassed(string key) {
		long ticks;
		return !long.TryParse(PlayerPrefs.GetString(key), out ticks) || System.DateTime.Now.Ticks - ticks >= System.TimeSpan.TicksPerDay;
	}
}
