using System.Collections;
using UnityEngine;

/// <summary>
/// The game's controller: the first scene's object. It creates the game's managers and sets them going, and the run's
/// scene behind the menus; a level chosen on the map gets a run of its own, whose opening cut-scene starts it
/// (StartGame), and its end goes back to the map (EndGame).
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

    // How long a level's opening cut-scene plays before it starts the run (the E key skips it).
    public float cgTime = 2f;

    // The run's scene, and its opening cut-scene.
    GameObject run;
    CGAnimation cgAnimation;

    void Awake()
    {
        instance = this;
        Master.GameState = GameState.None;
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

        // The level table and the level played, and the drivers' table.
        new GameObject("LevelModelManager").AddComponent<LevelModelManager>();
        new GameObject("DriverManager").AddComponent<DriverManager>();
        CreateRun();
    }

    // The run's scene, under one object: the road (the pieces' builder and pool, and the manager that lays them, on the
    // level's map in a level, with the road's debug overlay and sky box), the player (named as its trigger zones ask),
    // the camera that follows it, the victory's camera and the level's opening cut-scene (inactive until played); the
    // run's managers (the pools of enemies and pickups, the enemies' and tutorials' managers, the boss data and the
    // curves), the bullets' manager shooting from the player's gun with the taps' manager, the player's skills, the
    // river's fish (their splines, the fish registry and the bonus rounds; shown on the river), and the companion cats
    // (hidden until shooting).
    void CreateRun()
    {
        run = new GameObject("Run");
        new GameObject("AssetManager").AddComponent<AssetManager>().transform.parent = run.transform;
        GroundManager grounds = new GameObject("GroundManager").AddComponent<GroundManager>();
        grounds.transform.parent = run.transform;
        if (isLevelMode)
        {
            grounds.groundIds = LevelModelManager.Instance.level.grounds;
            grounds.isEquipRoad = LevelModelManager.Instance.level.isEquipRoad;
        }
        grounds.gameObject.AddComponent<DebugMapInfo>();
        Spawn("SkyBox").GetComponent<SkyBoxSet>().groundsManager = grounds;
        PlayerControl player = Spawn("Player").GetComponent<PlayerControl>();
        player.name = "Player";
        CameraFollow follow = Spawn("GameCamera").GetComponent<CameraFollow>();
        follow.target = player.transform.Find("CameraTarget");
        grounds.winCamera = Spawn("WinCamera").GetComponent<WinCamera>();
        cgAnimation = Spawn("CG").GetComponent<CGAnimation>();
        cgAnimation.shipsControl = player.shipsContrl;
        cgAnimation.rowing_Control = this;
        cgAnimation.Cameras[2] = follow.cam;
        Spawn("Managers");
        BulletManager bullets = Spawn("BulletManager").GetComponent<BulletManager>();
        bullets.shootPoint = player.transform.Find("Model/Gun");
        player.SetEquipment((EquipmentConfig)GameHelper.getDataCurrent(EquipmentManage.instance));
        Instantiate(Resources.Load<GameObject>("SkillManager"), player.transform);
        fishPrefab = Spawn("FishPrefab");
        Transform cats = Spawn("CatFollow").transform.Find("Cats");
        CatFollowManager.instance.cat1 = cats.GetChild(0).gameObject;
        CatFollowManager.instance.cat2 = cats.GetChild(1).gameObject;
    }

    // A new run's scene in place of the last one.
    void ResetRun()
    {
        run.SetActive(false);
        Destroy(run);
        CreateRun();
    }

    /// <summary>
    /// Plays the level set up in LevelModelManager: a run on its map, and its opening cut-scene, seen through the
    /// cut-scene's first camera until it ends.
    /// </summary>
    public void PlayLevel()
    {
        isLevelMode = true;
        ResetRun();
        cgAnimation.gameObject.SetActive(true);
        cgAnimation.Cameras[2].enabled = false;
        // Run by the cut-scene, so that skipping it (OverCG) stops it.
        cgAnimation.StartCoroutine(PlayCG());
        HowinLog.Log("GameControl: level " + LevelModelManager.Instance.levelID + "'s opening cut-scene");
    }

    IEnumerator PlayCG()
    {
        yield return new WaitForSeconds(cgTime);
        cgAnimation.StartCG();
    }

    /// <summary>
    /// The run starts: the run screen shows and the player runs.
    /// </summary>
    public void StartGame()
    {
        Master.GameState = GameState.Running;
        GameRunUI.Show();
        PlayerControl.Instance.RestRun();
        HowinLog.Log("GameControl: the run starts" + (isLevelMode ? ", level " + LevelModelManager.Instance.levelID : ""));
    }

    /// <summary>
    /// The level is over: its distance score is kept, and back to the map, with a new run's scene behind it.
    /// </summary>
    public void EndGame()
    {
        // The run's distance score, the base of the competition's score (CompetitionManager.addCompetitionData).
        GameDataManager.setVal(G_DataType.Dis, Mathf.FloorToInt(DynamicData.RunDistance));
        Master.GameState = GameState.None;
        isLevelMode = false;
        GameRunUI.Hide();
        ResetRun();
        UIMapManager.instance.ShowMap();
        HowinLog.Log("GameControl: back to the map");
    }

    void OpenRoleScreen()
    {
        UIMain.Show();
    }

    GameObject Spawn(string prefab)
    {
        return (GameObject)Instantiate(Resources.Load<GameObject>(prefab), run.transform);
    }
}
