using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Soomla.Store;
#if SOOMLA_UNITY4_5
using UnityEngine.UI;
#endif
using System;
using TheGameOfLife;
using System.Collections.Generic;

public class Manager : MonoBehaviour {
    public static Manager Instance;
    public bool isGameOver;
    public GameObject homeItems;
    public GameObject menuCanvas;
    public GameObject tutorial;
    public GameObject revivalButton;
    public GameObject revivalStar;
    public GameObject revivalVideo;
    public GameObject eventFilter;
    public static Color bgColor;
    public static Color levelColor;
    public static Color barColor;
    public static bool timeStop;
    public static bool showInterstitial;
    public static bool wasInGameplay = false;
    public static bool gameStarted;
    public static bool isToShowRevivalOffer;
    public static bool isPeriodicRevival;
    public static bool showPeriodicRevival;
    public static int currentBaseIndex;
    public static bool fbScoreShare;
    public static bool takeRevival;
    public static bool didShowHouseAd;
    public static int currCharacter;
    public static bool IS_IN_REVIVAL;
    [HideInInspector]
    public bool wasInTutorial;

    public delegate void ScoreIncreased();
    public static event ScoreIncreased scoreIncreased;

    public delegate void PlayPressed();
    public static event PlayPressed playPressed;

    public delegate void DiamondCollided();
    public static event DiamondCollided diamondCollided;

    public delegate void BallCollidedWithLevel(string partName = "");
    public static event BallCollidedWithLevel ballCollidedwithLevel;

    public delegate void BallSpeedUpdate(float value);
    public static event BallSpeedUpdate ballSpeedUpdate;

    public delegate void SliderEnabled();
    public static event SliderEnabled sliderEnabled;

    public delegate void GameOver();
    public static event GameOver gameOver;

    public delegate void RubyScoreIncreased();
    public static event RubyScoreIncreased rubyScoreIncreased;

    public delegate void OnPlayerDead();
    public static event OnPlayerDead onPlayerDead;

    public delegate void OnPlayerRevive();
    public static string currentLevel = "Circle";

    public static string lastPlayedLevel = "Circle";

    public static bool inHome = true;

    void Awake() {
        Instance = this;
        currentLevel = SceneManager.GetActiveScene().name;
    }

    // Use this for initialization
    void Start() {
        didShowHouseAd = true;
        Time.timeScale = 1f;
        LeanTween.init();
        gameStarted = false;
        if (PlayerPrefs.GetInt("FirstTimeTutorial") == 2) {
            inHome = false;
            PlayerPrefs.SetInt("FirstTimeTutorial", 3);
        }

        if(PlayerPrefs.GetInt("key_hs") > 0)
        {
            ScoreManager.isHighScore = false;
        }

		if (!takeRevival){
			DoReset ();
		} else{
			Manager.Instance.DoPlay ();
			Manager.Instance.PlayButtonPressed ();
		}

		if (PlayerPurchaseManager.Instance) {
			PlayerPurchaseManager.Instance.CheckToShowPlayer ();
		}

		ScoreManager.score--;
		ScoreIncreaseEvent ();
		if (PlayerPrefs.GetInt ("FirstTimeTutorial") == 1) {
			PlayerPrefs.SetInt ("FirstTimeTutorial", 2);
			GlobalData.isInTutorial = false;
			GlobalData.backFromTutorial = true;
			PlayButtonPressed ();
		}

        StartCoroutine(ShowHouseAd());
      
    }

    IEnumerator ShowHouseAd() {
        yield return new WaitForEndOfFrame();
        eventFilter.SetActive(false);
        if (ScoreManager.Instance.UIRubyScore != null) {
            ScoreManager.Instance.UIRubyScore.text = "" + IStore.GetBalance("vc");
        }
    }

