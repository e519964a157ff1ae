/*
 * Keeps lifetime totals in PlayerPrefs: games played, summed score, rubies collected and seconds
 * spent. Static methods add to or read these keys and format them for StatPage. The first Stat
 * persists across scene loads; once CountSeconds is called, that instance adds one second to
 * TIME_SPENT for each full second that passes outside the tutorial, until StopCountingSeconds.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stat : MonoBehaviour
{
    public const string TOTAL_SCORE = "stat_TotalScore";
    public const string GAME_PLAYED = "stat_GamePlayed";
    public const string TIME_SPENT = "stat_TimeSpent";
    public const string TOTAL_RUBY_COLLECTED = "stat_RubyCollected";

    public static Stat Instance = null;
    public bool countingSeconds;
    bool startCounting;
    float timer;

    void Awake()
    {
      
    }
    // Use this for initialization
    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A later copy is not destroyed; it only stops its own counting.
            StopCountingSeconds();
        }
    }

    public void GiveFreeRuby()
    {
        // Only an empty "vc" balance qualifies. TOTAL_RUBY_COLLECTED is overwritten with 2000, not
        // added to, at the same time as 2000 is given to the store.
        if (IStore.GetBalance("vc") == 0)
        {
            PlayerPrefs.SetInt(TOTAL_RUBY_COLLECTED, 2000);
            IStore.Give("vc", 2000);
        }
    }

    public static void SetGamePlayCounts()
    {
        int countValue = PlayerPrefs.GetInt(GAME_PLAYED);
        countValue++;
        PlayerPrefs.SetInt(GAME_PLAYED, countValue);
    }

    public static void SetScore()
    {
        int score = PlayerPrefs.GetInt(TOTAL_SCORE);
        // Adds the score of the finished run to the running total.
        PlayerPrefs.SetInt(TOTAL_SCORE, score + ScoreManager.score);
    }

    public static void SetRuby()
    {
        int score = PlayerPrefs.GetInt(TOTAL_RUBY_COLLECTED);
        PlayerPrefs.SetInt(TOTAL_RUBY_COLLECTED, score + ScoreManager.starScore);
    }

    public static int GetRubyScore(){
        return PlayerPrefs.GetInt(TOTAL_RUBY_COLLECTED);
    }

    // Update is called once per frame
    void Update()
    {
        if (!startCounting)
            return;

        if (GlobalData.isInTutorial)
            return;
        
        // When the timer reaches 1, one second is saved and the timer is set to 0, so any part of
        // a second past 1 (for example 1.03 s) is dropped.
        timer += Time.deltaTime;
        if (timer >= 1)
        {
            int countValue = PlayerPrefs.GetInt(TIME_SPENT);
            countValue++;
            PlayerPrefs.SetInt(TIME_SPENT, countValue);
            timer = 0;
        }
    }

    public void CountSeconds()
    {
        if (GlobalData.isInTutorial)
            return;
        
        // Counting starts and one second is also added at once, so each call adds one second
        // beyond those that Update counts.
        startCounting = true;
        int countValue = PlayerPrefs.GetInt(TIME_SPENT);
        countValue++;
        PlayerPrefs.SetInt(TIME_SPENT, countValue);
    }

    public void StopCountingSeconds()
    {
        startCounting = false;
        // CancelInvoke stops any Invoke pending on this behaviour.
        CancelInvoke();
    }

    public static TimeSpan GetTotalTime()
    {
        return TimeSpan.FromSeconds(PlayerPrefs.GetInt(TIME_SPENT));
    }

    public static string GetTotalGamePlayed()
    {
        return PlayerPrefs.GetInt(GAME_PLAYED).ToString();
    }

    public static string GetBestScore()
    {
        return PlayerPrefs.GetInt("key_hs").ToString();
    }

    public static int GetHighScore()
    {
        return PlayerPrefs.GetInt("key_hs");
    }
    public static string GetTotalScore()
    {
        return PlayerPrefs.GetInt(TOTAL_SCORE).ToString();
    }
    public static string GetAVG()
    {
        try
        {
            // Integer division truncates: a total of 250 over 3 games shows 83. With no games
            // played the division throws and the text "0" is returned.
            int avgNum = PlayerPrefs.GetInt(TOTAL_SCORE)/PlayerPrefs.GetInt(GAME_PLAYED);
            return avgNum.ToString();
        }
        catch (DivideByZeroException)
        {
            return "0";
        }
    }
    public static string GetTimeSpent()
    {
        // 3725 s shows "1h 2m 5s" and 3605 s "1h 0m 5s"; past 24 h the hours go on counting, so
        // 90000 s shows "25h 0m 0s".
        if (GetTotalTime().TotalHours >= 1)
        {
            return (int)GetTotalTime().TotalHours + "h " + GetTotalTime().Minutes + "m " + GetTotalTime().Seconds + "s";
        }
        // Under an hour, 125 s shows "2m 5s", and under a minute 45 s shows just "45s".
        if (GetTotalTime().Minutes >= 1)
        {
            if (GetTotalTime().Hours < 1)
                return GetTotalTime().Minutes + "m " + GetTotalTime().Seconds + "s";
        }
        return GetTotalTime().Seconds + "s";
    }

    internal class Ins
    {
    }
}
