/*
 * Holds a bonus star count read from JSON by Unity's JsonUtility.
 */
using UnityEngine;

[System.Serializable]
internal class StarReward
{
    public int bonusStars;

    /// <summary>
    /// A field missing from the JSON keeps its default, so bonusStars reads 0.
    /// </summary>
    public static StarReward CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<StarReward>(jsonString);
    }
}
