/*
 * Fires the gun by tapping the screen where a collider's center projects, then follows the bullets
 * through the hit log, the pool and the enemies' health. MinionInLane sets up a level 3 run with
 * fixed damage and a chosen bullet type, and returns a listed minion in the middle lane. Hits
 * collects hit log lines from the moment it is called, so each test counts only its own shots. The
 * last test works the curved homing path classes directly, with no scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZPStudio;

public class ShootingTests : GameTest
{
    // Where the collider's middle is on the screen.
    internal static Vector3 OnScreen(Collider collider)
    {
        return CameraFollow.Instance.cam.WorldToScreenPoint(collider.bounds.center);
    }

    internal static void Tap(Collider collider)
    {
        Vector3 p = OnScreen(collider);
        Engine.Tap(p.x, p.y);
    }

    static List<string> Hits()
    {
        List<string> hits = new List<string>();
        Application.logMessageReceived += (message, stack, type) => { if (message.StartsWith("Bullet: hits ")) hits.Add(message); };
        return hits;
    }

    // A level 3 run with a weak gun (the given bullet), and a minion in the player's lane that can be shot.
    static Enemy MinionInLane(int bulletType)
    {
        EnemyTests.PlayLevel(3);
        EnemyTests.OutOfReach();
        // Attack 1 and no crit keep every hit's damage the same, so the effect of a single hit on
        // the health bar is exact.
        PlayerControl.Instance.equipProperty.attack = 1;
        PlayerControl.Instance.equipProperty.critAdd = 0;
        BulletManager.instance.SetBulletPrefab(bulletType, 3);
        Enemy minion = null;
        // The search assigns minion as it goes, so the enemy found is the one returned. An x and y
        // of 0 pick the middle lane at ground level, among enemies BulletManager lists as targets.
        EnemyTests.Until(() => (minion = EnemyTests.Live<Enemy>().Find(e => e.transform.position.x == 0 && e.transform.position.y == 0
            && BulletManager.instance.enemyList.Contains(e.gameObject))) != null);
        return minion;
    }

    [Fact]
    public void ATapOnAMinionShootsACurvingBulletThatHurtsIt_NotASwipeNorATapWhileTheChasePromptWaits()
    {
        Enemy minion = MinionInLane(1);
        List<string> hits = Hits();
        // Neither the swipe, which only moves the player to lane -1, nor a tap while isWaitPay is
        // set makes a bullet.
        Engine.Swipe(new Vector2(360, 640), new Vector2(160, 640));
        Engine.Frames(5);
        Assert.Equal(-1, PlayerControl.Instance.character.trackId);
        Assert.Empty(EnemyTests.Live<Bullet>());
        ShotManager.instance.isWaitPay = true;
        Tap(minion.GetComponent<Collider>());
        Engine.Frames(3);
        Assert.Empty(EnemyTests.Live<Bullet>());
        ShotManager.instance.isWaitPay = false;
        Engine.Frames(10);

        Tap(minion.GetComponent<Collider>());
        Engine.Frames(2);
        // Once the wait is cleared, one tap makes exactly one bullet, kept under the Bullet parent
        // and deactivated after its hit rather than destroyed.
        Bullet bullet = Assert.Single(EnemyTests.Live<Bullet>());
        Assert.Equal("Bullet", bullet.transform.parent.name);
        EnemyTests.Until(() => hits.Count > 0, 30);
        Assert.StartsWith("Bullet: hits Minion_3", hits[0]);
        // One hit at attack 1 leaves the bar's x scale at 0.5.
        Assert.Equal(0.5f, minion.blood.bar.localScale.x);
        // The flight is over: the bullet waits in the pool for the next shot.
        Engine.Frame();
        Assert.False(bullet.gameObject.activeSelf);
        Assert.True(GameRunUI.instance.m_tipsUI.m_click.transform.parent.childCount > 4);
    }

    [Fact]
    public void TheRestingCarrotBossIsHurtByATap()
    {
        EnemyTests.PlayLevel(4, level => level.grounds = new[] { 1, 6, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3 });
        EnemyTests.OutOfReach();
        PlayerControl.Instance.equipProperty.critAdd = 0;
        EnemyTests.Until(() => EnemyTests.Live<CarrotBoss>().Count > 0);
        CarrotBoss boss = EnemyTests.Live<CarrotBoss>()[0];
        // The tap waits until CheckRest is true, and the boss bar then reads 20/30 within 20
        // frames.
        EnemyTests.Until(() => boss.CheckRest(), 600);
        Tap(boss.GetComponentInChildren<Collider>());
        EnemyTests.Until(() => GameRunUI.instance.m_bossUI.m_textBlood.text == "20/30", 20);
    }

    [Fact]
    public void OnTheStreetTheMusicPropLaysNotesAndATapMissingTheEnemiesShootsIntoTheRoad()
    {
        EnemyTests.PlayLevel(3);
        EnemyTests.OutOfReach();
        Click("UI/GameRunUI/Prop/Skill3");
        EnemyTests.Until(() => EnemyTests.Live<PickupSpawn>().Exists(n => n.isSkill), 60);

        // This point is away from every enemy, yet a bullet still fires and ends its flight at
        // road height.
        Engine.Tap(100, 700);
        Engine.Frames(2);
        Bullet bullet = Assert.Single(EnemyTests.Live<Bullet>());
        EnemyTests.Until(() => bullet.isFlyEnd, 30);
        Assert.Equal(0f, bullet.transform.position.y, 1);
    }

    [Fact]
    public void ASpreadGunFiresAVolleyWhoseFirstHitEndsItAndHurtsOnce()
    {
        Enemy minion = MinionInLane(2);
        List<string> hits = Hits();
        // The middle pellet flies straight at it.
        ScatteredRandomAngle middle = BulletManager.instance.scatteredRangeConfig[0].scatteredRangeArray[1];
        // Zeroing both angle ranges of pellet 1 in the first spread config takes away its random
        // turn, so it flies straight.
        middle.rotate_x = middle.rotate_y = new ScatteredRandomAngleRange();
        Tap(minion.GetComponent<Collider>());
        Engine.Frames(2);
        List<Bullet> pellets = EnemyTests.Live<Bullet>();
        Assert.Equal(3, pellets.Count);
        Assert.All(pellets, p => Assert.Equal(GunShootType.散弹, p.shootType));
        EnemyTests.Until(() => hits.Count > 0, 30);
        // After the first hit, every pellet is marked hit and none is still tracked as a spread
        // bullet. So five frames later there is still only one hit, and the bar stays at 0.5.
        Assert.All(pellets, p => Assert.True(p.isEffectHit));
        Assert.All(pellets, p => Assert.Null(BulletManager.instance.GetCurrentScatteredBullet(p)));
        Engine.Frames(5);
        Assert.Single(hits);
        Assert.Equal(0.5f, minion.blood.bar.localScale.x);
    }

    [Fact]
    public void ALightningChainHopsFromTheMinionShotToTheNearestOtherEnemy()
    {
        Enemy minion = MinionInLane(3);
        List<string> hits = Hits();
        Tap(minion.GetComponent<Collider>());
        EnemyTests.Until(() => hits.Count >= 2, 60);
        Assert.StartsWith("Bullet: hits Minion_3", hits[0]);
        // The text after " at " differs between the two lines, so the chain's second hit lands
        // somewhere other than the first.
        Assert.NotEqual(hits[0].Split(" at ")[1], hits[1].Split(" at ")[1]);
    }

    [Fact]
    public void TheEnemiesOnScreenSortNearestFirstForSkillsAndAResurrectionKillsThoseNearThePlayer()
    {
        EnemyTests.PlayLevel(3);
        EnemyTests.OutOfReach();
        EnemyTests.Until(() => BulletManager.instance.enemyList.Count >= 4);
        BulletManager.instance.SkillSortEnemy();
        List<float> distances = BulletManager.instance.enemyList.ConvertAll(e => Vector3.Distance(PlayerControl.Instance.trans.position, e.GetComponentInChildren<Collider>().transform.position));
        List<float> sorted = new List<float>(distances);
        sorted.Sort();
        Assert.Equal(sorted, distances);

        // The loop checks both ways: each live enemy is dead exactly when it is within 50 of the
        // player.
        BulletManager.instance.Resurrection();
        foreach (Enemy enemy in EnemyTests.Live<Enemy>())
            Assert.Equal(Vector3.Distance(PlayerControl.Instance.trans.position, enemy.transform.position) <= 50, enemy.CheckDead());
    }

    [Fact]
    public void ACurvedHomingPathBendsOnTheWayAndEndsAtItsMovingTarget()
    {
        // A start and end scope of 0.5 put the bend point halfway, and yRange 4 lets it rise, so
        // the direction there has y but no x.
        CurveTracingBullet near = new CurveTracingBullet { one = new FangAnOne { pointScopeStart = 0.5f, pointScopeEnd = 0.5f, yRange = 4 }, two = new FangAnTwo() };
        near.Initalize(Vector3.zero, new Vector3(0, 0, 20), 10);
        Vector3 middle = near.UpdateBulletDirection(1);
        Assert.NotEqual(0f, middle.y);
        Assert.Equal(0f, middle.x);
        Assert.False(near.CheckPathOver());
        Assert.Equal(new Vector3(0, 0, 25), near.UpateBulletTarget(new Vector3(0, 0, 25), 1));
        Assert.True(near.CheckPathOver());

        // Far targets bend through two points; the time follows the speed curve.
        CurvePath path = new CurvePath(2, new[] { Vector3.zero, new Vector3(0, 0, 40) }, AnimationCurve.Linear(0, 0, 1, 1));
        // Traced: with 2 as the whole time and a linear curve, time 1 is halfway along 0 to 40, so
        // z is 20.
        Assert.Equal(new Vector3(0, 0, 20), path.GetPositionAtTime(1));
        // Two bend points, at 0.3 and 0.7 of the way, with xRange 5 move this path sideways, so
        // the direction gains x.
        CurveTracingBullet far = new CurveTracingBullet { one = new FangAnOne(), two = new FangAnTwo { point1Scope = 0.3f, point2Scope = 0.7f, xRange = 5 } };
        far.Initalize(Vector3.zero, new Vector3(0, 0, 40), 20);
        Assert.NotEqual(0f, far.UpdateBulletDirection(1).x);
    }
}
