using UnityEngine;

/// <summary>
/// The player's saved numbers, kept across runs in PlayerPrefs.
/// </summary>
public static class PlayerUtils
{
    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
}
