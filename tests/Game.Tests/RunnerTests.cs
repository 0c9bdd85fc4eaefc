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

    [Fact]
    public void AnObstacleThatHitsThePlayerStopsTheRun()
    {
        PlayerControl player = StartRunning();
        GameEventDispatcher.dispatcherEvent(this, new CharacterGetObstacleEvent(this, new GameObject("Other").AddComponent<CharacterControl>(), 0));
        Engine.Frame();
        float distance = DynamicData.RunDistance;
        Assert.True(distance > 0);

        GameEventDispatcher.dispatcherEvent(this, new CharacterGetObstacleEvent(this, player, 0, 1));
        Engine.Frames(5);
        Assert.Equal(distance, DynamicData.RunDistance);
    }

    [Fact]
    public void ALaneSwitchZoneSwitchesThePiecesPathAndLaysTheRoadOnFromItsEnd()
    {
        PlayerControl player = StartRunning();
        Ground ground = GroundManager.instance.curGround;
        AddLanePath(ground, new Vector3(0, 0, 0), new Vector3(10, 0, 10), new Vector3(10, 0, 20));
        GroundManager.instance.groundIds = new[] { 2 };
        ChangeTrackNode toSecond = Zone<ChangeTrackNode>(new Vector3(0, 1, 2), new Vector3(20, 4, 1));
        toSecond.roadID = 2;
        toSecond.changeMapRandom = true;
        Ground third = Road()[2];

        Engine.Frames(4);
        Assert.Equal(2, ground.curRoadID);
        Near(new Vector3(10, 0, 20), ground.nextGround.StartPoint.position);
        Near(new Vector3(10, 0, 40), Road()[2].StartPoint.position);
        // The map beyond the next piece was rolled again.
        Assert.False(third.gameObject.activeSelf);
        Assert.Equal("Road_2(Clone)", Road()[2].name);

        // Back to the first path: the road is laid on from its end again.
        Zone<ChangeTrackNode>(player.trans.position + new Vector3(0, 1, 2), new Vector3(20, 4, 1)).roadID = 1;
        Engine.Frames(4);
        Assert.Equal(1, ground.curRoadID);
        Near(new Vector3(0, 0, 20), ground.nextGround.StartPoint.position);
    }

    [Fact]
    public void ASwipeInATouchZoneSwitchesTheLanePathOfThisPieceAndTheNext()
    {
        PlayerControl player = StartRunning();
        Ground ground = GroundManager.instance.curGround;
        Ground next = ground.nextGround;
        AddLanePath(ground, new Vector3(0, 0, 0), new Vector3(-10, 0, 20));
        AddLanePath(next, new Vector3(-10, 0, 0), new Vector3(-10, 0, 20));
        ChangeTrackNodeByTouch zone = Zone<ChangeTrackNodeByTouch>(new Vector3(0, 1, 6), new Vector3(20, 4, 10));
        zone.roadID = 2;
        zone.turnInput = TurnDir.Left;
        zone.points = new[] { new GameObject("p0").transform, new GameObject("p1").transform };
        zone.points[0].position = new Vector3(0, 0, 3);
        zone.points[1].position = new Vector3(0, 0, 30);
        player.turnInput = TurnDir.Left;

        // A turn made before the zone does not count.
        Engine.Frames(5);
        Assert.Equal(TurnDir.None, player.turnInput);
        Assert.Equal(1, ground.curRoadID);

        Engine.Swipe(new Vector2(360, 640), new Vector2(160, 640));
        Engine.Frames(3);
        Assert.Equal(2, ground.curRoadID);
        Assert.Equal(2, next.curRoadID);
        // Past the zone's first point: the middle lane.
        Assert.Equal(0, player.trackId);
    }

    [Fact]
    public void ALoadingZoneLaysAnotherPieceAtTheEndOfTheRoad()
    {
        PlayerControl player = StartRunning();
        Zone<LoadingGroundTrigger>(new Vector3(0, 1, 3), new Vector3(20, 4, 1)).groundId = 2;
        Engine.Frames(6);
        List<Ground> road = Road();
        Assert.Equal(5, road.Count);
        Assert.Equal("Road_2(Clone)", road[4].name);
        Near(road[3].EndPoint.position, road[4].StartPoint.position);
    }

    [Fact]
    public void CameraZonesReplaceTheFollowSettingsAndRestoreThem()
    {
        PlayerControl player = StartRunning();
        CameraFollow follow = CameraFollow.Instance;
        CameraParameterRecorder wide = Zone<CameraParameterRecorder>(new Vector3(0, 1, 2), new Vector3(20, 4, 1));
        wide.distance = 20;
        wide.height = 8;
        wide.fileOfView = 40;
        wide.targetPos = new Vector3(0, 2, 0);
        // A zone on an obstacle does not fire on a touch.
        Zone<CameraParameterRecorder>(new Vector3(0, 1, 10), new Vector3(20, 4, 1)).gameObject.AddComponent<ObstacleComponent>();
        Zone<CameraParameterRecorder>(new Vector3(0, 1, 30), new Vector3(20, 4, 1)).restorePreParam = true;

        Engine.Frames(40);
        Assert.Equal(20f, follow.distance);
        Assert.Equal(8f, follow.height);
        Assert.Equal(40f, follow.cam.fieldOfView, 1);
        Near(new Vector3(0, 2, 0), follow.target.localPosition, 0.01f);
        Assert.Equal(20f, player.trans.position.z - follow.transform.position.z, 1);

        Engine.Frames(40);
        Assert.Equal(10f, follow.distance);
        Assert.Equal(5f, follow.height);
        Assert.Equal(60f, follow.cam.fieldOfView, 1);
        Near(Vector3.zero, follow.target.localPosition, 0.01f);
        Assert.Equal(10f, player.trans.position.z - follow.transform.position.z, 1);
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
    public void RoadModeZonesSwitchThePlayerBetweenStreetRiverAndShooting()
    {
        PlayerControl player = StartRunning();
        LevelModelManager level = new GameObject("LevelModelManager").AddComponent<LevelModelManager>();
        GameObject cats = new GameObject("Cats");
        cats.SetActive(false);
        CatFollowManager catFollow = cats.AddComponent<CatFollowManager>();
        catFollow.curveLeft = Curve();
        catFollow.curveRight = Curve();
        cats.SetActive(true);
        catFollow.cat1 = new GameObject("Cat1");
        catFollow.cat2 = new GameObject("Cat2");
        GameControl.instance.fishPrefab = new GameObject("Fish");
        GameControl.instance.fishPrefab.SetActive(false);
        player.trackId = 1;
        SwitchRoadMode.RoadType[] modes = { SwitchRoadMode.RoadType.河流模式, SwitchRoadMode.RoadType.射击模式, SwitchRoadMode.RoadType.射击模式, SwitchRoadMode.RoadType.街道模式 };
        for (int i = 0; i < modes.Length; i++)
            Zone<SwitchRoadMode>(new Vector3(0, 1, 3 + 5 * i), new Vector3(20, 4, 1)).roadType = modes[i];

        Engine.Frames(6);
        Assert.True(player.isRide);
        Assert.True(player.shipsContrl.coat.activeSelf);
        Assert.Equal("Row", player.characterModelCtrl.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.False(player.isDirKey);
        Assert.Equal(0, player.trackId);
        Assert.True(GameControl.instance.fishPrefab.activeSelf);

        Engine.Frames(8);
        Assert.Equal(LevelType.Enemy, level.type);
        Assert.True(catFollow.cat1.activeSelf);
        Assert.True(player.characterModelCtrl.gun.activeSelf);
        Assert.False(player.isRide);
        Assert.False(player.shipsContrl.coat.activeSelf);

        // After two shooting zones in a row, the street brings back the level's own type.
        Engine.Frames(15);
        Assert.Equal(LevelType.GetObstacle, level.type);
        Assert.False(catFollow.cat2.activeSelf);
        Assert.False(player.characterModelCtrl.gun.activeSelf);
        Assert.True(player.isDirKey);
        Assert.False(GameControl.instance.fishPrefab.activeSelf);
    }

    // A companion's entry curve: two points a unit apart.
    static BezierUtil Curve()
    {
        BezierUtil curve = new GameObject("Curve").AddComponent<BezierUtil>();
        curve.points = new[] { new GameObject("a").transform, new GameObject("b").transform };
        curve.points[1].localPosition = Vector3.forward;
        curve.duration = 1;
        return curve;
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
