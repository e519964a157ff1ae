/*
 * Static pass-throughs to PlayerPrefs, with booleans stored as the ints 1 and 0.
 */
using UnityEngine;

public class SharedPreference : MonoBehaviour {

    public static void SetValue(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static void SetValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void SetValue(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static void SetBool(string key, bool isTrue)
    {
        if (isTrue)
        {
            PlayerPrefs.SetInt(key, 1);
        }
        else
        {
            PlayerPrefs.SetInt(key, 0);
        }
    }

    public static bool GetBool(string key)
    {
        // Any stored value other than 1 gives false, and so does a missing key, because it reads
        // as 0.
        return PlayerPrefs.GetInt(key) == 1;
    }

    public static int GetValue(string key)
    {
        // Reads ints only; strings and floats written by SetValue have no getter here.
        return PlayerPrefs.GetInt(key);
    }
}
