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

        // The first scene's service objects: the device step log, the payment SDK's message receiver, the player's items,
        // the payment stack and the publisher SDK (named for the competition replies that reach its object).
        new GameObject("DevieceLogManager").AddComponent<DevieceLogManager>();
        new GameObject("JavaInterface").AddComponent<JavaInterface>();
        new GameObject("ItemManager").AddComponent<ItemManager>();
        new GameObject("PaymentManager").AddComponent<PaymentManager>();
        new GameObject("Zhengbasai").AddComponent<AldeniaManager>();
        PayConfigManager.Initialize();

        // The game's UI (it registers with the publisher SDK), its sounds and the map screen. The role screen opens once
        // the SDK is up: its init follows the payment stack's (PaymentManager.onResult).
        new GameObject("UI").AddComponent<UIManager>();
        new GameObject("MusicManager").AddComponent<MusicManager>();
        new GameObject("UIMapManager").AddComponent<UIMapManager>();
        PaymentManager.onResult += OpenRoleScreen;
    }

    void OpenRoleScreen()
    {
        UIMain.Show();
    }
}
