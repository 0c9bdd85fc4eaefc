/*
 * Uses the skill props on running levels and checks their effect on enemies, obstacles, pickups,
 * the level's progress and their own duration and cooldown; one test works Skill's level values
 * directly. Obstacle builds a tagged trigger box through RunnerTests.Zone. MinionsIn starts level
 * 3 on a long piece list and waits for enemies to target. Times are checked with Time.time and
 * frame counts, the counts taking 30 frames a second.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SkillTests : GameTest
{
    // A harmful obstacle of that id there, as an obstacle plan holds it.
    static ObstacleComponent Obstacle(Vector3 position, int id)
    {
        ObstacleComponent obstacle = RunnerTests.Zone<ObstacleComponent>(position, new Vector3(2, 2, 2));
        // The tag and id mark it as a plan's obstacle would be marked. In the music test, the id 7
        // one is the level's target and the id 8 one is not.
        obstacle.tag = "Obstacle";
        obstacle.obstacleID = id;
        return obstacle;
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
        // While the prop is active, using it again is refused.
        Assert.False(SkillManager.Instance.UseSkill(1));
        EnemyTests.Until(() => LevelModelManager.Instance.targetProgress >= 2, 120);
        Assert.NotEmpty(EnemyTests.Live<SkillRabbit>());
        EnemyTests.Until(() => !rabbits.gameObject.activeSelf, 300);
        // The rabbit skill's item is at level 1: 10 s less 2 of cooldown, counted from its use.
        bool again = false;
        // again latches the first successful use, so Until stops on it; the time since the click
        // is then 8 s, to one decimal.
        EnemyTests.Until(() => again || (again = SkillManager.Instance.UseSkill(1)), 300);
        Assert.Equal(8f, Time.time - used, 1);
    }

    [Fact]
    public void TheBulletBarrageSendsSkillBulletsThatGoBackToThePoolsAndTheLightBulletsLastTheirDuration()
    {
        MinionsIn();
        Assert.True(SkillManager.Instance.UseSkill(2));
        Engine.Frame();
        // One frame after the barrage, exactly one skill bullet is live; it deactivates within 60
        // frames, marked as having hit.
        Bullet shot = Assert.Single(EnemyTests.Live<Bullet>());
        Assert.Equal("SkillBullet(Clone)", shot.name);
        EnemyTests.Until(() => !shot.gameObject.activeSelf, 60);
        Assert.True(shot.isEffectHit);
        // Made by the skill, it is taken from the pools the next time the gun shoots skill bullets.
        Assert.True(SkillManager.Instance.UseSkill(4));
        Assert.True(SkillManager.Instance.isLightEffect);
        // Asked without making a new one, the spawn pool returns that same bullet object.
        Assert.Same(shot.gameObject, SpawnManager.Instance.GetSpawnObjectByPrefab(SkillManager.Instance.bulletEffect, false));
        // Level 1: 10 s and 2 more.
        Engine.Frames(12 * 30 - 5);
        // At 30 frames a second, 12 s is 360 frames: the effect still holds at 355 and is off by
        // 365.
        Assert.True(SkillManager.Instance.isLightEffect);
        Engine.Frames(10);
        Assert.False(SkillManager.Instance.isLightEffect);
    }

    [Fact]
    public void ASkillLastsAndCoolsDownByItsItemsLevel_ByAddingOrByAShare()
    {
        new GameObject("ItemManager").AddComponent<ItemManager>();
        // ItemManager must exist for the item level reads; warnings are collected from here on.
        List<string> warnings = EnemyTests.Errors();
        Skill skill = new Skill { itemID = 1302, durationLvlAdd = "2,20%,5" };
        Assert.Equal("兔子", skill.name);
        // Each level uses its own entry of durationLvlAdd over a base of 10. Level 1 adds 2 to
        // give 12, level 2 adds 20%, which is 2, to give 12 again, and level 3 adds 5 to give 15.
        Assert.Equal(12f, skill.Duration);
        ItemManager.instance.UpgradeItemTo((ItemIDCustom)1302, 2);
        Assert.Equal(12f, skill.Duration, 3);
        ItemManager.instance.UpgradeItemTo((ItemIDCustom)1302, 3);
        Assert.Equal(15f, skill.Duration);
        Assert.Equal(7f, skill.GetCDTime(2));
        // GetCDTime takes the level as its argument, and -50% at level 1 halves 10 to 5.
        Assert.Equal(5f, new Skill { cdTimeLvlAdd = "-50%" }.GetCDTime(1));
        Assert.Empty(warnings);
        // Level 5, beyond the list, gives 0 and logs exactly one warning, the first so far.
        Assert.Equal(0f, skill.GetCDTime(5));
        Assert.Single(warnings);
    }

    [Fact]
    public void TheMusicPropLaysRowsOfNotesThatFlyToThePlayerAndClearsTheHarmfulObstaclesOnItsWay()
    {
        // The level is set to count obstacles of id 7, so clearing the one ahead raises progress
        // to 1, while the id 8 one adds nothing.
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
        // After the prop object is destroyed, every note is gone and coins are up by 9.
        EnemyTests.Until(() => !music, 60);
        EnemyTests.Until(() => EnemyTests.Live<PickupSpawn>().Count == 0, 60);
        Assert.Equal(coins + 9, EnemyTests.Coins());
    }

    [Fact]
    public void TheNotesContainerAndTheClearingItemFlyTheWayTheyFace()
    {
        EnemyTests.PlayLevel(6);
        EnemyTests.Until(() => PlayerControl.Instance.character.isRide);
        // Laid as the prop lays it, by a player facing along a turned road.
        Object.Instantiate(SkillManager.Instance.musicEffect, PlayerControl.Instance.trans.position, Quaternion.Euler(0, 90, 0)).SetActive(true);
        SkillMusic music = Assert.Single(EnemyTests.Live<SkillMusic>());
        GameObject turned = new GameObject("Clearer");
        turned.transform.rotation = Quaternion.Euler(0, 90, 0);
        CleanObstacleItem clearer = turned.AddComponent<CleanObstacleItem>();
        Vector3 musicFrom = music.transform.position, clearerFrom = clearer.transform.position;
        Engine.Frames(3);
        Near(Vector3.right, (music.transform.position - musicFrom).normalized);
        Near(Vector3.right, (clearer.transform.position - clearerFrom).normalized);
    }

    [Fact]
    public void Level7sKnockZoneAndClearingItemClearItsSideLanesForTheLevel_AndTheBoatEatsARiverObstacle()
    {
        EnemyTests.PlayLevel(7);
        Ground piece = GroundManager.instance.curGround.nextGround;
        // The second piece holds one obstacle per lane, told apart by the sign of x.
        List<ObstacleComponent> obstacles = new List<ObstacleComponent>(piece.GetComponentsInChildren<ObstacleComponent>());
        ObstacleComponent knocked = obstacles.Find(o => o.transform.position.x < 0);
        ObstacleComponent middle = obstacles.Find(o => o.transform.position.x == 0);
        ObstacleComponent cleared = obstacles.Find(o => o.transform.position.x > 0);
        // The knock sends its lane's obstacle flying along the knock and up, then it is gone; the clearing item flies
        // ahead and clears the other's. Each counts once for the level.
        Assert.True(knocked.CheckHitFly());
        Vector3 from = knocked.transform.position;
        Engine.Frame();
        Assert.True(knocked.transform.position.y > from.y && knocked.transform.position.z > from.z);
        EnemyTests.Until(() => !cleared.gameObject.activeSelf && !knocked.gameObject.activeSelf, 40);
        Assert.False(cleared.CheckPlayerHurt());
        Assert.True(middle.CheckPlayerHurt());
        // The knocked and cleared ones are gone within 40 frames, the middle one still hurts, and
        // progress is 2, one for each.
        Assert.Equal(2f, LevelModelManager.Instance.targetProgress);

        // On the river the boat eats the obstacle in its lane, which does not count.
        Engine.Swipe(new Vector2(360, 640), new Vector2(560, 640));
        EnemyTests.Until(() => GroundManager.instance.curGround.name == "Road_15(Clone)");
        ObstacleComponent eaten = GroundManager.instance.curGround.GetComponentInChildren<ObstacleComponent>();
        // The eaten obstacle is gone within 30 frames without hurting; the level goes on and
        // progress stays at 2.
        EnemyTests.Until(() => !eaten.gameObject.activeSelf, 30);
        Assert.False(eaten.CheckPlayerHurt());
        Assert.False(LevelModelManager.Instance.isLevelFinish);
        Assert.Equal(2f, LevelModelManager.Instance.targetProgress);
    }

    [Fact]
    public void Level7sEquipmentRoadOffersTheTutorialsEquipment_ItsRainbowRoadEnds_AndAnEagleLiftsThePlayerRowingItsBoat()
    {
        List<GameEvent> equipped = new List<GameEvent>();
        // The listener is added before the level starts, so the equipment event is caught.
        GameEventDispatcher.addListener(EquipCreatedEvent.Name, (sender, evt) => equipped.Add(evt));
        RunnerTests.Level7(() => GroundManager.instance.curGround.name == "Road_14(Clone)");
        CreateEquipTrigger equip = GroundManager.instance.curGround.GetComponentInChildren<CreateEquipTrigger>();
        // The trigger holds Equipment_1 as a child, and the gun stays hidden until the equipment
        // is taken.
        Assert.Equal("Equipment_1(Clone)", equip.transform.GetChild(0).name);
        Assert.False(PlayerControl.Instance.characterModelCtrl.gun.activeSelf);
        RainbowManger.instance.isRainbowRoad = true;

        EnemyTests.Until(() => equipped.Count > 0, 30);
        // The event reports no ride, the gun shows, and the trigger's child is gone.
        Assert.False(((EquipCreatedEvent)equipped[0]).isRide);
        Assert.True(PlayerControl.Instance.characterModelCtrl.gun.activeSelf);
        Assert.Equal(0, equip.transform.childCount);
        EnemyTests.Until(() => !RainbowManger.instance.isRainbowRoad, 30);

        SkillControl flight = PlayerControl.Instance.skillControl;
        // A targetFlyHeight of 3 marks the lift; once isFlyUp clears, the riding player rests at a
        // local y of 3.
        EnemyTests.Until(() => flight.targetFlyHeight == 3);
        Assert.True(PlayerControl.Instance.character.isRide);
        EnemyTests.Until(() => !flight.isFlyUp, 30);
        Assert.Equal(3f, flight.transform.localPosition.y);
    }
}
