using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The home screen's labels: best score, last run's score and the star balance.
/// </summary>
public class ScoreHandler : MonoBehaviour {
	public static ScoreHandler Instance;
	public Text highScore, score, star, starShadow;

	void Awake() {
		Instance = this;
	}

	void Start() {
		highScore.text = "" + PlayerPrefs.GetInt("key_hs");
		score.text = "" + ScoreManager.GetLastScore();
		star.text = "" + IStore.GetBalance("vc");
	}
}
