using UnityEngine;
using System;

/// <summary>
/// Plays the game's sounds and keeps the sound and music settings ("isSound", "isMusic"; a
/// missing key means on). Lives on the kept root object; the first instance stays.
/// </summary>
public class SoundManager : MonoBehaviour {
	public static SoundManager Instance;

	const string SOUND_KEY = "isSound";
	const string MUSIC_KEY = "isMusic";

	public AudioSource bullet, shieldBreak, shield, ammoCollect, giveStar, scoreCollect,
		charUnlock, buttonSound, notEnoughCurrency, explode, bgSound1;

	void Awake() {
		if (Instance == null) {
			Instance = this;
		}
	}

	void Start() {
		ApplyMusic(IsOn(MUSIC_KEY));
	}

	public void PlaySound(AudioSource source) {
		if (IsOn(SOUND_KEY)) {
			source.Play();
		}
	}

	public void PlayExplodeSound() {
		PlaySound(explode);
	}

	/// <summary>
	/// Flips and saves the sound setting and returns the new state; with readOnly it only returns
	/// the current state.
	/// </summary>
	public bool ToggleSound(bool readOnly) {
		return Toggle(SOUND_KEY, readOnly);
	}

	public void ToggleSound(Action<bool> done) {
		bool soundOn = Toggle(SOUND_KEY, false);
		done(soundOn);
	}

	/// <summary>
	/// As ToggleSound, for the music; the background music is muted while it is off.
	/// </summary>
	public bool ToggleMusic(bool readOnly) {
		bool musicOn = Toggle(MUSIC_KEY, readOnly);
		ApplyMusic(musicOn);
		return musicOn;
	}

	static bool IsOn(string key) {
		return !PlayerPrefs.HasKey(key) || PlayerPrefs.GetInt(key) != 0;
	}

	static bool Toggle(string key, bool readOnly) {
		bool on = IsOn(key);
		if (readOnly) {
			return on;
		}
		on = !on;
		PlayerPrefs.SetInt(key, on ? 1 : 0);
		return on;
	}

	void ApplyMusic(bool musicOn) {
		bgSound1.mute = !musicOn;
	}
}
