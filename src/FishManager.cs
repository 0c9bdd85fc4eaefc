using System.Collections.Generic;

/// <summary>
/// The fish table ("fishCfg"), loaded on first use: a fish's settings by its fish id or by its item id.
/// </summary>
public class FishManager
{
    public static readonly FishManager instance = new FishManager();

    const string c_fishTable = "fishCfg";
    List<FishConfig> fishes;

    List<FishConfig> Fishes
    {
        get
        {
            if (fishes == null)
            {
                fishes = new List<FishConfig>();
                FileUtil.loadConfig(c_fishTable, ref fishes, null);
            }
            return fishes;
        }
    }

    /// <summary>
    /// Null for an id the table does not hold.
    /// </summary>
    public FishConfig getFishConfigByFishID(int fishId)
    {
        return Fishes.Find(f => f.fishId == fishId);
    }

    public FishConfig getFishConfigByItemID(int itemID)
    {
        return Fishes.Find(f => f.itemID == itemID);
    }
}
