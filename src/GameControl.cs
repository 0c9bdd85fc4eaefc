using UnityEngine;

/// <summary>
/// The game's controller: the first scene's object. It creates the game's managers and sets them going.
/// </summary>
public class GameControl : MonoBehaviour
{
    public static GameControl instance;

    // The run was started straight from the run scene, a developer's test run without the menus:
    // no continue prompt, no story, and fish catches need no UI.
    public bool isRunFromGame;

    // The run plays a level with targets (not an endless run).
    public bool isLevelMode;

    // The river fish shown in river mode.
    public GameObject fishPrefab;

    void Awake()
    {
        instance = this;
        HowinLog.Log("GameControl: the game starts");
        new GameObject("AssetManager").AddComponent<AssetManager>();
        new GameObject("GroundManager").AddComponent<GroundManager>();
    }
}
