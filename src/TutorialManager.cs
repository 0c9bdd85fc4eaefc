using UnityEngine;

/// <summary>
/// The game's tutorials: whether the enemies' tutorial is still on (the last tutorial enemy's death ends it).
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance;

    public bool IsEnemyTutorial = true;

    void Awake()
    {
        instance = this;
    }
}
