using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    // A level of the level table played from the start, its cut-scene skipped: the run has just started.
    internal static void PlayLevel(int levelId, Action<LevelConfig> change = null)
    {
        new GameObject("GameControl").AddComponent<GameControl>();
        if (change != null)
            change(LevelModelManager.Instance.levels.Find(l => l.levelID == levelId));
        LevelModelManager.Instance.SetLevel(levelId);
        GameControl.instance.PlayLevel();
        Engine.Frame();
        Engine.Key(KeyCode.E);
        Engine.Frame();
    }

    // Runs frames until done holds, at most max of them.
    internal static void Until(Func<bool> done, int max = 600)
    {
        for (int i = 0; i < max && !done(); i++)
            Engine.Frame();
        Assert.True(done());
    }

    internal static List<T> Live<T>() where T : UnityEngine.Object
    {
        return new List<T>(UnityEngine.Object.FindObjectsOfType<T>());
    }

    // Nothing can hit the player (it runs on whatever comes at it), or again.
    internal static void OutOfReach(bool outOfReach = true)
    {
        PlayerControl.Instance.GetComponent<BoxCollider>().enabled = !outOfReach;
    }

    static Vector3 Player { get { return PlayerControl.Instance.trans.position; } }

    static float Ahead(Component c)
    {
        return c.transform.position.z - Player.z;
    }

    [Fact]
    public void TheEnemyPieceSpawnsMinionsThatComeInAndRunAtThePlayer_OneReachesItAndLosesTheLevelAndTheRestEscape()
    {
        PlayLevel(3);
        Assert.Equal(GameState.Running, Master.GameState);
        // The piece's plan is made from its records: a container and five spawn points.
        Ground piece = GroundManager.instance.curGround.nextGround;
        Assert.Equal("Road_5(Clone)", piece.name);
        EnemyControl[] points = piece.GetComponentsInChildren<EnemyControl>();
        Assert.Equal(5, points.Length);
        Assert.Equal(new Vector3(0, 0, 50), points[0].transform.position);
        Assert.Equal(EnemyControl.EnemyDirType.与主角反向, points[0].dirType);

        // The container sets them all going once the player is within its distance: at 15 before it.
        Until(() => Live<EnemyBase>().Count > 0);
        Assert.Equal(40f - 25f, Player.z, 0);
        List<Enemy> minions = Live<Enemy>();
        Assert.Equal(4, minions.Count);
        Assert.Single(Live<TresureBoxEnemy>());
        Enemy effectIn = minions.Find(e => e.transform.position.x == 0);
        Enemy flyIn = minions.Find(e => e.umbrellaAni.gameObject.activeSelf);
        Enemy fallIn = minions.Find(e => e.transform.position == new Vector3(-5, 6, 45));
        // One comes in after its spawn effect (hidden and not yet a target), one flies in under its umbrella.
        Assert.False(effectIn.enemyAni.gameObject.activeSelf);
        Assert.True(effectIn.effectObj.activeSelf);
        Assert.DoesNotContain(effectIn.gameObject, BulletManager.instance.enemyList);
        Assert.Contains("Fly", flyIn.enemyAni.played);
        Assert.Equal(3, BulletManager.instance.enemyList.Count);

        // In its lane one runs at the player, facing it; one falls in, then turns into the player's lane.
        Until(() => effectIn.enemyAni.IsPlaying("Run"));
        Engine.Frames(2);
        Assert.Contains(effectIn.gameObject, BulletManager.instance.enemyList);
        Assert.Equal(0f, effectIn.transform.position.y, 3);
        Assert.True(Vector3.Angle(Vector3.back, effectIn.transform.forward) < 1f);
        float before = Ahead(effectIn);
        Engine.Frame();
        Assert.Equal(before - 30f / 30, Ahead(effectIn), 2);
        Until(() => Mathf.Abs(fallIn.transform.position.x) < 1e-3f);
        Assert.Equal(0f, fallIn.transform.position.y, 3);
        Until(() => flyIn.enemyAni.played.Contains("Fall"));
        Assert.False(flyIn.umbrellaAni.gameObject.activeSelf);

        // It reaches the player and stops the run, and goes back to its pool; the others run off sideways, even in the air.
        Until(() => !fallIn.gameObject.activeSelf);
        float stoppedAt = DynamicData.RunDistance;
        Engine.Frames(5);
        Assert.Equal(stoppedAt, DynamicData.RunDistance);
        Assert.DoesNotContain(fallIn.gameObject, BulletManager.instance.enemyList);
        Assert.Same(fallIn.gameObject, SpawnManager.Instance.GetSpawnObject(SpawnType.小怪, 3));
        Assert.True(flyIn.transform.position.y > 0);
        foreach (EnemyBase e in Live<EnemyBase>())
            Assert.True(Mathf.Abs(e.transform.forward.x) > 0.99f, e.name + " faces " + e.transform.forward);
        // The level is lost: its result shows, then the game goes back to the map.
        Assert.Equal("关卡失败", Text("UI/GameRunUI/Finish"));
        Until(() => Shown("UI/UIMap"), 60);
        Assert.Equal(GameState.None, Master.GameState);
    }

    internal static int Coins()
    {
        return ItemManager.instance.GetItem(ItemIDCustom.CoinID).Count;
    }

    [Fact]
    public void AMinionHitByABulletIsHurtThenDiesDroppingCoinsThatFlyToThePlayerCountsForTheLevelAndGoesBackToItsPool()
    {
        PlayLevel(3);
        OutOfReach();
        PlayerControl.Instance.equipProperty.attack = 1;
        PlayerControl.Instance.equipProperty.critAdd = 0;
        Until(() => Live<Enemy>().Count > 0);
        Enemy minion = Live<Enemy>().Find(e => e.transform.position == new Vector3(-5, 6, 45));
        int coins = Coins();

        // A bullet shot at it flies to it and hurts it.
        Bullet bullet = new GameObject("Bullet").AddComponent<Bullet>();
        bullet.transform.position = Player + Vector3.up;
        bullet.SetForwardTarget(minion.GetComponent<Collider>());
        Until(() => bullet.Logic(), 20);
        Assert.True(bullet.isEffectHit);
        Assert.Contains("GroundHurt", minion.enemyAni.played);
        Assert.Equal(0.5f, minion.blood.bar.localScale.x);
        Assert.Equal("-1", Live<GameRunEnemyText>()[0].m_text.text);
        Assert.Equal(0f, LevelModelManager.Instance.targetProgress);

        minion.OnHurt();
        Assert.True(minion.CheckDead());
        Assert.False(minion.CanShoot());
        Assert.Contains("Dead", minion.enemyAni.played);
        Assert.False(minion.blood.gameObject.activeSelf);
        Assert.Equal(1f, LevelModelManager.Instance.targetProgress);
        // 1 or 2 coins for a level 1 minion, flying from it to the player.
        List<PickupSpawn> drops = Live<PickupSpawn>();
        Assert.InRange(drops.Count, 1, 2);
        Assert.True(drops[0].coinFlyEffect.effect.activeSelf);
        Vector3 from = minion.transform.position;
        Engine.Frame();
        Assert.True(minion.transform.position.z > from.z && minion.transform.position.y > from.y);
        Until(() => Live<PickupSpawn>().Count == 0);
        Assert.Equal(coins + drops.Count, Coins());

        // Once its death clip is over it goes back to its pool, no longer a target.
        Until(() => !minion.gameObject.activeSelf, 40);
        Assert.DoesNotContain(minion.gameObject, BulletManager.instance.enemyList);
    }

    [Fact]
    public void TheEnemyTutorialStopsThePlayerAtAFullSetAndLetsOnlyThePointedEnemyBeHurtUntilAllAreShot()
    {
        PlayLevel(3, level => level.enemyTutorial = true);
        Assert.True(LevelModelManager.Instance.isEnemyTutorial);
        Until(() => Live<Enemy>().Count > 0);
        List<Enemy> tutorial = EnemyManager.instance.enemyTutorialList;
        Assert.Equal(4, tutorial.Count);
        float stoppedAt = DynamicData.RunDistance;

        // They come in and stand; the player waits. Only the first can be hurt.
        Until(() => tutorial.TrueForAll(e => e.enemyAni.IsPlaying("Run")));
        Vector3 standing = tutorial[1].transform.position;
        Engine.Frames(10);
        Assert.Equal(standing, tutorial[1].transform.position);
        Assert.Equal(stoppedAt, DynamicData.RunDistance);
        Enemy second = tutorial[1];
        second.OnHurt();
        Assert.Equal(1f, second.blood.bar.localScale.x);
        Assert.True(tutorial[0].canUseTutorial);
        tutorial[0].OnHurt();
        Assert.Same(second, tutorial[0]);
        Assert.True(second.canUseTutorial);
        Assert.Equal(3, tutorial.Count);
        Assert.Equal(stoppedAt, DynamicData.RunDistance);

        // The last one shot ends the tutorial and the player runs on.
        while (tutorial.Count > 0)
            tutorial[0].OnHurt();
        Assert.False(LevelModelManager.Instance.isEnemyTutorial);
        Assert.False(TutorialManager.instance.IsEnemyTutorial);
        Engine.Frame();
        Assert.True(DynamicData.RunDistance > stoppedAt);
    }

    [Fact]
    public void Level2BringsInTheTutorialEnemiesOnItsMapAndIsWonWhenFiveAreShot()
    {
        PlayLevel(2);
        OutOfReach();
        List<Enemy> tutorial = EnemyManager.instance.enemyTutorialList;
        Until(() => tutorial.Count > 0 && tutorial.TrueForAll(e => e.enemyAni.IsPlaying("Run")));
        for (int i = 0; i < 4; i++)
            tutorial[0].OnHurt();
        Assert.Empty(tutorial);
        Assert.Equal(4f, LevelModelManager.Instance.targetProgress);
        // The next enemy piece brings the fifth.
        Until(() =>
        {
            Enemy next = Live<Enemy>().Find(e => BulletManager.instance.enemyList.Contains(e.gameObject) && e.CanShoot());
            if (next != null)
                next.OnHurt();
            return LevelModelManager.Instance.targetProgress >= 5;
        });
        Until(() => LevelModelManager.Instance.isComplete);
        Assert.True(LevelModelManager.Instance.IsLevelComplete());
    }

    [Fact]
    public void ATreasureBoxDropsACoinEveryHitAndFliesOffWhenKilled()
    {
        PlayLevel(3);
        OutOfReach();
        Until(() => Live<TresureBoxEnemy>().Count > 0);
        TresureBoxEnemy box = Live<TresureBoxEnemy>()[0];
        Assert.Contains(box.gameObject, BulletManager.instance.enemyList);
        // It falls into lane 1 and runs at the player.
        Until(() => box.transform.position.y < 1e-3f);
        Engine.Frames(2);
        Assert.Equal(5f, box.transform.position.x, 3);
        float ahead = Ahead(box);
        Engine.Frame();
        Assert.Equal(ahead - 28f / 30, Ahead(box), 2);

        int coins = Coins();
        box.OnHurt();
        box.OnHurt();
        Assert.False(box.CheckDead());
        Assert.Equal(2, Live<PickupSpawn>().Count);
        box.OnHurt();
        Assert.True(box.CheckDead());
        Assert.Equal(3, Live<PickupSpawn>().Count);
        Assert.True(box.boxFly.activeSelf);
        Assert.False(box.boxRun.activeSelf);
        Assert.Contains("BoxFly", box.boxFly.GetComponent<Animation>().played);
        Until(() => !box.gameObject.activeSelf, 40);
        Assert.DoesNotContain(box.gameObject, BulletManager.instance.enemyList);
        Until(() => Live<PickupSpawn>().Count == 0);
        Assert.Equal(coins + 3, Coins());

        // Taken again, it is a new target for the skills too.
        box.isSkillShoot = true;
        Assert.Same(box.gameObject, SpawnManager.Instance.GetSpawnObject(SpawnType.小怪, 4));
        box.gameObject.SetActive(true);
        box.Init(null, 0, 8, 1, EnemyControl.EnemyDirType.与主角反向, 0, 0, 0, 0, 0, 1, 3, true);
        Assert.False(box.isSkillShoot);

        // A level with no lost-coin entry drops none.
        box.Init(null, 0, 8, 1, EnemyControl.EnemyDirType.与主角反向, 0, 0, 0, 0, 0, 2, 3, true);
        box.OnHurt();
        Assert.Empty(Live<PickupSpawn>());
    }

    // The errors and exceptions logged from now on.
    internal static List<string> Errors()
    {
        List<string> errors = new List<string>();
        Application.logMessageReceived += (message, stack, type) => { if (type != UnityEngine.LogType.Log) errors.Add(message); };
        return errors;
    }

    [Fact]
    public void TheCarrotBossThrowsAndCallsMinionsIsHurtOnlyResting_GetsAngry_AndDiesUnderItsCameraLeavingAChest()
    {
        // A road that does not end.
        PlayLevel(4, level => level.grounds = new[] { 1, 6, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3 });
        OutOfReach();
        PlayerControl.Instance.equipProperty.critAdd = 0;
        List<string> errors = Errors();
        GameRunBossUI bossUI = GameRunUI.instance.m_bossUI;
        Until(() => Live<CarrotBoss>().Count > 0);
        CarrotBoss boss = Live<CarrotBoss>()[0];
        Assert.True(BossDataManager.Instance.IsBossAppear);
        Assert.Equal(GroundType.Boss, GroundManager.instance.groundType);
        Assert.Equal("30/30", bossUI.m_textBlood.text);
        Assert.Contains(boss.gameObject, BulletManager.instance.enemyList);

        // It comes down to 3 above the road and keeps 30 ahead of the player; its shield comes up with its angry clip.
        Until(() => boss.bossAni.IsPlaying("Angry"));
        Assert.Equal(3f, boss.transform.position.y, 3);
        Assert.Equal(30f, Ahead(boss), 1);
        Until(() => boss.invincibleEffect.activeSelf, 30);
        // Not resting, it takes no damage.
        boss.OnHurt();
        Assert.Equal("30/30", bossUI.m_textBlood.text);
        Assert.True(GameRunUI.instance.m_tipsUI.m_bossNotDamage.transform.parent.childCount > 4);

        // It throws two minions into the side lanes, calls one in on its curve, then rests.
        Until(() => Live<Enemy>().Count == 2);
        Assert.True(boss.bossAni.played.Exists(c => c.StartsWith("Throw_")));
        Until(() => Live<Enemy>().Exists(e => e.enemyAni.played.Contains("Run")));
        Assert.Equal(new[] { -5f, 5f }, Live<Enemy>().ConvertAll(e => Mathf.Round(e.transform.position.x)).ToArray());
        Until(() => boss.CheckRest());
        Engine.Frame();
        Assert.Contains("Call", boss.bossAni.played);
        Assert.True(boss.sightEffect.activeSelf);
        Assert.False(boss.invincibleEffect.activeSelf);
        Assert.True(bossUI.m_finger.activeSelf);

        boss.OnHurt();
        Assert.Equal("20/30", bossUI.m_textBlood.text);
        Assert.True(boss.bossAni.IsPlaying("Hurt1") || boss.bossAni.IsPlaying("Hurt2"));
        // Below half its blood it turns to its angry list (here without its optional shield).
        boss.invincibleEffect.SetActive(false);
        boss.invincibleEffect = null;
        boss.OnHurt();
        Assert.Equal("10/30", bossUI.m_textBlood.text);
        Assert.True(boss.bossAni.IsPlaying("Angry"));
        Assert.False(boss.sightEffect.activeSelf);
        Until(() => boss.CheckRest());
        Assert.Empty(errors);

        // Dead: the player stops, its death camera takes over and plays its clip's events.
        float stoppedAt = DynamicData.RunDistance;
        boss.OnHurt();
        Assert.True(boss.CheckDead());
        Assert.Contains("Dead", boss.bossAni.played);
        Assert.True(boss.camera.activeSelf);
        Assert.False(CameraFollow.Instance.cam.gameObject.activeSelf);
        Assert.Equal(GroundType.Normal, GroundManager.instance.groundType);
        Assert.Equal(1f, LevelModelManager.Instance.targetProgress);
        Assert.False(bossUI.gameObject.activeSelf);
        Until(() => boss.deadEffect.activeSelf, 20);
        Until(() => !boss.bossAni.gameObject.activeSelf && !boss.umbrellaAni.gameObject.activeSelf, 20);
        Until(() => boss.recycleEffect.activeSelf, 20);
        Assert.Equal(stoppedAt, DynamicData.RunDistance);

        // Both clips over: the player runs on past the boss's chest on the road, which gives the boss's reward.
        int coins = Coins();
        OutOfReach(false);
        Until(() => !boss.gameObject.activeSelf, 30);
        Assert.False(BossDataManager.Instance.IsBossAppear);
        Assert.True(CameraFollow.Instance.cam.gameObject.activeSelf);
        Assert.DoesNotContain(boss.gameObject, BulletManager.instance.enemyList);
        BossTreasure chest = Live<BossTreasure>()[0];
        Assert.Equal(0f, chest.transform.position.x, 3);
        Assert.Equal(0f, chest.transform.position.y, 3);
        Until(() => Coins() == coins + 50);
        Assert.Contains("Open", chest.openAni.played);
        Assert.Empty(errors);
    }

    [Fact]
    public void TheCatBossThrowsTorpedoesThatHitThePlayerAndWaterweedThatFliesBackToHurtItTillItDiesLeavingAChest()
    {
        PlayLevel(5, level => level.grounds = new[] { 1, 7, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3 });
        Until(() => Live<CatBoss>().Count > 0);
        CatBoss boss = Live<CatBoss>()[0];
        Assert.True(BossDataManager.Instance.IsBossAppear);
        Assert.Equal(GroundType.Boss, GroundManager.instance.groundType);

        // It comes down to 2 above the road and throws a torpedo into another lane than the player's and waterweed
        // into the player's.
        Until(() => Live<EnemyAttackBoss>().Count == 2);
        Assert.Equal(2f, boss.transform.position.y, 3);
        Assert.Contains("Throw", boss.bossAni.played);
        EnemyAttackBoss torpedo = Live<EnemyAttackBoss>().Find(e => !e.attackBoss);
        EnemyAttackBoss weed = Live<EnemyAttackBoss>().Find(e => e.attackBoss);
        Until(() => torpedo.transform.position.y < 1e-3f);
        int lane = Mathf.RoundToInt(torpedo.transform.position.x / Ground.RoadWidth);
        Assert.NotEqual(0, lane);
        Assert.Equal(0f, weed.transform.position.x, 3);

        // The player moves into the torpedo's lane: it runs back into the player and stops the run, and is put away; the
        // waterweed passes by. The hit loses the level: back on the map, it is played again.
        PlayerControl.Instance.character.trackId = lane;
        Until(() => !torpedo.gameObject.activeSelf);
        float stoppedAt = DynamicData.RunDistance;
        Engine.Frame();
        Assert.Equal(stoppedAt, DynamicData.RunDistance);
        Until(() => weed.transform.position.z < Player.z);
        Assert.Equal(3, BossHP(boss));
        Until(() => Shown("UI/UIMap"), 60);
        Click("UI/UIMap/Level5");
        Engine.Key(KeyCode.E);
        Until(() => Live<CatBoss>().Count > 0);
        boss = Live<CatBoss>()[0];

        // A waterweed comes down the player's lane, touches the player and flies back into the boss: a hit that shows
        // its effect for a while.
        Until(() => BossHP(boss) == 2);
        Assert.Contains("Hurt", boss.bossAni.played);
        Assert.True(boss.hitEffect.activeSelf);
        Until(() => !boss.hitEffect.activeSelf, 20);

        Until(() => boss.CheckDead());
        Assert.False(boss.model.activeSelf);
        Assert.True(boss.deadEffect.activeSelf);
        Assert.Equal(1f, LevelModelManager.Instance.targetProgress);
        Until(() => !boss.gameObject.activeSelf, 40);
        Assert.Equal(GroundType.Normal, GroundManager.instance.groundType);
        Assert.Single(Live<BossTreasure>());
    }

    [Fact]
    public void Level4IsWonByTapsOnTheRestingCarrotBossWhoseThrowsLandOnLaidRoad_ItsChestOpensBeforeTheEnd()
    {
        PlayLevel(4);
        OutOfReach();
        List<string> errors = Errors();
        Until(() => Live<CarrotBoss>().Count > 0);
        CarrotBoss boss = Live<CarrotBoss>()[0];
        Until(() =>
        {
            if (boss.CheckRest())
                ShootingTests.Tap(boss.GetComponentInChildren<Collider>());
            return boss.CheckDead();
        }, 900);
        OutOfReach(false);
        int coins = Coins();
        Until(() => Coins() == coins + 50 || LevelModelManager.Instance.isComplete);
        Assert.Equal(coins + 50, Coins());
        Until(() => LevelModelManager.Instance.isComplete);
        Assert.True(LevelModelManager.Instance.IsLevelComplete());
        Assert.Empty(errors);
    }

    [Fact]
    public void Level5sCatBossChestIsReachedBeforeTheEnd()
    {
        PlayLevel(5);
        Until(() => Live<BossTreasure>().Count > 0, 900);
        int coins = Coins();
        Until(() => Coins() == coins + 50 || LevelModelManager.Instance.isComplete);
        Assert.Equal(coins + 50, Coins());
        Until(() => LevelModelManager.Instance.isComplete);
        Assert.True(LevelModelManager.Instance.IsLevelComplete());
    }

    static int BossHP(CatBoss boss)
    {
        return (int)typeof(CatBoss).GetField("HP", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(boss);
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }

    [Fact]
    public void AFlyingEnemyDropsInFliesOnAsATargetAndWhenItsBloodIsGoneDiesTwiceOverAndGoesBackToItsPool()
    {
        StartRunning();
        GameObject prefab = new GameObject("FlyEnemy");
        prefab.SetActive(false);
        prefab.AddComponent<BoxCollider>();
        FlyEnemy fly = prefab.AddComponent<FlyEnemy>();
        fly.animation = Child<Animation>(prefab, "Model");
        fly.deadAnimation = Child<Animation>(prefab, "Dead");
        fly.deadAnimation.clip = new AnimationClip { name = "Boom" };
        fly.actionName = "Drop";
        fly.flyName = "Fly";
        fly.deadName = "Die";
        fly.maxHeight = 10;
        fly.fallHeight = 2;
        EnemyBlood blood = prefab.AddComponent<EnemyBlood>();
        blood.blood = new GameObject("Bar");
        blood.MaxValue = 2;
        GameObject go = SpawnManager.Instance.GetSpawnObjectByPrefab(prefab, false);
        go.transform.position = new Vector3(0, 0, 40);
        go.SetActive(true);
        fly = go.GetComponent<FlyEnemy>();
        blood = go.GetComponent<EnemyBlood>();

        // Raised by its height, it drops over its drop clip to its fall height, then flies on at the player's speed.
        Assert.Equal(10f, go.transform.position.y);
        Engine.Frames(30);
        Assert.Equal(2f, go.transform.position.y, 3);
        Assert.True(fly.CanShoot());
        Assert.Contains(go, BulletManager.instance.enemyList);
        float z = go.transform.position.z;
        Engine.Frame();
        Assert.Equal(z + 20f / 30, go.transform.position.z, 3);

        // Each hit takes a blood off its bar; the last one kills it: its dying clip, then its death animation.
        fly.OnColliderResult();
        Engine.Frame();
        Assert.Equal(0.5f, blood.blood.transform.localScale.x);
        fly.OnColliderResult();
        Assert.False(fly.CanShoot());
        Assert.False(go.GetComponent<Collider>().enabled);
        Assert.DoesNotContain(go, BulletManager.instance.enemyList);
        Assert.Contains("Die", fly.animation.played);
        Until(() => fly.deadAnimation.gameObject.activeSelf, 40);
        Assert.False(fly.animation.gameObject.activeSelf);
        Assert.Contains("Boom", fly.deadAnimation.played);
        Until(() => !go.activeSelf, 40);
        Assert.Same(go, SpawnManager.Instance.GetSpawnObjectByPrefab(prefab, false));
    }

    [Fact]
    public void Level7sShootingStretchBringsTheCompanionCatsInBesideThePlayerTillTheStreetComesBack()
    {
        GameObject cat1 = null;
        RunnerTests.Level7(() => (cat1 = CatFollowManager.instance.cat1).activeSelf);
        GameObject cat2 = CatFollowManager.instance.cat2;
        Assert.True(cat2.activeSelf);
        Assert.Equal("Road_13(Clone)", GroundManager.instance.curGround.name);
        Assert.Equal(LevelType.Enemy, LevelModelManager.Instance.type);
        // Shooting keeps the middle lane: no swipes.
        Assert.False(PlayerControl.Instance.isDirKey);
        Assert.Equal(0, PlayerControl.Instance.character.trackId);
        // They come in from behind on their curves, then keep a lane either side of the point 3 ahead of the player.
        Engine.Frame();
        Assert.True(cat1.transform.position.z < Player.z);
        Engine.Frames(30);
        Near(Player + new Vector3(-5, 0, 3), cat1.transform.position);
        Near(Player + new Vector3(5, 0, 3), cat2.transform.position);

        Until(() => !cat1.activeSelf && !cat2.activeSelf);
        Assert.Equal(LevelType.GetObstacle, LevelModelManager.Instance.type);
        Assert.True(PlayerControl.Instance.isDirKey);
    }

    [Fact]
    public void AFaceBlinksWhileItsAnimationPlaysFlipsItsEyesAndTakesItsMouthFromTheAnimationState()
    {
        GameObject head = new GameObject("Head");
        HumanFaceAnim faceAnim = head.AddComponent<HumanFaceAnim>();
        HumanFace face = head.AddComponent<HumanFace>();
        Texture2D open1 = new Texture2D(1, 1), open2 = new Texture2D(1, 1), mouth0 = new Texture2D(1, 1), mouth1 = new Texture2D(1, 1);
        face.Mat = new Material((Shader)null);
        face.Eye = new[] { new HumanFace.faceTex { texs2D = new[] { open1, open2 } } };
        face.Eye_Close = new Texture2D(1, 1);
        face.Mouth = new[] { new HumanFace.faceTex { texs2D = new[] { mouth0 } }, new HumanFace.faceTex { texs2D = new[] { mouth1 } } };
        face.Anim = head.AddComponent<Animations>();
        face.Anim.AnimID = 1;

        // Shut for the first 0.15 s of every 3, then open, the eye's frames flipping every 0.5 s.
        Engine.Frame();
        Assert.Same(face.Eye_Close, face.Mat.GetTexture("_DecalTex1"));
        Engine.Frames(9);
        Assert.Same(open1, face.Mat.GetTexture("_DecalTex1"));
        Assert.Same(mouth1, face.Mat.GetTexture("_DecalTex2"));
        Engine.Frames(10);
        Assert.Same(open2, face.Mat.GetTexture("_DecalTex1"));
        face.Anim.AnimID = 2;
        Engine.Frames(2);
        Assert.Same(mouth0, face.Mat.GetTexture("_DecalTex2"));
        // Its animation stopped, it no longer blinks.
        faceAnim.PlayID = 0;
        Engine.Frames(70);
        Assert.NotSame(face.Eye_Close, face.Mat.GetTexture("_DecalTex1"));
    }

    [Fact]
    public void ACutSceneEnemyPlaysTheClipOfItsStateEachFrame()
    {
        GameObject shark = new GameObject("Shark");
        EnemyFollow follow = shark.AddComponent<EnemyFollow>();
        follow.enemyAnim = shark.AddComponent<EnemyAnimSc>();
        follow.enemyAnim.follow = follow;
        follow.enemyAnim.anim = shark.AddComponent<Animation>();
        Engine.Frame();
        Assert.True(follow.enemyAnim.anim.IsPlaying("Start"));
        follow.EnemyState = humansState.Game;
        Engine.Frame();
        Assert.True(follow.enemyAnim.anim.IsPlaying("Swim"));
    }

    // A piece whose lane path runs through the points.
    static Ground Bend(string name, params Vector3[] points)
    {
        Ground ground = new GameObject(name).AddComponent<Ground>();
        ground.roadWidth = Ground.RoadWidth;
        Transform[] nodes = new Transform[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            nodes[i] = new GameObject("point_" + i).transform;
            nodes[i].position = points[i];
        }
        ground.trackNodes = new[] { new GroundTrackNode { nodes = nodes } };
        return ground;
    }

    static EnemyTrackInfo At(Ground ground, int index, float delta)
    {
        EnemyTrackInfo track = new EnemyTrackInfo { curGround = ground, curGroundNodes = ground.trackNodes[0].nodes };
        track.trackPoint.curIndex = index;
        track.trackPoint.deltaDistance = delta;
        track.start = track.curGroundNodes[index].position;
        track.moveDir = (track.curGroundNodes[index + 1].position - track.start).normalized;
        track.wayPointDis = (track.curGroundNodes[index + 1].position - track.start).magnitude;
        return track;
    }

    static TrackIndexAndOffset Point(int index, float delta)
    {
        return new TrackIndexAndOffset { curIndex = index, deltaDistance = delta };
    }

    [Fact]
    public void TrackWalkersTurnIntoTheNextSegmentAndMeasureEveryWholeSegmentBetweenThem()
    {
        StartRunning();
        // 10 and 10 north, a diagonal to the north-east, then a next piece on north.
        Ground bend = Bend("Bend", new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(0, 0, 20), new Vector3(10, 0, 30), new Vector3(20, 0, 40));
        Ground next = Bend("Next", new Vector3(20, 0, 40), new Vector3(20, 0, 50), new Vector3(20, 0, 60), new Vector3(20, 0, 70));
        bend.nextGround = next;
        next.preGround = bend;
        float diagonal = Mathf.Sqrt(200);

        // Halfway along the segment before the turn, the facing is halfway turned.
        Enemy walker = SpawnManager.Instance.GetSpawnObject(SpawnType.小怪, 3).GetComponent<Enemy>();
        Near(Vector3.Lerp(Vector3.forward, new Vector3(1, 0, 1).normalized, 0.5f), walker.GetDirectionLerp(At(bend, 1, 5)));

        Assert.Equal(6 + 10 + diagonal + 2, At(bend, 3, 2) - At(bend, 0, 4), 3);
        Assert.Equal(-(6 + 10 + diagonal + 2), At(bend, 0, 4) - At(bend, 3, 2), 3);
        Assert.Equal(5 + 2 * diagonal + 20 + 3, At(next, 2, 3) - At(bend, 1, 5), 3);
        Assert.Equal(-(5 + 2 * diagonal + 20 + 3), At(bend, 1, 5) - At(next, 2, 3), 3);

        // A minion running on the straight that entered from the diagonal dies facing back along where it ran.
        walker.transform.position = new Vector3(0, 0.1f, 5);
        walker.gameObject.SetActive(true);
        walker.Init(null, 3, 0, 10, 0, EnemyControl.EnemyDirType.与主角同向, 0, 0, 0, 0.1f, 0, 1, 2, true);
        walker.SetEnemyControlPos(Point(0, 5), Point(3, 2), bend, bend);
        Until(() => walker.enemyAni.IsPlaying("Run"));
        Engine.Frame();
        walker.OnDead();
        Near(Vector3.back, walker.transform.forward);

        // Taken again to be thrown, it is thrown whatever its last entry left behind.
        Until(() => !walker.gameObject.activeSelf, 40);
        walker.enemyTrackOut.curGround = null;
        walker.gameObject.SetActive(true);
        walker.InitThrow(At(bend, 0, 5), 3, 10, 5, 1, 0, new Vector3(0, 0, 15), 1, 1, 2);
        Engine.Frame();
        Assert.True(walker.gameObject.activeSelf);
    }
}
