using System;

/// <summary>
/// A companion of the companion table, with the head icon its shortcut shows.
/// </summary>
[Serializable]
public class CompanionConfig : PayDataConfig
{
    public string headIcon;

    /// <summary>
    /// One star for each reborn cycle the level reaches.
    /// </summary>
    public int getStarNumberByLevel(int level)
    {
        return (level - 1) / maxLevel + 1;
    }
}
