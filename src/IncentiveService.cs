using UnityEngine;

/// <summary>
/// Menu: grants the reward of the offer the player has just completed.
/// </summary>
public class IncentiveService : MonoBehaviour {
	public enum OFFERS {
		FACEBOOK_INVITE
	}

	public static IncentiveService Instance;
	public OFFERS CURRENT_OFFER;

	void Awake() {
		Instance = this;
	}

	public void DoCelebration() {
		switch (CURRENT_OFFER) {
			case OFFERS.FACEBOOK_INVITE:
				Manager.Instance.DoIncentiveBonus();
				break;
		}
	}
}
