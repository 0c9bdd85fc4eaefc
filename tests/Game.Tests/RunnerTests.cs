using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RunnerTests : GameTest
{
    // A trigger zone around a point of the road, holding T.
    internal static T Zone<T>(Vector3 center, Vector3 size) where T : Component
    {
        GameObject zone = new GameObject("Zone");
        zone.transform.position = center;
        BoxCollider box = zone.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        return zone.AddComponent<T>();
    }

    // Gives ground a second lane path through the given points (in its own frame).
    static void AddLanePath(Ground ground, params Vector3[] points)
    {
        Transform[] nodes = new Transform[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            nodes[i] = new GameObject("lane2_" + i).transform;
            nodes[i].parent = ground.transform;
            nodes[i].localPosition = points[i];
            nodes[i].localRotation = Quaternion.LookRotation(points[i == 0 ? 1 : i] - points[i == 0 ? 0 : i - 1]);
        }
        ground.trackNodes = new[] { ground.trackNodes[0], new GroundTrackNode { nodes = nodes } };
    }

    static List<Ground> Road()
    {
        List<Ground> road = new List<Ground>();
        for (Ground ground = GroundManager.instance.curGround; ground != null; ground = ground.nextGround)
            road.Add(ground);
        return road;
    }

    [Fact]
    public void TheStartRunsThePlayerOverPiecesLaidAheadAndRecycledBehindWithTheCameraFollowing()
    {
        PlayerControl player = StartRunning();
        Assert.Equal(new[] { "Road_1(Clone)", "Road_2(Clone)", "Road_3(Clone)", "Road_1(Clone)" }, Road().ConvertAll(g => g.name));
        Ground first = GroundManager.instance.curGround;
        Ground second = first.nextGround;

        Engine.Frames(89);
        // 3 s at 20 a second: past the first three pieces (20, 20 and 16 long), on the fourth, with three more laid ahead.
        Assert.Equal(60f, DynamicData.RunDistance, 2);
        Assert.Equal(3f, DynamicData.RunTime, 2);
        Near(new Vector3(0, 0, 60), player.trans.position, 0.01f);
        Assert.Equal(new[] { "Road_1(Clone)", "Road_2(Clone)", "Road_3(Clone)", "Road_1(Clone)" }, Road().ConvertAll(g => g.name));
        Near(new Vector3(0, 0, 56), GroundManager.instance.curGround.StartPoint.position);
        Assert.Same(GroundManager.instance.curGround.nextGround, GroundManager.instance.nextMapGround);
        Near(new Vector3(0, 0, 76), GroundManager.instance.nextMapGround.StartPoint.position);
        // The first piece is destroyed, the second taken back for reuse, and reused as the road goes on.
        Assert.False(first);
        Assert.False(second.gameObject.activeSelf);
        Assert.Null(second.preGround);
        Engine.Frames(60);
        Assert.True(second.gameObject.activeSelf);
        Assert.Same(second, Road()[2]);

        // The camera stays behind and above the player and looks at it.
        Transform camera = CameraFollow.Instance.transform;
        Near(player.trans.position + new Vector3(0, 5, -10), camera.position, 0.1f);
        Assert.True(Vector3.Angle(camera.forward, player.trans.position + Vector3.up - camera.position) < 0.1f);

        player.StopRun();
        Engine.Frames(10);
        Assert.Equal(100f, DynamicData.RunDistance, 2);
        player.RestRun();
        Engine.Frame();
        Assert.True(DynamicData.RunDistance > 100f);
    }

    [Fact]
    public void ASwipeMovesThePlayerALaneAsideWithinTheRoad()
    {
        PlayerControl player = StartRunning();
        Engine.Swipe(new Vector2(360, 640), new Vector2(160, 640));
        Engine.Frames(15);
        Assert.Equal(TurnDir.Left, player.turnInput);
        Assert.Equal(-1, player.trackId);
        Assert.Equal(-Ground.RoadWidth, player.trans.position.x, 3);

        // No lane beyond the road's edge; an upward swipe is no turn.
        Engine.Swipe(new Vector2(360, 640), new Vector2(160, 640));
        Engine.Swipe(new Vector2(360, 640), new Vector2(360, 840));
        Engine.Frames(8);
        Assert.Equal(-1, player.trackId);

        // Where swipes may not change lane, the turn is still kept for the lane switch zones.
        player.isDirKey = false;
        Engine.Swipe(new Vector2(360, 640), new Vector2(560, 640));
        Engine.Frames(4);
        Assert.Equal(TurnDir.Right, player.turnInput);
        Assert.Equal(-1, player.trackId);
    }

    [Theory]
    [InlineData(45f)]
    [InlineData(70f)]
    public void AnOuterLaneRunsRoundABendOfThePath(float angle)
    {
        PlayerControl player = StartRunning();
        player.trackId = -1;
        // The first piece's path runs 20 on, then turns right (the next piece, laid straight on, is moved out of its way).
        Ground ground = GroundManager.instance.curGround;
        Quaternion turn = Quaternion.Euler(0, angle, 0);
        AddLanePath(ground, Vector3.zero, new Vector3(0, 0, 10), new Vector3(0, 0, 20), new Vector3(0, 0, 20) + turn * new Vector3(0, 0, 10));
        ground.SetTrackNode(2);
        ground.nextGround.transform.position = new Vector3(100, 0, 0);
        // Past the bend, the player runs along the turned segment in its lane.
        Engine.Frames(35);
        Assert.Equal(2, player.running.groundTrackInfo.id);
        Assert.True(Vector3.Angle(turn * Vector3.forward, player.trans.forward) < 0.1f);
        Near(new Vector3(0, 0, 20) + turn * new Vector3(-Ground.RoadWidth, 0, 4), player.trans.position, 0.5f);
    }

    // Level 7, the tour of the placed objects, the player swiping into lane 1 at once, past the piece of obstacles (its
    // knock and its clearing item clear the side lanes); runs until done holds.
    internal static void Level7(System.Func<bool> done, int max = 600)
    {
        EnemyTests.PlayLevel(7);
        Engine.Swipe(new Vector2(360, 640), new Vector2(560, 640));
        EnemyTests.Until(done, max);
    }

    [Fact]
    public void Level7sObstacleInThePlayersLaneLosesTheLevel_ASwipeIntoAClearedLaneAvoidsIt()
    {
        EnemyTests.PlayLevel(7);
        EnemyTests.Until(() => LevelModelManager.Instance.isLevelFinish);
        Assert.Equal("Road_9(Clone)", GroundManager.instance.curGround.name);
        Assert.InRange(PlayerControl.Instance.trans.position.z, 30f, 32f);
        Assert.Equal("关卡失败", Text("UI/GameRunUI/Finish"));

        EnemyTests.Until(() => Shown("UI/UIMap"));
        Click("UI/UIMap/Level7");
        Engine.Key(KeyCode.E);
        Engine.Frame();
        Engine.Swipe(new Vector2(360, 640), new Vector2(560, 640));
        EnemyTests.Until(() => PlayerControl.Instance.trans.position.z > 40);
        Assert.False(LevelModelManager.Instance.isLevelFinish);
    }

    [Fact]
    public void Level7sPiecesTakeTheirSecondLanePath_ByASwipeInTheTouchZoneOrAtTheFork_AndTheLoadingZoneLaysTheRiverPiece()
    {
        PlayerControl player = null;
        Level7(() => (player = PlayerControl.Instance).trans.position.z > 43);
        Ground touch = GroundManager.instance.curGround;
        Assert.Equal("Road_10(Clone)", touch.name);
        Engine.Swipe(new Vector2(360, 640), new Vector2(160, 640));
        Engine.Frames(3);
        Assert.Equal(2, touch.curRoadID);
        Assert.Equal(2, touch.nextGround.curRoadID);
        // Past the zone's point: the middle lane of the path that leaves to the left and comes back on the next piece.
        Assert.Equal(0, player.trackId);
        EnemyTests.Until(() => player.trans.position.z > 65);
        Assert.Equal(-10f, player.trans.position.x, 1);

        // The fork: the piece's second path turns right, and the road is laid on from its end.
        EnemyTests.Until(() => GroundManager.instance.curGround.name == "Road_12(Clone)" && GroundManager.instance.curGround.curRoadID == 2);
        Ground fork = GroundManager.instance.curGround;
        Near(new Vector3(10, 0, 100), fork.nextGround.StartPoint.position);
        // Its loading zone lays the river's eagle piece at the end of the road, in the map's next place.
        EnemyTests.Until(() => Road().Exists(g => g.name == "Road_15(Clone)"), 20);
        Assert.Same(fork, GroundManager.instance.curGround);
        Assert.Equal("Road_8(Clone)", Road()[Road().Count - 2].name);
    }

    [Fact]
    public void Level7sCameraZonesWidenTheViewAndRestoreIt()
    {
        CameraFollow follow = null;
        Level7(() => (follow = CameraFollow.Instance).distance == 20f);
        Assert.Equal(8f, follow.height);
        Assert.Equal("Road_12(Clone)", GroundManager.instance.curGround.name);
        Engine.Frames(20);
        Assert.True(PlayerControl.Instance.trans.position.z - follow.transform.position.z > 14f);

        EnemyTests.Until(() => follow.distance == 10f);
        Assert.Equal(5f, follow.height);
        Assert.Equal("Road_13(Clone)", GroundManager.instance.curGround.name);
    }

    [Fact]
    public void AHeavyShakeShakesTheCameraFarFromTheWorldsOriginAndEnds()
    {
        CameraFollow follow = Object.Instantiate(Resources.Load<GameObject>("GameCamera")).GetComponent<CameraFollow>();
        follow.transform.position = new Vector3(0, 5, 500);
        Engine.Frame();
        follow.GetComponent<CameraShakeEffects>().HeavyCameraShake(0.5f);
        Engine.Frames(3);
        Assert.True(follow.shakeOffset.magnitude > 0.1f, "offset " + follow.shakeOffset);
        Engine.Frames(15);
        Assert.Equal(Vector3.zero, follow.shakeOffset);
    }

    [Fact]
    public void TheCameraSettingsSnapshotCopiesBothWays()
    {
        PlayerControl player = StartRunning();
        CameraFollow follow = CameraFollow.Instance;
        follow.distance = 14;
        follow.target.localPosition = new Vector3(0, 3, 1);
        follow.cam.fieldOfView = 45;
        CameraAdjustData data = new CameraAdjustData();
        data.Serialize(follow);
        Assert.Equal(14f, data.distance);
        Assert.Equal(new[] { 0f, 3f, 1f }, data.targetPos);
        Assert.Equal(45f, data.fieldOfView);

        follow.distance = 10;
        follow.target.localPosition = Vector3.zero;
        follow.cam.fieldOfView = 60;
        data.Deserialize(follow);
        Assert.Equal(14f, follow.distance);
        Near(new Vector3(0, 3, 1), follow.target.localPosition);
        Assert.Equal(45f, follow.cam.fieldOfView);
    }

    [Fact]
    public void TheDriversTableLoadsOnceForTheGame()
    {
        DriverManager drivers = new GameObject("DriverManager").AddComponent<DriverManager>();
        DriverConfigInfo driver = Assert.Single(drivers.driverConfigList);
        Assert.Equal(100, driver.driverId);
        Assert.True(driver.isCanUseSkill);

        GameObject other = new GameObject("DriverManager");
        other.AddComponent<DriverManager>();
        Engine.Frame();
        Assert.False(other);
        Assert.Same(drivers, DriverManager.instance);
    }

    [Fact]
    public void TheDebugOverlayShowsThePiecesAroundThePlayerOrTheDistanceRun()
    {
        StartRunning();
        Engine.Frames(35);
        // Road_2's obstacle plan is drawn at random from its two.
        Assert.Equal("上张地图名称: Road_1(Clone), 障碍ID: 1, 建筑ID: 1\n当前地图名称: Road_2(Clone), 障碍ID: " + GroundManager.instance.curGround.obstacleID + ", 建筑ID: 1\n下张地图名称: Road_3(Clone), 障碍ID: 1, 建筑ID: 1", GUI.lastBox);
        GroundManager.instance.GetComponent<DebugMapInfo>().type = DebugMapInfo.DebugType.奔跑距离;
        Engine.Frame();
        Assert.Equal("当前距离: " + DynamicData.RunDistance + "米", GUI.lastBox);
    }

    [Fact]
    public void TheSkyBoxShowsTheTextureOfTheRoadsScene()
    {
        StartRunning();
        SkyBoxSet sky = Object.FindObjectOfType<SkyBoxSet>();
        Assert.Same(sky.skyBoxs[0], sky.mat.mainTexture);
        GroundManager.instance.SceneID = 3;
        Engine.Frame();
        Assert.Equal("SkyBox_3", sky.mat.mainTexture.name);
    }
}
