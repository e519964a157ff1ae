using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the five stat texts from Stat once in Start, so the values do not update while the page
/// stays open.
/// </summary>
public class StatPage : MonoBehaviour
{
    public Text UIBestScore;
    public Text UIGamePlayed;
    public Text UITotalScore;
    public Text UIAvg;
    public Text UITimeSpent;

    // Use this for initialization
    void Start()
    {
        UIBestScore.text = Stat.GetBestScore();
        UIGamePlayed.text = Stat.GetTotalGamePlayed();
        UITotalScore.text = Stat.GetTotalScore();
        UIAvg.text = Stat.GetAVG();
        UITimeSpent.text = Stat.GetTimeSpent();
    }
}
