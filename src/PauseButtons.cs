/*
 * Drives the pause popup's buttons: shows the sound and music toggles from saved preferences,
 * resumes through Manager, or exits to the Menu scene after clearing gameplay and pause state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButtons : MonoBehaviour {

    public GameObject soundOnButton, soundOffButton, musicOnButton, musicOffButton;

    // Use this for initialization
    void Start () {
        bool soundOn = true;
        bool musicOn = true;
        // A missing key counts as on and is saved as 1, so later reads find it; any nonzero stored
        // value means on.
        if (PlayerPrefs.HasKey("isSound")) {
            soundOn = PlayerPrefs.GetInt("isSound") != 0;
        } else {
            PlayerPrefs.SetInt("isSound", 1);
        }

        if (PlayerPrefs.HasKey("isMusic")) {
            musicOn = PlayerPrefs.GetInt("isMusic") != 0;
        } else {
            PlayerPrefs.SetInt("isMusic", 1);
        }

        soundOnButton.gameObject.SetActive(soundOn);
        soundOffButton.gameObject.SetActive(!soundOn);
        musicOnButton.gameObject.SetActive(musicOn);
        musicOffButton.gameObject.SetActive(!musicOn);
    }

    public void ExitPressed() {
        // Time must run again before leaving, because pausing sets the time scale to zero.
        Time.timeScale = 1f;
        Notification.Notify.ClosePopUp();
        Stat.Instance.StopCountingSeconds();
        Manager.IS_IN_REVIVAL = false;
        GlobalData.isInTutorial = false;
        GlobalData.isInGamePlay = false;
        GlobalData.isInPause = false;
        Manager.gameStarted = false;
        // Lowers the background volume by 0.02 on each of 25 repeats, 0.5 in total, while the
        // scene load starts.
        LeanTween.delayedCall(0.01f, () => { SoundManager.Instance.bgSound1.volume = SoundManager.Instance.bgSound1.volume - 0.02f; }).setRepeat(25);
        Navigation.Instance.LoadLevel("Menu");
    }

    public void DoResume() {
        Manager.Instance.DoResume();
    }

    public void SoundOn() {
    }

    public void SoundOff() {
    }

    public void ToggleAudio() {
        // ToggleSound returns the new state; the click sound plays only when sound ends up on.
        bool soundOn = SoundManager.Instance.ToggleSound(false);
        soundOnButton.gameObject.SetActive(soundOn);
        soundOffButton.gameObject.SetActive(!soundOn);
        if (soundOn) {
            PlaySound();
        }
    }

    public void ToggleMusic() {
        bool musicOn = SoundManager.Instance.ToggleMusic(false);
        musicOnButton.gameObject.SetActive(musicOn);
        musicOffButton.gameObject.SetActive(!musicOn);
        if (musicOn) {
            PlaySound();
        }
    }

    public void PlaySound() {
        SoundManager.Instance.PlaySound(SoundManager.Instance.buttonSound);
    }
}
