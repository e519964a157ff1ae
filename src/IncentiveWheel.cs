/*
 * Shows the store's star balance in a label when the scene starts, and again each time the store
 * reports a currency balance change. It listens only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

/// <summary>
/// Wheel scene: keeps the star balance label current.
/// </summary>
public class IncentiveWheel : MonoBehaviour {
	public static IncentiveWheel Instance;
	public Text UIBalance, UIBalanceShadow;

	void Awake() {
		Instance = this;
	}

	void Start() {
		ShowBalance();
	}

	/// <summary>
	/// Paired with OnDisable, so a disabled or destroyed wheel stops getting balance events.
	/// </summary>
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
		UIBalance.text = "" + IStore.GetBalance("vc");
	}
}
