using UnityEngine;

/// <summary>
/// Writes the game's data (the player's items and current picks, kept in PlayerPrefs) to the device.
/// </summary>
public class DataController
{
    public static readonly DataController instance = new DataController();

    public void SaveGameData()
    {
        PlayerPrefs.Save();
    }
}
