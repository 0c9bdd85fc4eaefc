using System;

/// <summary>
/// A level of the level table ("levelCfg"): its map (the ground ids laid in turn, the last one ending it), the kind
/// of target it plays and how many of which target complete it (none: reaching the end does), and whether it
/// teaches shooting enemies or offers the tutorial's equipment.
/// </summary>
[Serializable]
public class LevelConfig
{
    public int levelID;
    public string name;
    public int[] grounds = new int[0];
    public LevelType type;
    // The enemy, obstacle or boss id that counts (0 for fish: any fish).
    public int targetId;
    public int targetCount;
    public bool enemyTutorial;
    // Its road is the tutorial's equipment road (GroundManager.isEquipRoad).
    public bool isEquipRoad;
}
