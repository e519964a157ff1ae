/*
 * Drives one shared modal canvas that shows either a loading progress bar or a pop-up with a
 * title, a description, one icon and up to four buttons. OpenPopUp fills in the text, tints the
 * background from StoreSprites, switches icons and buttons for the requested TYPE and records that
 * type in CURRENT_ACTION. Submit (a button press) and the parameterless ClosePopUp (a dismissal)
 * later read CURRENT_ACTION to decide what follows. Closing runs a zoom-out coroutine and only
 * then a callback, so rewards, revival, resuming and level loading happen after the canvas is
 * hidden. isOpened and isClicked are shared by these paths to track visibility and to ignore
 * repeated presses.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class Notification : MonoBehaviour
{
    /// <summary>
    /// Static handle that RateApp and other scripts use to reach this component; Awake assigns it.
    /// </summary>
    public static Notification Notify;

    /// <summary>
    /// Root object of both the pop-up and the progress bar; neither is visible unless this is
    /// active, and closing a pop-up deactivates it.
    /// </summary>
    public GameObject canvas;

    /// <summary>
    /// Set by OpenPopUp and read by Submit and the parameterless ClosePopUp to choose what a press
    /// or dismissal does. A TYPE without a case in OpenPopUp leaves the previous value here.
    /// </summary>
    public TYPE CURRENT_ACTION;

    public Image bg;
    public Image NotificationPanel;

    public Text UIPopUpTitle;
    public Text UIPopUpDescription;
    /// <summary>
    /// UIParentPopUp is the panel that the show and close coroutines scale; the other objects are
    /// icons, and each handled pop-up type turns at most one of them on (COIN_REVIVAL turns none
    /// on).
    /// </summary>
    public GameObject UIParentPopUp, UIRateImage, UIRevivalImage, UISuccessImage, UIQuestImage,
        UIErrorImage, UIPAUSEImage, UIFacebook, UIWowImage, UIExitImage, UITimeUp, popupImages;
    /// <summary>
    /// OpenPopUp indexes buttons 0 to 3, so at least four entries are needed: 0 and 1 form a
    /// two-choice pair, 2 is a single button and 3 appears only for SCORE_SHARE.
    /// </summary>
    public GameObject[] buttons;
    /// <summary>
    /// Entries 0 to 2 are written by OpenPopUp, so at least three are needed.
    /// </summary>
    public Text[] buttonTexts;

    [HideInInspector]
    public bool questPending;

    public GameObject
        UIParentProgressBar,
        UIProgressBarLoading;

    public Text UIProgressBarLoadingText;
    public Image
        UIProgressBarPanel;

    /// <summary>
    /// Blocks Submit from acting twice while a close animation runs; each Submit case except EXIT
    /// clears it in its close callback, and the parameterless ClosePopUp clears it too.
    /// </summary>
    private bool isClicked;

    /// <summary>
    /// True from OpenPopUp until ClosingPopUp finishes or the paused branch of ClosePopUp runs; the
    /// parameterless ClosePopUp does nothing while it is false.
    /// </summary>
    public bool isOpened;

    /// <summary>
    /// OpenPopUp has a case for every value except GIFT_SEND; Submit has no case for GIFT_SEND or
    /// TIME_UP, so for those a press only sets isClicked.
    /// </summary>
    public enum TYPE
    {
        ERROR,
        SUCCESS,
        RATE,
        REVIVAL,
        ERROR_REVIVAL,
        PAUSE,
        FACEBOOK,
        COIN_REVIVAL,
        GIFT_SEND,
        SCORE_SHARE,
        EXIT,
        QUEST_COMPLETE,
        TIME_UP
    }

    #region Init

    /// <summary>
    /// Only the first instance becomes Notify; later instances leave the existing reference in
    /// place.
    /// </summary>
    private void Awake()
    {
        if (Notify == null)
        {
            Notify = this;
        }
    }

    public void Start()
    {
        canvas.SetActive(false);
        // The panel starts at zero scale in x and y, so the first ShowingPopUp zoom grows it from
        // nothing.
        UIParentPopUp.transform.localScale = new Vector3(0, 0, 1);
        // popupImages starts at y = -10 and is tweened to y = 10 over 1.3 seconds in a ping-pong
        // loop, so the icons bob 20 units up and down for as long as the tween lives.
        popupImages.transform.localPosition = new Vector3(0, -10, 0);
        LeanTween.moveLocalY(popupImages, 10f, 1.3f).setEaseInOutSine().setLoopPingPong();
    }
    #endregion

    #region Progressbar

    /// <summary>
    /// isShowing is not called when this method returns but later, with true, once
    /// ShowingProgressBar has finished its two zoom steps.
    /// </summary>
    public void ShowProgressBar(Action<bool> isShowing)
    {
        StartCoroutine(ShowingProgressBar((isShown) =>
        {
            isShowing(isShown);
        }));
    }

    public void HideProgressBar()
    {
        
        // Shrinks the bar and deactivates its parent but leaves the canvas active.
        StartCoroutine(HidingProgressBar());
    }
    #endregion

    #region Pop-up

    /// <summary>
    /// The quest and time-up icons are turned off first and each case turns every other icon on or
    /// off explicitly, so no icon from the previous pop-up stays visible. An enum value without a
    /// case still shows the canvas with old buttons and does not set CURRENT_ACTION.
    /// </summary>
    public void OpenPopUp(string title, string description, TYPE T)
    {
        // Set before the switch, so ClosePopUp will still run its close path even for a type that
        // has no case.
        isOpened = true;
        canvas.SetActive(true);
        UIPopUpTitle.text = title;
        UIPopUpDescription.text = description;
        // Re-enabled on every call because QUEST_COMPLETE, TIME_UP and SCORE_SHARE hide the
        // description.
        UIPopUpDescription.gameObject.SetActive(true);
        bg.color = StoreSprites.Instance.GetBGColor();
        // The panel sprite is taken from StoreSprites by its static bgIndex, which must be inside
        // bgSprites.
        NotificationPanel.sprite = StoreSprites.Instance.bgSprites[StoreSprites.bgIndex];
        UIQuestImage.SetActive(false);
        UITimeUp.SetActive(false);
        switch (T)
        {
            case TYPE.SUCCESS:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttons[3].SetActive(false);
                // Labels come from Localize, looked up by the name of the Messages member rather
                // than by a literal key.
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
                CURRENT_ACTION = TYPE.SUCCESS;
                UIExitImage.SetActive(false);
                UIWowImage.SetActive(false);
                UISuccessImage.SetActive(true);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIFacebook.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;
            case TYPE.QUEST_COMPLETE:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttons[3].SetActive(false);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
                CURRENT_ACTION = TYPE.QUEST_COMPLETE;
                UIExitImage.SetActive(false);
                UIWowImage.SetActive(false);
                UISuccessImage.SetActive(false);
                UIQuestImage.SetActive(true);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIFacebook.SetActive(false);
                // A quest pop-up shows only the title, the quest icon and the single OK button.
                UIPopUpDescription.gameObject.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;
            // All four buttons are hidden, so this pop-up can be dismissed only by a ClosePopUp
            // call; the label of button 2 is still written.
            case TYPE.TIME_UP:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(false);
                buttons[3].SetActive(false);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
                CURRENT_ACTION = TYPE.TIME_UP;
                UITimeUp.SetActive(true);
                UIExitImage.SetActive(false);
                UIWowImage.SetActive(false);
                UISuccessImage.SetActive(false);
                UIQuestImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIFacebook.SetActive(false);
                UIPopUpDescription.gameObject.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;
            case TYPE.ERROR:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttons[3].SetActive(false);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
                CURRENT_ACTION = TYPE.ERROR;
                UIExitImage.SetActive(false);
                UIWowImage.SetActive(false);
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(true);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIFacebook.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;
            case TYPE.ERROR_REVIVAL:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttons[3].SetActive(false);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
                CURRENT_ACTION = TYPE.ERROR_REVIVAL;
                UIExitImage.SetActive(false);
                UIWowImage.SetActive(false);
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(true);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIFacebook.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;
            // REVIVAL and COIN_REVIVAL share the resume/no pair; Submit revives the player for
            // both, while a dismissal through the parameterless ClosePopUp sends the player to the
            // menu.
            case TYPE.REVIVAL:
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);
                buttons[3].SetActive(false);
                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.resume));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.no));
                CURRENT_ACTION = TYPE.REVIVAL;
                UIExitImage.SetActive(false);
                UIWowImage.SetActive(false);
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(true);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIFacebook.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;
            // Same buttons and labels as REVIVAL, but every icon is switched off.
            case TYPE.COIN_REVIVAL:
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);
                buttons[3].SetActive(false);
                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.resume));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.no));
                CURRENT_ACTION = TYPE.COIN_REVIVAL;
                UIExitImage.SetActive(false);
                UIWowImage.SetActive(false);
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIFacebook.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;
            case TYPE.RATE:
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);
                buttons[3].SetActive(false);
                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.yes));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.later));
                CURRENT_ACTION = TYPE.RATE;
                UIExitImage.SetActive(false);
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIWowImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(true);
                UIPAUSEImage.SetActive(false);
                UIFacebook.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;
            case TYPE.EXIT:
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);
                buttons[3].SetActive(false);
                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.yes));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.no));
                CURRENT_ACTION = TYPE.EXIT;
                UIExitImage.SetActive(true);
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIWowImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIFacebook.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;
            // PAUSE is the only case that skips the zoom coroutine: ShowPopUpAtOnce sets the panel
            // straight to full scale and the pause icon is scaled to PV.VECTOR_1 here.
            case TYPE.PAUSE:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttons[3].SetActive(false);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.resume));
                CURRENT_ACTION = TYPE.PAUSE;
                UIExitImage.SetActive(false);
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIWowImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(true);
                UIFacebook.SetActive(false);

                UIPAUSEImage.transform.localScale = PV.VECTOR_1;
                ShowPopUpAtOnce();
                break;
            case TYPE.FACEBOOK:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttons[3].SetActive(false);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
                CURRENT_ACTION = TYPE.FACEBOOK;
                UIExitImage.SetActive(false);
                UIWowImage.SetActive(false);
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIFacebook.SetActive(true);
                StartCoroutine(ShowingPopUp());
                break;
            // Shows buttons 1 and 3; labels 0 and 1 are written although button 0 stays hidden,
            // and button 3's label keeps whatever text it already had.
            case TYPE.SCORE_SHARE:
                buttons[0].SetActive(false);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);
                buttons[3].SetActive(true);
                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.yes));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.no));
                CURRENT_ACTION = TYPE.SCORE_SHARE;
                UIExitImage.SetActive(false);
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIWowImage.SetActive(true);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIFacebook.SetActive(false);
                UIPopUpDescription.gameObject.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;
        }
    }

    /// <summary>
    /// Dismissal path, separate from Submit. When Time.timeScale is 0 it resumes through Manager
    /// and hides the canvas at once, with no animation and no per-type follow-up. Otherwise it acts
    /// only if a pop-up is open, animating the close and then handling CURRENT_ACTION in the
    /// callback.
    /// </summary>
    public void ClosePopUp()
    {
        if (Time.timeScale == 0)
        {
            Manager.Instance.DoResume();
            isOpened = false;
            canvas.SetActive(false);
            return;
        }
        if (isOpened)
        {
            StartCoroutine(ClosingPopUp((isClosed) =>
            {
                isClicked = false;
                if (CURRENT_ACTION == TYPE.QUEST_COMPLETE)
                {
                    // A dismissed quest pop-up grants the reward directly, whereas submitting it
                    // only sets questPending.
                    QuestService.GiveQuestReward();
                }
                // Any dismissal of a revival pop-up loads the Menu level after the close
                // animation.
                if (CURRENT_ACTION == TYPE.REVIVAL || CURRENT_ACTION == TYPE.ERROR_REVIVAL || CURRENT_ACTION == TYPE.COIN_REVIVAL)
                {
                    // With no video available but a "vc" balance of 25 or more, isPeriodicRevival
                    // is set before the menu loads, and ScoreManager.Start then keeps the current
                    // score; with neither, the score is reset there.
                    if (AdService.IsVideoAvailable() || IStore.GetBalance("vc") >= 25)
                    {
                        Manager.isPeriodicRevival = true;
                    }
                    Navigation.Instance.LoadLevel("Menu");
                }
            }));
        }
    }

    /// <summary>
    /// Unlike the parameterless overload, this one has no pause or isOpened check: it always
    /// animates the close and calls done with true once the canvas is hidden. Submit uses it so
    /// that each type's follow-up runs after the close.
    /// </summary>
    public void ClosePopUp(Action<bool> done)
    {
        StartCoroutine(ClosingPopUp((isClosed) =>
        {
            done(isClosed);
        }));
    }

    #endregion


    public void Submit()
    {
        // Presses made while a close is still in progress are ignored until the callback clears
        // isClicked.
        if (!isClicked)
        {
            isClicked = true;
            switch (CURRENT_ACTION)
            {
                case TYPE.SUCCESS:
                    {
                        ClosePopUp((isClosed) =>
                        {
                            isClicked = false;
                        });
                        break;
                    }
                case TYPE.QUEST_COMPLETE:
                    {
                        ClosePopUp((isClosed) =>
                        {
                            isClicked = false;
                            questPending = true;
                        });
                        break;
                    }
                case TYPE.ERROR:
                    {
                        ClosePopUp((isClosed) =>
                        {
                            isClicked = false;
                        });
                        break;
                    }
                case TYPE.ERROR_REVIVAL:
                    {
                        ClosePopUp((isClosed) =>
                        {
                            isClicked = false;
                        });
                        break;
                    }
                case TYPE.RATE:
                    {
                        ClosePopUp((isClosed) =>
                        {
                            // The rate callback stores 1 under RateApp.REVIEW_KEY, which stops
                            // CheckForReviewApp from offering the pop-up again, and then opens the
                            // store page.
                            AnalyticsService.ReportEvent("rated");
                            PlayerPrefs.SetInt(RateApp.REVIEW_KEY, 1);
                            Application.OpenURL("https://play.google.com/store/apps/details?id=com.thecyravan.sneaky");
                            isClicked = false;
                            RateApp.isNeedToShow = false;
                        });
                        break;
                    }
                case TYPE.EXIT:
                    {
                        ClosePopUp((isClosed) =>
                        {
                        });
                        // Quit is called straight after the close coroutine starts, without
                        // waiting for its callback, and isClicked is never cleared on this path.
                        Application.Quit();
                        break;
                    }
                case TYPE.REVIVAL:
                    {
                        ClosePopUp((isClosed) =>
                        {
                            AnalyticsService.ReportEvent("expert_revival_took");
                            // REVIVAL sets isToShowRevivalOffer to true while COIN_REVIVAL sets it
                            // to false, in each case before raising the revive event.
                            Manager.isToShowRevivalOffer = true;
                            Manager.OnPlayerReviveEvent();
                            isClicked = false;
                        });
                        break;
                    }
                case TYPE.COIN_REVIVAL:
                    {
                        ClosePopUp((isClosed) =>
                        {
                            // Deducts 25 currency, the same amount ClosePopUp checks the "vc"
                            // balance against.
                            PurchaseAnim.Instance.TakeCurrency(25);
                            Manager.isToShowRevivalOffer = false;
                            Manager.OnPlayerReviveEvent();
                            isClicked = false;
                        });
                        break;
                    }
                case TYPE.PAUSE:
                    {
                        // Unlike the other cases, the resume happens before the close animation
                        // starts; only the pause flag and isClicked wait for the callback.
                        Manager.Instance.DoResume();
                        ClosePopUp((isClosed) =>
                        {
                            GlobalData.isInPause = false;
                            isClicked = false;
                        });
                    } break;
                case TYPE.FACEBOOK:
                    {
                        ClosePopUp((isClosed) =>
                        {
                            isClicked = false;
                        });
                        break;
                    }
                case TYPE.SCORE_SHARE:
                    {
                        ClosePopUp((isClosed) =>
                        {
                            isClicked = false;
                        });
                        break;
                    }
            }
        }
    }

    #region Animations

    /// <summary>
    /// Repeats the canvas and background setup from OpenPopUp and sets the panel to full scale in
    /// one step.
    /// </summary>
    private void ShowPopUpAtOnce()
    {
        canvas.SetActive(true);
        bg.color = StoreSprites.Instance.GetBGColor();
        NotificationPanel.sprite = StoreSprites.Instance.bgSprites[StoreSprites.bgIndex];
        UIParentPopUp.transform.localScale = PV.VECTOR_1;
    }

    /// <summary>
    /// Zooms the loading object to PV.VECTOR_1_P3, waits, zooms it back to PV.VECTOR_1, waits
    /// again, then starts the text fade and reports true without waiting for that fade to end.
    /// </summary>
    private System.Collections.IEnumerator ShowingProgressBar(Action<bool> isShown)
    {
        canvas.SetActive(true);
        UIParentProgressBar.SetActive(true);
        StartCoroutine(Action2.ZoomTo(UIProgressBarLoading, PV.VECTOR_1_P3, 0.2f));
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Action2.ZoomTo(UIProgressBarLoading, PV.VECTOR_1, 0.2f));
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Action2.FadeTo(UIProgressBarLoadingText, 1.2f, 0.2f));
        isShown(true);
    }

    /// <summary>
    /// Overshoots first, then shrinks the object to zero while fading the text out, and deactivates
    /// the parent only after the second wait.
    /// </summary>
    private System.Collections.IEnumerator HidingProgressBar()
    {
        StartCoroutine(Action2.ZoomTo(UIProgressBarLoading, PV.VECTOR_1_P3, 0.2f));
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Action2.ZoomTo(UIProgressBarLoading, PV.VECTOR_0, 0.2f));
        StartCoroutine(Action2.FadeTo(UIProgressBarLoadingText, -0.1f, 0.2f));
        yield return PV.WAIT_FOR_P2;
        UIParentProgressBar.SetActive(false);
    }

    /// <summary>
    /// Two-step zoom, first an overshoot to PV.VECTOR_1_P3 and after one wait a settle to
    /// PV.VECTOR_1; callers start it and do not wait on it.
    /// </summary>
    private System.Collections.IEnumerator ShowingPopUp()
    {
        StartCoroutine(Action2.ZoomTo(UIParentPopUp, PV.VECTOR_1_P3, 0.2f));
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Action2.ZoomTo(UIParentPopUp, PV.VECTOR_1, 0.2f));
    }

    /// <summary>
    /// Clears RateApp.isNeedToShow on every close. The overshoot step runs only when isOpened is
    /// true, but the shrink to zero, the hiding and the callback run in every case.
    /// </summary>
    private System.Collections.IEnumerator ClosingPopUp(Action<bool> isClosed)
    {
        RateApp.isNeedToShow = false;
        if (isOpened)
        {
            StartCoroutine(Action2.ZoomTo(UIParentPopUp, PV.VECTOR_1_P3, 0.2f));
        }
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Action2.ZoomTo(UIParentPopUp, PV.VECTOR_0, 0.2f));
        yield return PV.WAIT_FOR_P2;
        isOpened = false;
        canvas.SetActive(false);
        // The callback runs after isOpened is false and the canvas is hidden, so a follow-up can
        // call OpenPopUp again and get a freshly shown canvas.
        isClosed(true);
        yield return null;
    }

    #endregion
}