    public void PlayButtonPressed() {
        if (playPressed != null) {
            playPressed();
        }
        if (!isPeriodicRevival && !takeRevival) {
            ScoreManager.score = 0;
        }
        isPeriodicRevival = false;
        if (!GlobalData.isInTutorial) {
            Stat.Instance.CountSeconds();
        }

        if (GlobalData.isInTutorial) {

            tutorial.SetActive(true);
            ScoreManager.Instance.UIGamePlayScore.gameObject.SetActive(false);
            ScoreManager.Instance.UIRubyScore.gameObject.SetActive(false);
        } else {

            ScoreManager.Instance.UIGamePlayScore.gameObject.SetActive(true);
            ScoreManager.Instance.UIRubyScore.text = "" + IStore.GetBalance("vc");
        }

        GameObject incentivePanel = HomeItems.Instance.listLeft;
        GameObject characterPanel = HomeItems.Instance.listRight;
        GameObject settings = HomeItems.Instance.settingsBar;
        GameObject character   = HomeItems.Instance.characterPanel;
        GameObject incentive   = HomeItems.Instance.incentivePanel;
        GameObject play        = HomeItems.Instance.play;
        GameObject title       = HomeItems.Instance.title;
        GameObject goalBar     = HomeItems.Instance.goalBar;
        settings.SetActive(false);
        if (takeRevival || GlobalData.backFromTutorial || GlobalData.playFromPurchase) {
            GlobalData.backFromTutorial = false;
            GlobalData.playFromPurchase = false;
            takeRevival = false;
            incentivePanel.SetActive(false);
            characterPanel.SetActive(false);
            character.SetActive(false);
            incentive.SetActive(false);
            play.SetActive(false);
            goalBar.SetActive(false);
            ScoreHandler.Instance.highScore.gameObject.SetActive(false);
            ScoreHandler.Instance.score.gameObject.SetActive(false);
            title.SetActive(false);
        } else {
            currCharacter = PlayerPrefs.GetInt("CURRENT_CHAR");
            LeanTween.moveLocalY(characterPanel, -750f, 0.5f);
            LeanTween.moveLocalX(character, -700f, 0.3f);
            LeanTween.moveLocalX(incentive, 700f, 0.3f);
            LeanTween.moveLocalX(play, 0f, 0.2f);
            LeanTween.scale(play, new Vector3(0f, 0f, 0f), 0.2f);
            LeanTween.scaleY(goalBar, 0f, 0.1f);
            ScoreHandler.Instance.highScore.transform.GetChild(1).gameObject.SetActive(false);
            LeanTween.moveLocalX(ScoreHandler.Instance.highScore.gameObject, -700f, 0.25f);
            LeanTween.moveLocalX(ScoreHandler.Instance.score.gameObject, 700f, 0.25f);
            LeanTween.scale(title, new Vector3(0f, 0f, 0f), 0.1f);
        }
        ScoreManager.Instance.UIGamePlayScore.text = ScoreManager.score.ToString();
        StartCoroutine(InGamePlay());
    }

    IEnumerator InGamePlay() {
        yield return new WaitForSeconds(.25f);
        homeItems.SetActive(false);
        GlobalData.isInGamePlay = true;
        PlayerMovement.Instance.ReadyPlayer();

        if (GlobalData.GamePassed == 0 || Stat.GetHighScore() < 15)
        {
            if (ScoreManager.score == 0) {
                wasInTutorial = true;
                tutorial.SetActive(true);
            }
        }
       
    }

    public static Vector3 GetRotatedPos(GameObject origin, float pos, float angle) {
        return RotateWithAngle(origin.transform.localPosition, new Vector3(pos, origin.transform.localPosition.y, origin.transform.localPosition.z), angle);
    }

    public static Vector3 RotateWithAngle(Vector3 o, Vector3 p, float angle) {
        Vector3 result = Vector3.zero;
        result.x = Mathf.Cos(angle) * (p.x - o.x) - Mathf.Sin(angle) * (p.y - o.y) + o.x;
        result.y = Mathf.Sin(angle) * (p.x - o.x) + Mathf.Cos(angle) * (p.y - o.y) + o.y;
        return result;
    }

    void MakePause() {
        Instance.DoPause();
    }

    void OnEnable() {
        gameOver += OnGameOver;
        StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
		
    }

    void OnDisable() {
        gameOver -= OnGameOver;
        StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
    }

    void OnCurrencyBalanceChanged(VirtualCurrency vc, int amount, int am) {
        if (ScoreManager.Instance.UIRubyScore != null) {
            ScoreManager.Instance.UIRubyScore.text = "" + IStore.GetBalance("vc");
        }
        if (revivalButton.activeSelf && revivalVideo.activeSelf && !AdService.IsVideoAvailable()) {
            revivalVideo.SetActive(false);
        }
    }

    public void DoIncentiveBonus() {
        PurchaseAnim.Instance.GiveCurrency(25);
        BonusCurrency.Instance.ShowCelebration();
    }

    public void PlayIsPressed() {
        Instance.DoPlay();
        Instance.PlayButtonPressed();
    }

    public static void ScoreIncreaseEvent() {
        scoreIncreased();
    }

    public static void BallCollidedWithLevelEvent(string partName = "") {
        ballCollidedwithLevel(partName);
    }

    public static void BallSpeedUpdateEvent(float value) {
        ballSpeedUpdate(value);
    }

    public static void SliderEnabledEvent() {
        sliderEnabled();
    }

