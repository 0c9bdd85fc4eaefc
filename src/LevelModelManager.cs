using UnityEngine;

/// <summary>
/// The level being played: its kind of target, and whether it is complete.
/// </summary>
public class LevelModelManager : MonoBehaviour
{
    public static LevelModelManager Instance;

    // The kind of target played now, and the one played before a shooting stretch took over.
    public LevelType type;
    public LevelType preType;

    // The level's targets are all reached.
    public bool isComplete;

    void Awake()
    {
        Instance = this;
    }
}
