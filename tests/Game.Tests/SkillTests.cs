using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SkillTests : GameTest
{
    // A harmful obstacle of that id there, as an obstacle plan holds it.
    static ObstacleComponent Obstacle(Vector3 position, int id)
    {
        ObstacleComponent obstacle = RunnerTests.Zone<ObstacleComponent>(position, new Vector3(2, 2, 2));
        obstacle.tag = "Obstacle";
        obstacle.obstacleID = id;
        return obstacle;
    }

    // Something of the player's that flies (a trigger with a body), there.
    static T Flier<T>(Vector3 position) where T : Component
    {
        T flier = RunnerTests.Zone<T>(position, Vector3.one);
        flier.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        return flier;
    }

    // Level 3 on a road that does not end soon, its minions in.
    static void MinionsIn()
    {
        EnemyTests.PlayLevel(3, level => level.grounds = new[] { 1, 5, 3, 5, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 });
        EnemyTests.OutOfReach();
        EnemyTests.Until(() => BulletManager.instance.enemyList.Count >= 3);
    }

    [Fact]
    public void TheRabbitPropSendsRabbitsAtTheEnemiesAboutThenRandomOnesThenStops_AndCoolsDown()
    {
        MinionsIn();
        Click("UI/GameRunUI/Prop/Skill1");
        float used = Time.time;
        SkillRabbitManager rabbits = SkillManager.Instance.rabbitManager;
        Assert.True(rabbits.gameObject.activeSelf);
        Assert.False(SkillManager.Instance.UseSkill(1));
        EnemyTests.Until(() => LevelModelManager.Instance.targetProgress >= 2, 120);
        Assert.NotEmpty(EnemyTests.Live<SkillRabbit>());
        EnemyTests.Until(() => !rabbits.gameObject.activeSelf, 300);
        // The rabbit skill's item is at level 1: 10 s less 2 of cooldown, counted from its use.
        bool again = false;
        EnemyTests.Until(() => again || (again = SkillManager.Instance.UseSkill(1)), 300);
        Assert.Equal(8f, Time.time - used, 1);
    }

    [Fact]
    public void TheBulletBarrageSendsSkillBulletsThatGoBackToThePoolsAndTheLightBulletsLastTheirDuration()
    {
        MinionsIn();
        Assert.True(SkillManager.Instance.UseSkill(2));
        Engine.Frame();
        Bullet shot = Assert.Single(EnemyTests.Live<Bullet>());
        Assert.Equal("SkillBullet(Clone)", shot.name);
        EnemyTests.Until(() => !shot.gameObject.activeSelf, 60);
        Assert.True(shot.isEffectHit);
        // Made by the skill, it is taken from the pools the next time the gun shoots skill bullets.
        Assert.True(SkillManager.Instance.UseSkill(4));
        Assert.True(SkillManager.Instance.isLightEffect);
        Assert.Same(shot.gameObject, SpawnManager.Instance.GetSpawnObjectByPrefab(SkillManager.Instance.bulletEffect, false));
        // Level 1: 10 s and 2 more.
        Engine.Frames(12 * 30 - 5);
        Assert.True(SkillManager.Instance.isLightEffect);
        Engine.Frames(10);
        Assert.False(SkillManager.Instance.isLightEffect);
    }

    [Fact]
    public void ASkillLastsAndCoolsDownByItsItemsLevel_ByAddingOrByAShare()
    {
        new GameObject("ItemManager").AddComponent<ItemManager>();
        List<string> warnings = EnemyTests.Errors();
        Skill skill = new Skill { itemID = 1302, durationLvlAdd = "2,20%,5" };
        Assert.Equal("兔子", skill.name);
        Assert.Equal(12f, skill.Duration);
        ItemManager.instance.UpgradeItemTo((ItemIDCustom)1302, 2);
        Assert.Equal(12f, skill.Duration, 3);
        ItemManager.instance.UpgradeItemTo((ItemIDCustom)1302, 3);
        Assert.Equal(15f, skill.Duration);
        Assert.Equal(7f, skill.GetCDTime(2));
        Assert.Equal(5f, new Skill { cdTimeLvlAdd = "-50%" }.GetCDTime(1));
        Assert.Empty(warnings);
        Assert.Equal(0f, skill.GetCDTime(5));
        Assert.Single(warnings);
    }

    [Fact]
    public void TheMusicPropLaysRowsOfNotesThatFlyToThePlayerAndClearsTheHarmfulObstaclesOnItsWay()
    {
        EnemyTests.PlayLevel(6, level => { level.type = LevelType.GetObstacle; level.targetId = 7; });
        EnemyTests.Until(() => PlayerControl.Instance.character.isRide);
        int coins = EnemyTests.Coins();
        Vector3 ahead = PlayerControl.Instance.trans.position + Vector3.forward * 15;
        ObstacleComponent counted = Obstacle(ahead + Vector3.up, 7);
        ObstacleComponent other = Obstacle(ahead + new Vector3(3, 1, 3), 8);
        Click("UI/GameRunUI/Prop/Skill3");
        SkillMusic music = Assert.Single(EnemyTests.Live<SkillMusic>());
        EnemyTests.Until(() => !counted.gameObject.activeSelf && !other.gameObject.activeSelf, 60);
        Assert.False(counted.CheckPlayerHurt());
        Assert.Equal(1f, LevelModelManager.Instance.targetProgress);

        // A row of three a lane apart, on the river, in the notes' folder.
        EnemyTests.Until(() => EnemyTests.Live<PickupSpawn>().Count >= 3, 60);
        List<PickupSpawn> notes = EnemyTests.Live<PickupSpawn>();
        Assert.All(notes, n => Assert.True(n.isSkill));
        Assert.All(notes, n => Assert.Same(SpawnManager.Instance.musicItem, n.transform.parent));
        EnemyTests.Until(() => !music, 60);
        EnemyTests.Until(() => EnemyTests.Live<PickupSpawn>().Count == 0, 60);
        Assert.Equal(coins + 9, EnemyTests.Coins());
    }

    [Fact]
    public void ClearingThingsTakeHarmfulObstaclesAway_KnockingThemFlyingOnceOrEatingThem_AndCountTheLevelsObstacles()
    {
        EnemyTests.PlayLevel(1, level => { level.type = LevelType.GetObstacle; level.targetId = 7; });
        PlayerControl.Instance.StopRun();
        // A clearing item flies ahead for its time and clears what it meets.
        ObstacleComponent first = Obstacle(new Vector3(0, 0, 10), 7);
        Flier<CleanObstacleItem>(Vector3.zero);
        EnemyTests.Until(() => !first.gameObject.activeSelf, 20);
        Assert.Equal(1f, LevelModelManager.Instance.targetProgress);

        // A knock sends it flying along the knock and up, then it is gone; counted once.
        ObstacleComponent knocked = Obstacle(new Vector3(0, 0, 20), 7);
        CleanObstacleTrigger knock = Flier<CleanObstacleTrigger>(new Vector3(0, 0, 20));
        Engine.Frame();
        Assert.True(knocked.CheckHitFly());
        Assert.False(knocked.CheckPlayerHurt());
        Vector3 from = knocked.transform.position;
        Engine.Frame();
        Assert.True(knocked.transform.position.y > from.y && knocked.transform.position.z > from.z);
        Assert.Equal(2f, LevelModelManager.Instance.targetProgress);
        EnemyTests.Until(() => !knocked.gameObject.activeSelf, 40);

        // The boat eats one without counting it; its item trigger does nothing.
        ObstacleComponent eaten = Obstacle(new Vector3(0, 0, 30), 7);
        ObstacleComponent passed = Obstacle(new Vector3(0, 0, 40), 7);
        Flier<CleanObstacleShipEatTrigger>(new Vector3(0, 0, 30));
        Flier<CleanObstacleShipEatItemTrigger>(new Vector3(0, 0, 40)).skillControl = PlayerControl.Instance.skillControl;
        Engine.Frame();
        Assert.False(eaten.gameObject.activeSelf);
        Assert.True(passed.CheckPlayerHurt());
        Assert.Equal(2f, LevelModelManager.Instance.targetProgress);
        // Shown again with its plan, it stands again.
        eaten.gameObject.SetActive(true);
        Assert.True(eaten.CheckPlayerHurt());
    }

    [Fact]
    public void ThePlayerTakesTheTutorialsEquipment_IsLiftedByAnEagleWhenRowingItself_AndLeavesTheRainbowRoad()
    {
        EnemyTests.PlayLevel(1);
        List<GameEvent> equipped = new List<GameEvent>();
        GameEventDispatcher.addListener(EquipCreatedEvent.Name, (sender, evt) => equipped.Add(evt));
        Vector3 player = PlayerControl.Instance.trans.position;
        CreateEquipTrigger plain = RunnerTests.Zone<CreateEquipTrigger>(player + new Vector3(0, 1, 4), new Vector3(4, 4, 1));
        Assert.Equal(0, plain.transform.childCount);
        GroundManager.instance.isEquipRoad = true;
        CreateEquipTrigger equip = RunnerTests.Zone<CreateEquipTrigger>(player + new Vector3(0, 1, 8), new Vector3(4, 4, 1));
        Assert.Equal("Equipment_1(Clone)", equip.transform.GetChild(0).name);
        PlayerControl.Instance.character.isRide = true;
        PlayerControl.Instance.shipsContrl.driverId = 1;
        RunnerTests.Zone<EagleTrigger>(player + new Vector3(0, 1, 12), new Vector3(4, 4, 1)).height = 3;
        RainbowManger rainbow = new GameObject("Rainbow").AddComponent<RainbowManger>();
        rainbow.isRainbowRoad = true;
        RunnerTests.Zone<ExitRainbowRoad>(player + new Vector3(0, 1, 16), new Vector3(4, 4, 1));

        EnemyTests.Until(() => equipped.Count > 0, 30);
        Assert.True(((EquipCreatedEvent)equipped[0]).isRide);
        Assert.True(PlayerControl.Instance.characterModelCtrl.gun.activeSelf);
        Assert.Equal(0, equip.transform.childCount);
        // Another's boat: the eagle only sets the height.
        SkillControl flight = PlayerControl.Instance.skillControl;
        EnemyTests.Until(() => flight.targetFlyHeight == 3, 30);
        Assert.False(flight.isFlyUp);
        PlayerControl.Instance.shipsContrl.driverId = 0;
        RunnerTests.Zone<EagleTrigger>(PlayerControl.Instance.trans.position + new Vector3(0, 1, 3), new Vector3(4, 4, 1)).height = 2;
        EnemyTests.Until(() => flight.targetFlyHeight == 2, 30);
        EnemyTests.Until(() => !flight.isFlyUp, 30);
        Assert.Equal(2f, flight.transform.localPosition.y);
        EnemyTests.Until(() => !rainbow.isRainbowRoad, 30);
        Assert.Single(equipped);
    }
}
