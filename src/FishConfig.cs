using System;

/// <summary>
/// A river fish of the fish table ("fishCfg"): its fish id, its item (the fish atlas entry, 1200 + fish id - 1), the
/// coins a catch gives and the chance a shot or a touch catches it.
/// </summary>
[Serializable]
public class FishConfig
{
    public int fishId;
    public int itemID;
    public string name;
    public int coin;
    public float catchRate;
}
