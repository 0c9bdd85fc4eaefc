using System;

/// <summary>
/// A boss's reward, given by its treasure chest (BossTreasure): so many of an item.
/// </summary>
[Serializable]
public class BossRewardData
{
    public int itemId;
    public int count;
}
