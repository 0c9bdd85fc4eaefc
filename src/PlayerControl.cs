using Hello.Framework;
using UnityEngine;

/// <summary>
/// The player's runner: waits at the start of the road until the run starts (RestRun), then runs along the laid road
/// pieces at its speed, moves a lane left or right on a swipe, and stops when it hits an obstacle, which loses the level.
/// </summary>
public class PlayerControl : CharacterControl
{
    public static PlayerControl Instance;

    public Transform trans;

    // The character whose lane the road re-derives and the swipes move.
    public CharacterControl character;

    // The run speed (units a second; 0 while the run is stopped), and the speed the player runs at now.
    public float speed = 20f;
    public float currentSpeed;
    // The run speed a stopped run gets back.
    float runSpeed;

    // Swipes move the player between lanes (the street; the river and shooting keep the middle lane).
    public bool isDirKey = true;

    public PlayerRunning running = new PlayerRunning();
    // What the player's gun does to what it hits: the current weapon's (SetEquipment).
    public EquipProperty equipProperty = new EquipProperty();
    // The run as on a spline ground: the same run along the lane path.
    public PlayerRunning splineRun { get { return running; } }
    public CharacterModelControl characterModelCtrl;
    public ShipsControl shipsContrl;
    // The character's flight.
    public SkillControl skillControl;

    // How far a finger must move sideways to make a swipe (pixels).
    public float swipeDistance = 50f;

    // The lane width: the one road width of the game.
    public float roadWidth { get { return Ground.RoadWidth; } }

    bool isRun;
    Ground runGround;
    Vector2 touchStart;
    bool swiped;

    // The player's place on the road as the track walkers (enemies, companions) keep theirs: a copy, so that a walker
    // moving it leaves the player where it is.
    public EnemyTrackInfo playerTrackInfo
    {
        get
        {
            TrackInfo info = running.groundTrackInfo;
            EnemyTrackInfo track = new EnemyTrackInfo();
            track.curGround = GroundManager.instance.curGround;
            track.curGroundNodes = track.curGround.trackNode;
            track.trackPoint.curIndex = info.id;
            track.start = info.start;
            track.moveDir = info.direct.normalized;
            track.wayPointDis = info.direct.magnitude;
            track.trackPoint.deltaDistance = Vector3.Dot(track.moveDir, trans.position - info.start);
            return track;
        }
    }

    void Awake()
    {
        Instance = this;
        trans = transform;
        runSpeed = speed;
        GameEventDispatcher.addListener(CharacterGetObstacleEvent.Name, OnGetObstacle);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener(CharacterGetObstacleEvent.Name, OnGetObstacle);
    }

    // The player waits at the start of the first piece.
    void Start()
    {
        Transform start = GroundManager.instance.curGround.StartPoint;
        trans.position = start.position;
        trans.rotation = start.rotation;
        DynamicData.RunDistance = 0;
        DynamicData.RunTime = 0;
        runGround = GroundManager.instance.curGround;
        currentSpeed = speed;
    }

    void Update()
    {
        if (!isRun)
            return;
        CheckSwipe();
        float step = currentSpeed * Time.deltaTime;
        running.Run(this, step);
        // The companion cats (while shown) keep beside the player.
        if (CatFollowManager.instance && CatFollowManager.instance.cat1.activeSelf)
            CatFollowManager.instance.Logic();
        DynamicData.RunDistance += step;
        DynamicData.RunTime += Time.deltaTime;
        if (runGround != GroundManager.instance.curGround)
        {
            runGround = GroundManager.instance.curGround;
            HowinLog.Log("PlayerControl: on " + runGround.name + " at " + trans.position + ", lane " + character.trackId + ", "
                + DynamicData.RunDistance.ToString("0.0") + " m run" + (CameraFollow.Instance ? ", camera at " + CameraFollow.Instance.transform.position : ""));
        }
    }

    // A finger moved far enough sideways turns the player that way, once a touch.
    void CheckSwipe()
    {
        if (Input.touchCount == 0)
            return;
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
        {
            touchStart = touch.position;
            swiped = false;
        }
        else if (!swiped)
        {
            Vector2 move = touch.position - touchStart;
            if (Mathf.Abs(move.x) > swipeDistance && Mathf.Abs(move.x) > Mathf.Abs(move.y))
            {
                swiped = true;
                Turn(move.x < 0 ? TurnDir.Left : TurnDir.Right);
            }
        }
    }

    // Records the turn for the lane switch zones, and moves the character a lane that way where swipes may.
    void Turn(TurnDir dir)
    {
        character.turnInput = dir;
        if (isDirKey)
            character.trackId = Mathf.Clamp(character.trackId + (dir == TurnDir.Left ? -1 : 1), -1, 1);
        HowinLog.Log("PlayerControl: swipe " + dir + ", lane " + character.trackId);
    }

    // Hit by an obstacle or an enemy: the run stops and the level (once) ends lost.
    void OnGetObstacle(object sender, GameEvent evt)
    {
        CharacterGetObstacleEvent hit = (CharacterGetObstacleEvent)evt;
        if (hit.playerControl != this)
            return;
        HowinLog.Log("PlayerControl: hit by " + hit.obstacleComp + " on lane " + hit.trackId + ", the run stops");
        StopRun();
        if (!GameControl.instance.isLevelMode || LevelModelManager.Instance.isLevelFinish)
            return;
        LevelModelManager.Instance.isLevelFinish = true;
        LevelModelManager.Instance.PlayFinishAni(true);
    }

    /// <summary>
    /// Arms the gun with the weapon (none: the bare gun): its bullet and count, and its attack with what the weapon's
    /// attack line adds at its level (as the role screen shows it).
    /// </summary>
    public void SetEquipment(EquipmentConfig weapon)
    {
        equipProperty = new EquipProperty();
        if (weapon != null)
        {
            equipProperty.bulletType = weapon.bulletType;
            equipProperty.bulletCount = weapon.bulletCount;
            string attack = AdditionManager.instance.GetAddition(weapon.getPropertyDataByLevel(weapon.Iitem.Level, 0)).desc;
            equipProperty.attack += int.Parse(attack.Substring(attack.LastIndexOf('+') + 1));
        }
        BulletManager.instance.SetBulletPrefab(equipProperty.bulletType, equipProperty.bulletCount);
        HowinLog.Log("PlayerControl: the gun shoots Bullet_" + equipProperty.bulletType + " (" + equipProperty.bulletCount + "), attack " + equipProperty.attack);
    }

    public void StopRun()
    {
        if (isRun)
            runSpeed = speed;
        isRun = false;
        speed = 0;
    }

    public void RestRun()
    {
        if (!isRun)
            speed = runSpeed;
        isRun = true;
    }
}
