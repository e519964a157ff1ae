/*
 * Decides from the number of games played when to offer the rate pop-up, and opens it through
 * Notification.
 */
using UnityEngine;

public class RateApp : MonoBehaviour {

	public const string REVIEW_KEY = "reviewKey";
	public static int rateInterval = 30;
	public static bool isNeedToShow = false;

	/// <summary>
	/// Check for review app to show pop-up for reviewing this application.
	/// </summary>
	public static bool CheckForReviewApp(){
		if(PlayerPrefs.GetInt(REVIEW_KEY) == 0){
			// The threshold grows by rateInterval with each offer shown: with RateCount 0 it is 30
			// games, after one offer it is 60. Once REVIEW_KEY holds 1, which Notification stores
			// when rating is accepted, no further offers are made.
			int rateScore = ((PlayerPrefs.GetInt("RateCount") * rateInterval) + rateInterval);
			if(PlayerPrefs.GetInt("stat_GamePlayed") >= rateScore){
				PlayerPrefs.SetInt("RateCount", PlayerPrefs.GetInt("RateCount") + 1);
				isNeedToShow = true;
				ShowReview();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Shows the review.
	/// </summary>
	public static void ShowReview(){
		Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.rate)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.enjoying_the_game)), Notification.TYPE.RATE);
	}
}
