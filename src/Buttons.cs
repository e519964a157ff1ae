/*
 * UI click handlers for the menu, game, shop, stats and tutorial screens, each mostly a short
 * hand-off to a shared singleton such as Manager, Navigation, SocialService, IStore or
 * SoundManager. A run starts through Play or Tutorial, which set the GlobalData and Manager flags
 * before calling Manager.Instance.DoPlay and PlayButtonPressed, so both calls see the chosen mode.
 * Scene changes go through Navigation.Instance.LoadLevel by scene name. Instance is set in every
 * Awake, so the last Buttons to wake is the one static callers reach.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class Buttons : MonoBehaviour {

	public delegate void FbButtonPressed();
	public static event FbButtonPressed fbButtonPressed;

	public static Buttons Instance;
	public GameObject adButton;
	static Action<bool> tk;
	static Action<bool> tl;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		StartCoroutine (Init ());
	}

	IEnumerator Init(){
		// Waiting until the end of the first frame lets the other objects in the scene run Start
		// before Play reaches Manager.Instance; the flag is then cleared so coming back from the
		// purchase screen starts one game only.
		yield return new WaitForEndOfFrame ();
		if (PurchasePage.fromPurchase) {
			Play ();
			PurchasePage.fromPurchase = false;
		}
	}

	/*
	* Social button functions
	*/
	public void Achievement(){
		SocialService.ShowAchievement ();
	}


	/*
	 * Helper function - DO NOT TOUCH
	 */

	public static void FbButtonPressedEvent()
	{
		fbButtonPressed ();
	}

	public void Back(){
		Navigation.Instance.LoadLevel ("Menu");
	}

	public void Free1000Gift(){
		PurchaseAnim.Instance.GiveCurrency (1000);	
	}

	public void ClearData(){
		// DeleteAll wipes every PlayerPrefs key, including FirstTimeTutorial and the Stat totals.
		PlayerPrefs.DeleteAll ();
		// Passes the whole current "vc" balance as the amount to IStore.Take.
		IStore.Take ("vc", IStore.GetBalance ("vc"));
	}

	public void PlayCharUnlockSound(){
		SoundManager.Instance.PlaySound (SoundManager.Instance.charUnlock);
	}

	public void FaceBookOptions(){
		StartCoroutine (BonusCurrency.Instance.ToggleFBOption());	
	}

	public void FBLoginClick(){
	}

	public void SettingsOptions(){
		StartCoroutine (BonusCurrency.Instance.ToggleSettingsOption());
	}

	public void FreeOffer(){
		Manager.Instance.DoIncentiveBonus();
		// Runs after the bonus is granted and records the current time under the key
		// DAILY_OFFER_TIME.
		BonusCurrency.SaveCurrentTime ("DAILY_OFFER_TIME");
	}

	public void InviteOnFB(){
		// The callback runs when the invite finishes, and the celebration only runs on success;
		// ClosePopUp below runs at once, without waiting for it.
		SocialService.InviteOnFacebook(delegate(bool success) {
			if(success)
			{
				IncentiveService.Instance.CURRENT_OFFER = IncentiveService.OFFERS.FACEBOOK_INVITE;
				IncentiveService.Instance.DoCelebration();

			}
		});
		Notification.Notify.ClosePopUp();
	}

	public void LeaderBoard(){
		SocialService.ShowLeaderBoard ();
	}

	public void UnlockRandomCharacter(){
		PlayerPurchaseManager.Instance.UnlockRandomCharacter ();
	}

	public void ShowOldLB(){
	}
	public void ShowTestLB(){
	}

	public void Play(){
        // Clearing this flag means DoRevival does nothing after a plain Play or Retry until other
        // code sets it again.
        Manager.isPeriodicRevival = false;
        GlobalData.isInTutorial = false;
		GlobalData.tutoButtonPressed = false;
		Manager.inHome = false;
		Manager.Instance.DoPlay ();
		Manager.Instance.PlayButtonPressed ();
	}

	public void PlayFromShop(){
		// Writes the same value that okay writes when the tutorial ends, then returns to the menu.
		PlayerPrefs.SetInt ("FirstTimeTutorial", 1);
		Navigation.Instance.LoadLevel("Menu");
	}

	public void Level(){
		Navigation.Instance.LoadLevel ("Level");
	}

	public void Retry(){
		Play ();
	}

	public void Home(){
		Manager.inHome = true;
		Navigation.Instance.LoadLevel("Menu");
	}

	public void EnableCheatMode(Toggle toggle){
	}

	public void DoRevival(){
        // Only a periodic revival restarts play here, with the revival flags set before DoPlay so
        // it runs in revival mode; in any other case the click does nothing.
        if (Manager.isPeriodicRevival)
        {
            Manager.showPeriodicRevival = true;
            Manager.isToShowRevivalOffer = true;
            Manager.Instance.DoPlay();
            Manager.Instance.PlayButtonPressed();
            AnalyticsService.ReportEvent("expert_revival_took");
        }
    }

	public void PlaySound(){
		if (SoundManager.Instance) {
			SoundManager.Instance.PlaySound (SoundManager.Instance.buttonSound);
		}
	}

	public void BuyStar()
	{
		IStore.Buy(".1000stars");
	}

	public void Purchase()
	{
		Navigation.Instance.LoadLevel ("Purchase");
	}

	public void Rate()
	{
        PlayerPrefs.SetInt ("reviewKey", 1);
		Application.OpenURL(
			"https://play.google.com/store/apps/details?id=com.thecyravan.sneaky");		
	}

	public void PauseGame(){
		// SendMessage finds the method by its name, so it reaches any DoPause method on Manager's
		// GameObject.
		Manager.Instance.SendMessage ("DoPause");
	}

	public void StatPressed(){
		Navigation.Instance.LoadLevel ("Stat");
	}

	public void Share(){
		ListButton.Instance.ValueChange ();
		// CallIt is found by name, so renaming it stops the permission request; the 0.35 s delay
		// comes after the list starts to animate.
		Invoke ("CallIt", 0.35f);
	}

	void CallIt(){
		Permission.Instance.AskWritePermission ();
	}

	public void ScoreShare(){
	     SocialService.ShareScoreOnFB (delegate(bool success) {
		});
	}

	public void ShareScoreOnFB(){

		Notification.Notify.ClosePopUp ();
	}
	public void HasVideoAd(){
		// The button is shown only while a video ad is ready; adButton must be assigned in the
		// inspector.
		if (AdService.IsVideoAvailable ()) {
			adButton.SetActive (true);
		} else {
			adButton.SetActive (false);
		}
	}
	public void ShowVideoAd(){
	}

	#region Tutorial INTERACTION METHODS 

	public void Tutorial(){
		GlobalData.isInTutorial = true;
		GlobalData.tutoButtonPressed = true;
        // Unlike Play, this keeps inHome and isPeriodicRevival as they were.
        Manager.Instance.DoPlay ();
		Manager.Instance.PlayButtonPressed ();
	}

	public void okay(){
		GlobalData.isInTutorial = false;
		GlobalData.isInGamePlay = false;
		GlobalData.tutoButtonPressed = false;
		// A key that was never set reads as 0, so the first finish writes 1 and later finishes
		// write nothing.
		if (PlayerPrefs.GetInt ("FirstTimeTutorial") == 0) {
			PlayerPrefs.SetInt ("FirstTimeTutorial", 1);
		}

		Navigation.Instance.LoadLevel ("Menu");
	}

	public void Resume(){
	}

	public void ExitTutorial(){
		GlobalData.isInTutorial = false;
		GlobalData.isInGamePlay = false;
		// Also clears gameStarted, but unlike okay it leaves FirstTimeTutorial and
		// tutoButtonPressed unchanged.
		Manager.gameStarted = false;
		Navigation.Instance.LoadLevel ("Menu");
	}
	#endregion

	/*
	 * Audio
	 */
	#region
	public void ToggleSound(){
		// The callback gets the new state, so the click sound plays only when sound has just been
		// turned on.
		SoundManager.Instance.ToggleSound (delegate(bool isSoundOn) {
			if(isSoundOn == true)
			{
				PlaySound ();
			}
		});
	}
	#endregion



	public void Language(){
		Navigation.Instance.LoadLevel ("Language");
	}

	public void Like()
	{
		// Opens the page in the installed app when its package is found, and otherwise in the
		// browser.
		if(checkPackageAppIsPresent("com.facebook.katana"))
		{
			Application.OpenURL("fb://page/000000000000000");

		}else
		{
			Application.OpenURL("https://www.facebook.com/TheCyravan");
		}
	}

	private bool checkPackageAppIsPresent(string package)
	{
		// Calls through JNI into the current Android activity's PackageManager, so it needs an
		// Android player.
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject> ("getPackageManager");

		AndroidJavaObject launchIntent = packageManager.Call<AndroidJavaObject> ("getInstalledPackages", 0);
		int numberOfInstalledApps = launchIntent.Call<int>("size");
		// Walks the Java list returned by getInstalledPackages with size and get(i), and stops at
		// the first match.
		for (int i = 0; i < numberOfInstalledApps; ++i)
		{
			AndroidJavaObject appInfo = launchIntent.Call<AndroidJavaObject>("get",i);
			string t_packageName = appInfo.Get<string>("packageName");
			// CompareTo returns 0 when the two names compare as equal.
			if (t_packageName.CompareTo(package) == 0)
			{
				return true;
			}
		}
		return false;
	}

	public void More()
	{
		AnalyticsService.ReportEvent ("more_games_clicked");
		CrossPromotion.ShowMoreGames ();
	}

	public void GoFortuneWheel()
	{
		Navigation.Instance.LoadLevel ("IncentiveWheel");
	}

	public void RemoveAD()
	{
		IStore.Buy (".removead");
	}

	public void RestorePurchase()
	{
		IStore.Restore ();
	}

	public void WatchAd()
	{
	}
		
}
