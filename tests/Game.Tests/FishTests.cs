/*
 * Drives the river level's fish through the running game: fish set along splines on each river
 * piece, catches by tap or bullet, the bonus round and shark chase started from prop buttons, the
 * layout editor's inspector buttons, and the spline maths alone. Most tests start level 6 through
 * EnemyTests.PlayLevel, move time on with Engine.Frames or EnemyTests.Until, then read live
 * FishSplineControl objects filtered by FishCreatType. Two tests write XML layouts with GUID names
 * under Resources/fishAward and delete them in finally blocks. Dispose resets fish 1's catch rate,
 * which the catch test changes on the shared config.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using HowinGame;
using HowinInspector;
using UnityEngine;
using Xunit;

public class FishTests : GameTest
{
    // The river level, its run started and the boat out on the river.
    static void OnTheRiver()
    {
        // The grounds list is replaced with nine ids before the level builds; the wait then lasts
        // until the character rides the boat.
        EnemyTests.PlayLevel(6, level => level.grounds = new[] { 1, 8, 8, 8, 8, 8, 8, 8, 8 });
        EnemyTests.Until(() => PlayerControl.Instance.character.isRide);
    }

    static List<FishSplineControl> Fishes(FishCreatType type)
    {
        // Filters every live FishSplineControl by creatType, so road fish and bonus-round fish are
        // counted apart.
        return EnemyTests.Live<FishSplineControl>().FindAll(f => f.creatType == type);
    }

    public override void Dispose()
    {
        // The catch test sets this shared config's rate to 0 and then 1; putting 0.8 back keeps
        // that from carrying into later tests.
        FishManager.instance.getFishConfigByFishID(1).catchRate = 0.8f;
        base.Dispose();
    }

    [Fact]
    public void TheRoadsFishSwimTheirSplineAsThePlayerComes_FleeWhenItIsNear_AndGoBackToThePool()
    {
        EnemyTests.PlayLevel(6);
        // The river piece's fish group (its record from the piece's XML) set two fish going on each piece laid.
        List<FishSplineControl> fishes = Fishes(FishCreatType.道路);
        // Each FishLevelGroup set out two road fish: with three groups live, six fish are
        // expected.
        Assert.Equal(2 * EnemyTests.Live<FishLevelGroup>().Count, fishes.Count);
        // A fish beyond z 80 starts with its model hidden until the player comes within its run
        // distance.
        FishSplineControl far = fishes.Find(f => f.transform.position.z > 80);
        Assert.False(far.model.activeSelf);
        Assert.False(FishGameManager.instance.CheckFishEmpty());
        // The player within its run distance, it shows and swims its spline from where it was set: across the river and
        // a unit along it each second.
        EnemyTests.Until(() => far.model.activeSelf, 120);
        Engine.Frames(14);
        // Its place is the parent's position plus spline 0's point at half a second.
        Assert.Equal(far.transform.parent.position + FishSplineManager.instance.spline[0].logic.GetPos(0.5f), far.transform.position);
        // The player within its leave distance: it turns away, darts off and goes back to its pool.
        FishSplineControl near = fishes.Find(f => f.transform.parent.position == new Vector3(-2, 0, 45));
        EnemyTests.Until(() => Vector3.Distance(near.transform.position, PlayerControl.Instance.trans.position) <= near.leaveDistanc);
        EnemyTests.Until(() => !near.transform.parent.gameObject.activeSelf, 40);
        // The pool hands back the same parent object for SpawnType.Fish id 1, so the fled fish was
        // returned to it.
        Assert.Same(near.transform.parent.gameObject, SpawnManager.Instance.GetSpawnObject(SpawnType.Fish, 1));
    }

    [Fact]
    public void ATouchOrABulletCatchesAFishForItsCoinsAndTheLevel_AMissFlashesItsHurtMaterialForItsTime()
    {
        OnTheRiver();
        // A shown fish more than 10 units ahead of the player.
        FishSplineControl fish = Fishes(FishCreatType.道路).Find(f => f.model.activeSelf && f.transform.position.z > PlayerControl.Instance.trans.position.z + 10);
        Renderer body = fish.GetComponentInChildren<Renderer>();
        Assert.Equal("fish (Instance)", body.material.name);
        // With a catch rate of 0, every tap misses and only flashes the hurt material.
        FishManager.instance.getFishConfigByFishID(1).catchRate = 0;
        ShootingTests.Tap(fish.GetComponentInChildren<Collider>());
        Engine.Frames(2);
        Assert.Equal("fish_hurt (Instance)", body.material.name);
        Engine.Frames(6);
        // Two frames in, the hurt material is on; six frames later the normal one is back.
        Assert.Equal("fish (Instance)", body.material.name);

        // Bullets that miss flash it each time for its whole hurt time.
        FishTrigger trigger = fish.GetComponentInChildren<FishTrigger>();
        for (int i = 0; i < 2; i++)
        {
            trigger.Shot(new GameObject("Bullet").AddComponent<Bullet>());
            Engine.Frames(3);
            Assert.Equal("fish_hurt (Instance)", body.material.name);
            Engine.Frames(5);
        }
        // No catch yet, so no coins.
        Assert.Equal(0, EnemyTests.Coins());

        // A rate of 1 makes the next tap a catch.
        FishManager.instance.getFishConfigByFishID(1).catchRate = 1;
        ShootingTests.Tap(fish.GetComponentInChildren<Collider>());
        Engine.Frames(2);
        // Its coins go to the coin item that prices use.
        Assert.Equal(5, EnemyTests.Coins());
        // One caught fish brings targetProgress to 1.
        Assert.Equal(1f, LevelModelManager.Instance.targetProgress);
        Assert.False(fish.transform.parent.gameObject.activeSelf);
        Assert.Contains(GameRunUI.instance.m_fishUI.GetComponentsInChildren<GameRunEnemyText>(true), t => t.m_text.text == "+5");
        // A bullet shot across the river catches the next one it reaches.
        FishSplineControl next = Fishes(FishCreatType.道路).Find(f => f != fish);
        EnemyTests.Until(() => next.model.activeSelf);
        Bullet bullet = new GameObject("Bullet").AddComponent<Bullet>();
        // The bullet starts 5 units left of the next fish's collider centre and flies right at
        // speed 20; Logic is stepped until it returns true, within 5.
        bullet.transform.position = next.GetComponentInChildren<Collider>().bounds.center + Vector3.left * 5;
        bullet.SetForwardDirection(Vector3.right, 20);
        EnemyTests.Until(() => bullet.Logic(), 5);
        // The second catch adds another 5, for 10 in all.
        Assert.Equal(10, EnemyTests.Coins());
        Assert.False(next.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void AFishPropStartsABonusRoundOnTheRiverOnly_ItsLayoutsFishComeFromAroundTheBoatAndItEndsAfterItsTime()
    {
        EnemyTests.PlayLevel(6);
        Click("UI/GameRunUI/Prop/Fish3");
        // Off the boat the prop starts no round; once riding, the same button does.
        Assert.False(FishAwardLevelManager.instance.CheckAward());
        EnemyTests.Until(() => PlayerControl.Instance.character.isRide);
        Click("UI/GameRunUI/Prop/Fish3");
        Assert.True(FishAwardLevelManager.instance.CheckAward());
        // The river's fish ahead flee, the boat stops, and after a second the round goes.
        Assert.All(Fishes(FishCreatType.道路), f => Assert.True(f.transform.position.z > 140 || !f.model.activeSelf || f.transform.rotation != Quaternion.Euler(0, 180, 0)));
        float stoppedAt = DynamicData.RunDistance;
        EnemyTests.Until(() => FishAwardLevelManager.instance.isAward(), 40);
        Assert.True(GameRunUI.instance.m_fishUI.m_crazy.activeSelf);
        Assert.True(GameRunUI.instance.m_propUI.m_propTips.gameObject.activeSelf);
        // Each of its fish a second after the one before.
        Engine.Frames(30);
        Transform layout = FishAwardLevelManager.instance.transform;
        // The first layout fish is placed at the player's position plus (-3, 0, 15).
        Assert.Equal(PlayerControl.Instance.trans.position + new Vector3(-3, 0, 15), layout.GetChild(0).position);
        Assert.Single(Fishes(FishCreatType.奖励关));
        Engine.Frames(60);
        // Sixty more frames bring two more fish, three in all.
        Assert.Equal(3, layout.childCount);
        // The tip's countdown text reads 7 or 8 seconds left.
        Assert.InRange(int.Parse(GameRunUI.instance.m_propUI.m_propTips.m_textTime.text), 7, 8);

        EnemyTests.Until(() => !FishAwardLevelManager.instance.isAward(), 300);
        Assert.False(GameRunUI.instance.m_fishUI.m_crazy.activeSelf);
        // The run distance stays where the boat stopped for the whole round and grows again once
        // it ends.
        Assert.Equal(stoppedAt, DynamicData.RunDistance);
        EnemyTests.Until(() => !FishAwardLevelManager.instance.CheckAward(), 40);
        Engine.Frame();
        Assert.Equal(0, layout.childCount);
        Assert.True(DynamicData.RunDistance > stoppedAt);
    }

    [Fact]
    public void ALayoutWhoseFishHaveNoGapsShowsThemAllInAFrame_AndAFishOnASplineNotThereTakesTheFirst()
    {
        OnTheRiver();
        FishAwardLevelManager manager = FishAwardLevelManager.instance;
        // A GUID name keeps the copy from clashing with a real layout file.
        string folder = Path.Combine(Application.dataPath, "Resources", "fishAward"), name = "test_" + System.Guid.NewGuid().ToString("N");
        // The copy is award_1.xml with showGapTime changed from 1 to 0.
        File.WriteAllText(Path.Combine(folder, name + ".xml"), File.ReadAllText(Path.Combine(folder, "award_1.xml")).Replace("<showGapTime>1<", "<showGapTime>0<"));
        try
        {
            // Both lists' first entries name the copy, so whichever list the prop draws from, the
            // round loads it.
            manager.probList[0].mapName = manager.prob2List[0].mapName = name;
            Click("UI/GameRunUI/Prop/Fish3");
            EnemyTests.Until(() => manager.transform.childCount > 0, 60);
            // With no gap, both layout fish are present as soon as any is.
            Assert.Equal(2, manager.transform.childCount);
        }
        finally
        {
            // Deleting in finally removes the copy even when an assertion fails.
            File.Delete(Path.Combine(folder, name + ".xml"));
        }
        // Spline 99 does not exist, so GetSpline returns spline 0.
        Assert.Same(FishSplineManager.instance.GetSpline(0), FishSplineManager.instance.GetSpline(99));
    }

    [Fact]
    public void TheSharkChaseAsksToContinueWhenTheSharkCatchesTheBoat_ContinuingWindsItBack_GivingUpEndsIt()
    {
        OnTheRiver();
        List<GameEvent> answers = new List<GameEvent>();
        GameEventDispatcher.addListener(GameContinueFish.Name, (sender, evt) => answers.Add(evt));
        Click("UI/GameRunUI/Prop/Fish4");
        EnemyTests.Until(() => FishAwardLevelManager.instance.IsRewardShark(), 40);
        FishSplineControl shark = Assert.Single(Fishes(FishCreatType.奖励关));
        // The shark is fish 2, and its tap gives 20 coins while it stays active.
        Assert.Equal(2, shark.fishId);
        // Touched, the shark gives its coins and swims on.
        Engine.Frames(2);
        ShootingTests.Tap(shark.GetComponentInChildren<Collider>());
        Engine.Frames(2);
        Assert.Equal(20, EnemyTests.Coins());
        Assert.True(shark.gameObject.activeInHierarchy);

        // After its catch time, the shark at the stopped boat, the prompt asks, and taps wait for the answer.
        GameObject prompt = null;
        EnemyTests.Until(() => (prompt = GameObject.Find("UI/GameFishContinueUI")) != null, 200);
        // The prompt comes up with the shark within 0.01 of the boat.
        Near(PlayerControl.Instance.trans.position, shark.transform.position, 0.01f);
        Assert.True(ShotManager.instance.isWaitPay);
        // A resurrection item lets Continue go through without payment; its count falls back to 0.
        ItemManager.instance.AddItem(ItemIDCustom.Resurrect, 1);
        Click("UI/GameFishContinueUI/Continue");
        Assert.True(((GameContinueFish)Assert.Single(answers)).isContinue);
        Assert.False(prompt.activeSelf);
        Assert.False(ShotManager.instance.isWaitPay);
        Assert.Equal(0, ItemManager.instance.GetItem(ItemIDCustom.Resurrect).Count);
        // Wound back to 2 s of its 6: it asks again 4 s on.
        Engine.Frames(110);
        Assert.False(prompt.activeSelf);
        EnemyTests.Until(() => prompt.activeSelf, 20);
        // Without a resurrection, continuing asks to pay, unpaid here, and the prompt stays.
        Click("UI/GameFishContinueUI/Continue");
        // With no resurrection left, Continue asks for payment, nothing is paid, and the prompt
        // stays up.
        Assert.True(prompt.activeSelf);
        Click("UI/GameFishContinueUI/Close");
        Assert.False(((GameContinueFish)answers[1]).isContinue);
        EnemyTests.Until(() => !FishAwardLevelManager.instance.CheckAward(), 60);
        Assert.Empty(Fishes(FishCreatType.奖励关));
    }

    [Fact]
    public void TheLayoutEditorsButtonsAddFishSaveTheLayoutAndLoadItBack_AndWorkOutEachLayoutsShare()
    {
        FishAwardLevelManager editor = new GameObject("Editor").AddComponent<FishAwardLevelManager>();
        Dictionary<string, MethodInfo> buttons = new Dictionary<string, MethodInfo>();
        // Each public field's HowinInspectorButtonAttribute maps its label to the instance method,
        // public or not, named by methodName.
        foreach (FieldInfo field in typeof(FishAwardLevelManager).GetFields())
            foreach (HowinInspectorButtonAttribute button in field.GetCustomAttributes<HowinInspectorButtonAttribute>())
                buttons[button.label] = typeof(FishAwardLevelManager).GetMethod(button.methodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        // Every label must resolve to a method, or Invoke below would fail on null.
        Assert.All(buttons.Values, Assert.NotNull);

        buttons["添加鱼"].Invoke(editor, null);
        buttons["添加鱼"].Invoke(editor, null);
        // The second fish added gets a position, gap time and fish data that the save and load
        // must keep.
        FishAwardSingle second = editor.transform.GetChild(1).GetComponent<FishAwardSingle>();
        second.transform.position = new Vector3(2, 0, 10);
        second.showGapTime = 1.5f;
        second.fishData = new[] { new FishSpeciesData { fishId = 2, leaveMin = new Vector3(1, 2, 3) } };
        editor.mapName = "test_" + System.Guid.NewGuid().ToString("N");
        string file = Path.Combine(Application.dataPath, "Resources", "fishAward", editor.mapName + ".xml");
        try
        {
            buttons["保存地图"].Invoke(editor, null);
            // Saving writes the file and clears the editor's children; loading builds the two fish
            // again from it.
            Assert.Equal(0, editor.transform.childCount);
            Assert.True(File.Exists(file));
            buttons["打开地图"].Invoke(editor, null);
            Assert.Equal(2, editor.transform.childCount);
            FishAwardSingle loaded = editor.transform.GetChild(1).GetComponent<FishAwardSingle>();
            Assert.Equal(new Vector3(2, 0, 10), loaded.transform.position);
            Assert.Equal(1.5f, loaded.showGapTime);
            Assert.Equal(new Vector3(1, 2, 3), Assert.Single(loaded.fishData).leaveMin);
            buttons["清除地图"].Invoke(editor, null);
            Assert.Equal(0, editor.transform.childCount);
        }
        finally
        {
            File.Delete(file);
        }

        editor.probList = new[] { new FishAwardProbVO { weight = 1 }, new FishAwardProbVO { weight = 3 } };
        editor.prob2List = new[] { new FishAwardProbVO { weight = 2 } };
        buttons["计算"].Invoke(editor, null);
        // Each list's shares are weight over that list's total times 100: 1/(1+3) gives 25 and 3/4
        // gives 75.
        Assert.Equal(new[] { 25f, 75f }, System.Array.ConvertAll(editor.probList, p => p.prob));
        // A list with one entry gives it all 100.
        Assert.Equal(100f, editor.prob2List[0].prob);
    }

    [Fact]
    public void ASplinePassesEachPointAtItsTime_BentByItsControlPoints_ClosedBackToItsStartAndLoopingAfterItsDuration()
    {
        HowinSplineLogic logic = new HowinSplineLogic();
        HowinSplinePointVO[] points =
        {
            new HowinSplinePointVO { pos = Vector3.zero, time = 0 },
            new HowinSplinePointVO { pos = new Vector3(0, 0, 10), time = 2 },
            new HowinSplinePointVO { pos = new Vector3(10, 0, 10), isControl = true },
            new HowinSplinePointVO { pos = new Vector3(10, 0, 0), time = 4 },
        };
        // Both flags off and a duration of 4: the curve neither closes nor loops.
        logic.Init(false, false, 4, HowinSplineTimeType.curDot, points);
        Assert.Equal(new Vector3(0, 0, 10), logic.GetPos(2));
        // Halfway between (0,0,10) and (10,0,0) with control (10,0,10): 0.25·10 + 0.5·10 + 0.25·0
        // = 7.5 for z, and likewise 7.5 for x.
        Assert.Equal(new Vector3(7.5f, 0, 7.5f), logic.GetPos(3));
        // At 9, past its duration of 4, the curve stays on its last point.
        Assert.Equal(new Vector3(10, 0, 0), logic.GetPos(9));
        // Without control points the way is smooth through the points, bending towards the one after.
        Assert.Equal(-0.625f, logic.GetPos(1).x, 3);
        Assert.Equal(5.625f, logic.GetPos(1).z, 3);

        // Both flags on with a duration of 6: the last point runs back to the start by 6, and time
        // wraps after it.
        logic.Init(true, true, 6, HowinSplineTimeType.curDot, points);
        Assert.Equal(5.625f, logic.GetPos(5).x, 3);
        Assert.Equal(-1.25f, logic.GetPos(5).z, 3);
        // With a 6-second period, time 9 falls where time 3 does.
        Assert.Equal(logic.GetPos(3), logic.GetPos(9));
    }
}
