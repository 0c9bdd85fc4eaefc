using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level being played: the level table, the level's kind of target and the progress on it that the run reports,
/// and whether the level's end is reached (isComplete) and its targets are (IsLevelComplete).
/// </summary>
public class LevelModelManager : MonoBehaviour
{
    public static LevelModelManager Instance;

    const string c_levelTable = "levelCfg";
    public List<LevelConfig> levels = new List<LevelConfig>();

    // The level played, and its progress on its target.
    public int levelID;
    public LevelConfig level;
    public float targetProgress;

    // The kind of target played now, and the one played before a shooting stretch took over.
    public LevelType type;
    public LevelType preType;

    // The level's end is reached; its result is shown (after the victory's last animation, or on a hit).
    public bool isComplete;
    public bool isLevelFinish;

    // The level teaches shooting enemies, until the enemies' tutorial ends it.
    public bool isEnemyTutorial;

    // How long the level's result shows before the game goes back to the map.
    public float finishTime = 2f;

    void Awake()
    {
        Instance = this;
        FileUtil.loadConfig(c_levelTable, ref levels, null);
    }

    /// <summary>
    /// Sets up the level of the table to be played, with no progress yet.
    /// </summary>
    public void SetLevel(int id)
    {
        level = levels.Find(l => l.levelID == id);
        levelID = id;
        type = preType = level.type;
        targetProgress = 0;
        isComplete = isLevelFinish = false;
        isEnemyTutorial = level.enemyTutorial;
        HowinLog.Log("LevelModelManager: level " + id + ", " + level.targetCount + " x " + type + " " + level.targetId + ", map " + string.Join(",", level.grounds));
    }

    /// <summary>
    /// The target of that kind and id is the level's.
    /// </summary>
    public bool CompareTarget(LevelType targetType, int id)
    {
        return level != null && level.type == targetType && level.targetId == id;
    }

    public bool CompareEnemyTarget(int enemyId)
    {
        return CompareTarget(LevelType.Enemy, enemyId);
    }

    public bool IsEnemyLevel()
    {
        return type == LevelType.Enemy;
    }

    /// <summary>
    /// A target of that kind and id was reached (a boss beaten, a fish caught): it counts if it is the level's.
    /// </summary>
    public void AddTargetProgress(LevelType targetType, int id)
    {
        if (CompareTarget(targetType, id))
            AddLevelTargetProgress(1f);
    }

    public void AddLevelTargetProgress(float progress)
    {
        targetProgress += progress;
        HowinLog.Log("LevelModelManager: target " + targetProgress + "/" + level.targetCount);
    }

    public bool IsLevelComplete()
    {
        return level != null && targetProgress >= level.targetCount;
    }

    /// <summary>
    /// The level's end is reached: the run is over.
    /// </summary>
    public void Completed()
    {
        isComplete = true;
        Master.GameState = GameState.LevelComplete;
        HowinLog.Log("LevelModelManager: level " + levelID + " end reached, targets " + (IsLevelComplete() ? "reached" : "missed"));
        GameEventDispatcher.dispatcherEvent(this, new ModelLevelCompleteEvent());
    }

    /// <summary>
    /// Shows the level's result on the run screen (a lost level fails whatever its targets), then goes back to the map.
    /// </summary>
    public void PlayFinishAni(bool isLost = false)
    {
        GameRunUI.instance.ShowFinish(!isLost && IsLevelComplete());
        HowinLog.Log("LevelModelManager: level " + levelID + " finished: " + GameRunUI.instance.m_textFinish.text);
        GameControl.instance.Invoke("EndGame", finishTime);
    }
}
