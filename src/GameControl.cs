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

        // The road: the pieces' builder and pool, and the manager that lays them, with the road's debug overlay and sky box.
        new GameObject("AssetManager").AddComponent<AssetManager>();
        GroundManager grounds = new GameObject("GroundManager").AddComponent<GroundManager>();
        grounds.gameObject.AddComponent<DebugMapInfo>();
        Spawn("SkyBox").GetComponent<SkyBoxSet>().groundsManager = grounds;

        // The runner: the drivers' table, the player (named as its trigger zones ask), and the camera that follows it.
        new GameObject("DriverManager").AddComponent<DriverManager>();
        GameObject player = Spawn("Player");
        player.name = "Player";
        Spawn("GameCamera").GetComponent<CameraFollow>().target = player.transform.Find("CameraTarget");
    }

    void OpenRoleScreen()
    {
        UIMain.Show();
    }

    static GameObject Spawn(string prefab)
    {
        return (GameObject)Instantiate(Resources.Load<GameObject>(prefab));
    }
}
