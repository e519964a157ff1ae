/*
 * Tracks the static run score, the virtual currency display and the stored best score. While the
 * component is enabled, Manager's scoreIncreased and rubyScoreIncreased events call ScoreIncreased
 * and RubyScoreIncreased, and each of these updates state and refreshes its Text. At the end of a
 * run SaveHighScore reports the score and writes it under key_hs when it beats the stored value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
	public static int highScore = 0;
	public static int lastScore = 0;
	static public ScoreManager Instance;

	public static int score = 0;
	public UnityEngine.UI.Text UIGamePlayScore;
	public UnityEngine.UI.Text UIRubyScore;

	private int percentProgress = 1;
	public static int starScore;
	#region Life-Cycle

	private Vector3 initScale;

	private void Awake()
	{
		if (ScoreManager.Instance == null)
		{
			ScoreManager.Instance = this;
		}
	}
	private void Start()
	{
		// The score carries over while a revival or periodic revival is in progress and is reset
		// to zero otherwise.
		if (!Manager.IS_IN_REVIVAL && !Manager.isPeriodicRevival)
		{
			score = 0;
		}

		if (UIRubyScore != null)
		{
			UIRubyScore.text = "" + IStore.GetBalance("vc");
		}

		if (UIGamePlayScore != null)
		{
			UIGamePlayScore.text = score.ToString();
		}

		// In the tutorial both counters are hidden, and RubyScoreIncreased and SaveHighScore
		// return early.
		if (GlobalData.isInTutorial)
		{
			UIRubyScore.gameObject.SetActive(false);
			UIGamePlayScore.gameObject.SetActive(false);
		}
		else
		{
			UIRubyScore.gameObject.SetActive(true);
		}
	}

	private void Later()
	{
	}

	public void EnableInGameMenu()
	{
		UIRubyScore.gameObject.SetActive(true);
		UIGamePlayScore.gameObject.SetActive(true);

		this.UIRubyScore.transform.parent.gameObject.SetActive(true);
	}

	private void StartOld()
	{
		SetHighScore();
	}

	#endregion

	
	#region Callbacks

	private void OnEnable()
	{
		Manager.scoreIncreased += this.ScoreIncreased;
		Manager.rubyScoreIncreased += this.RubyScoreIncreased;
	}

	private void OnDisable()
	{
		Manager.scoreIncreased -= this.ScoreIncreased;
		Manager.rubyScoreIncreased -= this.RubyScoreIncreased;
	}

	private void RubyScoreIncreased()
	{
		if (GlobalData.isInTutorial)
		{
			return;
		}

		SoundManager.Instance.PlaySound(SoundManager.Instance.giveStar);
		// Each event adds one unit of "vc" to the store balance and shows the new total.
		IStore.Give("vc", 1);
		if (UIRubyScore != null)
		{
			UIRubyScore.text = "" + IStore.GetBalance("vc");
		}
	}
	
private IEnumerator PingPongAnimation(GameObject go, float offset = 0.2f, float delay = 0.1f)
{
    yield return StartCoroutine(Action2.ZoomTo(go, new Vector3(1 + offset, 1 + offset, 1f), delay));
    StartCoroutine(Action2.ZoomTo(go, new Vector3(1, 1, 1), delay));
}

private void DisablePercentage()
{
}

public void ScoreIncreased()
{
    score++;
    // Milestones fall at 25, 50 and 75 percent of the stored best. With a best of 40, a score of
    // 10 gives 25, which meets 1 × 25, so percentProgress becomes 2 and the next milestone is 50;
    // it stops advancing at 4.
    float value = Mathf.Clamp01((float)score / Stat.GetHighScore());

    if ((value * 100) >= percentProgress * 25 && percentProgress < 4)
    {
        percentProgress++;
        CancelInvoke("DisablePercentage");
        Invoke("DisablePercentage", 2);
    }
    if (UIGamePlayScore != null)
    {
        UIGamePlayScore.text = "" + score;
    }
}

	#endregion

	#region Core-Functions

	public void SetHighScore()
	{
		// Uses "key_hs", the same best-score key as SaveHighScore.
		int highScore = PlayerPrefs.GetInt("key_hs");
		if (highScore < score)
		{
			PlayerPrefs.SetInt("key_hs", score);
		}
	}

	public static bool isHighScore;

	public void ShareScoreInFB()
	{
	}

	public void ScoreBasedAnalytics(int myScore)
	{
	}

	public void SaveHighScore()
	{
		if (GlobalData.isInTutorial)
		{
			return;
		}

		if (UIGamePlayScore != null)
		{
			UIGamePlayScore.text = "" + score;
		}

		int hs = PlayerPrefs.GetInt("key_hs");

		SocialService.SetScore(score);
		AnalyticsService.ReportScore(score);
		ScoreBasedAnalytics(score);

		lastScore = score;

		// Only a strictly higher score overwrites key_hs and sets isHighScore; this method never
		// sets isHighScore back to false.
		if (score > hs)
		{
			PlayerPrefs.SetInt("key_hs", score);
			hs = score;

			isHighScore = true;
		}
	}

	public void SetScoreToGameOverUI()
	{
	}

	public void IncreaseScore()
	{
		StartCoroutine(IncreasingScore());
	}

	public void HideScore()
	{
		StartCoroutine(Action2.ZoomTo(UIGamePlayScore.gameObject, PV.VECTOR_0, 0.2f));
	}

	public void ResetScore()
	{
		// Formats with two digits, so 0 shows as "00" and 5 as "05", then collapses the text to
		// zero scale.
		UIGamePlayScore.text = 0.ToString("00");
		UIGamePlayScore.gameObject.transform.localScale = Vector3.zero;
	}

	#endregion

	public void SyncScoreWithCloud()
	{
		//score local high score
		SocialService.SetScore(PlayerPrefs.GetInt("key_hs"));
	}

	public static void SaveLastScore()
	{
		// Stored in PlayerPrefs under "lastScore", separately from the static lastScore field that
		// SaveHighScore sets.
		PlayerPrefs.SetInt("lastScore", ScoreManager.score);
	}

	public static int GetLastScore()
	{
		return PlayerPrefs.GetInt("lastScore");
	}

	public void GiveStar()
	{
		SoundManager.Instance.PlaySound(SoundManager.Instance.giveStar);
		if (!GlobalData.isInTutorial)
		{
			IStore.Give("vc", 1);
		}
	}

	#region Coroutines

	/// <summary>
	/// The increment and the collect sound happen at once; the trailing wait only delays the end of
	/// this coroutine.
	/// </summary>
	private IEnumerator IncreasingScore()
	{
		score++;
		UIGamePlayScore.text = score.ToString("00");
		SoundManager.Instance.PlaySound(SoundManager.Instance.scoreCollect);
		yield return PV.WAIT_FOR_P2;
	}

	#endregion
}