    public static void GameOverEvent() {
        if (gameOver != null) {
            gameOver();
        }
    }

    public static void DiamondCollidedEvent() {
        diamondCollided();
    }

    public static void RubyScoreIncreaseEvent() {
        rubyScoreIncreased();
    }

    public static void OnPlayerDeadEvent() {
        onPlayerDead();
    }

    public static void OnPlayerReviveEvent() {
        IS_IN_REVIVAL = true;
        takeRevival = true;
        Navigation.Instance.LoadLevel("Menu");
    }

    void OnGameOver() {
        DoGameOver();
    }

    public void DoExitPressed() {
        GlobalData.isInTutorial = false;
        Navigation.Instance.LoadLevel("Menu");
    }

    public void DoPause() {
        if (!GlobalData.isInPause) {
            GlobalData.isInPause = true;
            GlobalData.isInGamePlay = true;//for someone pressing the pause button while player is dying...
            Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.paused)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.resume_game)), Notification.TYPE.PAUSE);
            Time.timeScale = 0f;
        }
    }

    public void OnRetry() {
        Navigation.Instance.LoadLevel(lastPlayedLevel);
    }

    public void DoGameOver() {
        if (GlobalData.isInTutorial) {
            GlobalData.isInTutorial = false;
            GlobalData.tutoButtonPressed = false;
            if (PlayerPrefs.GetInt("FirstTimeTutorial") == 0) {
                PlayerPrefs.SetInt("FirstTimeTutorial", 1);
            }

            Navigation.Instance.LoadLevel("Menu");
            return;
        } else {

            if (!GlobalData.isGameOver) {
                GlobalData.isInGamePlay = false;
                StoreSprites.bgIndex = UnityEngine.Random.Range(0, StoreSprites.Instance.bgSprites.Length);
                StoreSprites.colorIndex = UnityEngine.Random.Range(0, StoreSprites.Instance.bgColors.Length);
                bool inTutorial = GlobalData.isInTutorial;
                if (GlobalData.backFromTutorial) {
                    GlobalData.isInTutorial = true;
                } else {
                    GlobalData.isInTutorial = false;
                }
                wasInGameplay = true;
                ScoreManager.Instance.SaveHighScore();
                if (!GlobalData.isInTutorial) {
                    Stat.SetGamePlayCounts();
                }
                GlobalData.GamePassed++;
                ScoreManager.SaveLastScore();
                Stat.SetScore();
                Stat.SetRuby();
                IStore.Give("vc", ScoreManager.starScore);
                //update points			
                if (Stat.Instance != null) {
                    Stat.Instance.StopCountingSeconds();
                }


                GlobalData.isGameOver = true;
                if (!inTutorial) {

                    if (!IS_IN_REVIVAL) {
                        fbScoreShare = false;
                        if (!GlobalData.IsAdRemoved() && AdService.IsVideoAvailable()) {
                            isPeriodicRevival = true;
                            AnalyticsService.ReportEvent("expert_revival_offered");
                        }

                        if (RateApp.CheckForReviewApp()) {
                            Navigation.Instance.LoadLevel("Menu");
                        } else {
                            if (!GlobalData.IsAdRemoved() && AdService.IsToOfferInterstitalAd()) {
                                AdService.ShowInterstitialAd();
                            }

                            Navigation.Instance.LoadLevel("Menu");
                        }
                    } else {
                        Navigation.Instance.LoadLevel("Menu");
                    }
                }
            }
        }
    }

    public void DoResume() {
        GlobalData.isInPause = false;
        Time.timeScale = 1f;
    }

    public void DoReset() {
        GlobalData.isGameOver = false;

        if (showInterstitial) {
            showInterstitial = false;
            AdService.ShowInterstitialAd();
        }
        if (showPeriodicRevival) {
            showPeriodicRevival = false;
        }
        if (isToShowRevivalOffer) {
            AdService.ShowVideoAd(delegate (bool isVideoFinished) {
                
            });
            IS_IN_REVIVAL = false;
            isToShowRevivalOffer = false;
            isPeriodicRevival = false;
        } else if (isPeriodicRevival) {
            revivalButton.SetActive(true);
            if (!IStore.IsPurchased(".removead") && AdService.IsVideoAvailable()) {
                revivalVideo.SetActive(true);
            } else {
                revivalButton.SetActive(false);
            }
        }
      
    }

    public void DoPlay() {
        GlobalData.isGameOver = false;
        gameStarted = true;
        GlobalData.isInPause = false;
    }

    IEnumerator DoingRevival()
    {
        yield return null;
    }
}
