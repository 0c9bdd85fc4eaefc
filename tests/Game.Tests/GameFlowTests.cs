using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// From the map into a level and out again, and the run screen's parts, driven as the start sets them up.
/// </summary>
public class GameFlowTests : GameTest
{
    // The start with the run started, one frame in.
    static GameRunUI StartRun()
    {
        PaymentTests.StartGame();
        GameControl.instance.StartGame();
        Engine.Frame();
        return GameRunUI.instance;
    }

    // The events of that name sent from now on.
    static List<GameEvent> Listen(string name)
    {
        List<GameEvent> events = new List<GameEvent>();
        GameEventDispatcher.addListener(name, (sender, evt) => events.Add(evt));
        return events;
    }

    // From the role screen through the map into the level, its cut-scene played out: the run has just started.
    static void PlayLevel(int levelId)
    {
        StartOnRoleScreen();
        Click("UI/UIMain/Start");
        Click("UI/UIMap/Level" + levelId);
        Engine.Frames(61);
    }

    // Level 1 from the role screen with its target missed: it runs to its end without a story to close.
    static void PlayLevel1Missed()
    {
        StartOnRoleScreen();
        LevelModelManager.Instance.levels[0].targetCount = 1;
        Click("UI/UIMain/Start");
        Click("UI/UIMap/Level1");
    }

    [Fact]
    public void ALevelChosenOnTheMapGetsItsOwnRunWhoseCutSceneStartsIt()
    {
        StartOnRoleScreen();
        GroundManager backdrop = GroundManager.instance;
        // The player waits behind the menus: a swipe pages roles only.
        Engine.Frames(10);
        Engine.Swipe(new Vector2(360, 640), new Vector2(160, 640));
        Engine.Frames(5);
        Assert.Equal(0f, DynamicData.RunDistance);
        Assert.Equal(0, PlayerControl.Instance.trackId);

        UIMain.Show(false);
        Click("UI/UIMain/Start");
        Assert.Equal(new[] { "第1关", "第2关" }, new[] { Text("UI/UIMap/Level1/Name"), Text("UI/UIMap/Level2/Name") });
        Click("UI/UIMap/Level2");
        Assert.False(Shown("UI/UIMap"));
        LevelModelManager level = LevelModelManager.Instance;
        Assert.Equal(2, level.levelID);
        Assert.Equal(LevelType.Enemy, level.type);
        Assert.True(level.isEnemyTutorial);
        Assert.True(GameControl.instance.isLevelMode);
        Assert.False(backdrop);
        Assert.Equal(new[] { 1, 5, 3, 5, 4 }, GroundManager.instance.groundIds);
        CGAnimation cg = Object.FindObjectOfType<CGAnimation>();
        Assert.True(cg.Cameras[0].enabled);
        Assert.False(cg.Cameras[2].enabled);

        // The cut-scene plays, then starts the run.
        Engine.Frames(58);
        Assert.Equal(GameState.None, Master.GameState);
        Assert.Equal(0f, DynamicData.RunDistance);
        Engine.Frames(3);
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.True(Shown("UI/GameRunUI"));
        Assert.False(cg.enabled);
        Assert.Same(CameraFollow.Instance.cam, Camera.main);
        Engine.Frame();
        Assert.True(DynamicData.RunDistance > 0);

        // The E key skips a cut-scene: the run starts at once, and the cut-scene does not play on.
        List<string> errors = new List<string>();
        Application.logMessageReceived += (message, stack, type) => { if (type != UnityEngine.LogType.Log) errors.Add(message); };
        GameControl.instance.EndGame();
        UIMapManager.instance.StartLevel(1);
        Engine.Frame();
        Engine.Key(KeyCode.E);
        Engine.Frame();
        Assert.Equal(GameState.Running, Master.GameState);
        Engine.Frames(62);
        Assert.Empty(errors);
        Assert.Equal(1, LevelModelManager.Instance.levelID);
    }

    [Fact]
    public void TheLevelCountsOnlyItsOwnTargetsAndIsCompleteWhenAllAreReached()
    {
        PaymentTests.StartGame();
        LevelModelManager level = LevelModelManager.Instance;
        List<GameEvent> completed = Listen(ModelLevelCompleteEvent.Name);
        level.SetLevel(2);
        Assert.True(level.IsEnemyLevel());
        Assert.True(level.CompareEnemyTarget(3));
        Assert.False(level.CompareEnemyTarget(4));
        Assert.False(level.CompareTarget(LevelType.GetObstacle, 3));

        level.AddTargetProgress(LevelType.Enemy, 4);
        level.AddTargetProgress(LevelType.Boss, 3);
        for (int i = 0; i < 3; i++)
            level.AddTargetProgress(LevelType.Enemy, 3);
        level.AddLevelTargetProgress(1f);
        Assert.False(level.IsLevelComplete());
        level.AddLevelTargetProgress(1f);
        Assert.True(level.IsLevelComplete());
        Assert.False(level.isComplete);

        // A shooting stretch makes any level an enemy one for a while.
        level.SetLevel(1);
        Assert.False(level.IsEnemyLevel());
        Assert.True(level.IsLevelComplete());
        level.type = LevelType.Enemy;
        Assert.True(level.IsEnemyLevel());
        Assert.False(level.CompareEnemyTarget(0));

        level.Completed();
        Assert.True(level.isComplete);
        Assert.Equal(GameState.LevelComplete, Master.GameState);
        Assert.Single(completed);
    }

    [Fact]
    public void TheLevelsEndRunsTheVictoryWithItsStoryAndGoesBackToTheMap()
    {
        PlayLevel(1);
        PlayerControl player = PlayerControl.Instance;
        WinCamera winCamera = GroundManager.instance.winCamera;
        Animation npc = Object.FindObjectOfType<GameOver>().npcAni;
        Camera gameCamera = CameraFollow.Instance.cam;
        Engine.Frames(80);
        // Past the middle marker: the victory's camera took over and the story stops the run.
        Assert.True(LevelModelManager.Instance.isComplete);
        Assert.Equal(5f, player.currentSpeed);
        Assert.Equal(0f, player.speed);
        Assert.True(winCamera.gameObject.activeSelf);
        Assert.False(gameCamera.gameObject.activeSelf);
        Assert.Equal("船长：你跑到终点了！", Text("UI/UISpeak/Text"));
        float z = player.trans.position.z;
        Engine.Frames(10);
        Assert.Equal(z, player.trans.position.z);
        Click("UI/UISpeak");
        Assert.Equal("小白：下一关见！", Text("UI/UISpeak/Text"));
        Click("UI/UISpeak");
        Assert.False(Shown("UI/UISpeak"));

        // The end marker: the player stops there, the NPC waves, and the player's model plays the win.
        Engine.Frames(30);
        Assert.Equal(34f, player.trans.position.z, 3);
        Assert.Equal(0f, player.currentSpeed);
        Assert.Equal(new[] { "Idle", "HandUp" }, npc.played.GetRange(0, 2));
        Animator model = player.characterModelCtrl.animator;
        Assert.Equal(new[] { "Role_Win_Idle", "Stand" }, model.played.GetRange(model.played.Count - 2, 2));
        Assert.True(Object.FindObjectOfType<GameOver>().audio.isPlaying);

        Engine.Frames(35);
        Assert.False(npc.gameObject.activeSelf);
        Assert.True(LevelModelManager.Instance.isLevelFinish);
        Assert.Equal("关卡完成!", Text("UI/GameRunUI/Finish"));
        Engine.Frames(62);
        Assert.True(Shown("UI/UIMap"));
        Assert.False(Shown("UI/GameRunUI"));
        Assert.Equal(GameState.None, Master.GameState);
        Assert.False(player);
        Assert.False(GameControl.instance.isLevelMode);
    }

    [Fact]
    public void ALevelWhoseTargetsAreMissedEndsWithoutStoryOrWin()
    {
        PlayLevel1Missed();
        Engine.Frames(200);
        Assert.False(Shown("UI/UISpeak"));
        Assert.Equal(34f, PlayerControl.Instance.trans.position.z, 3);
        Assert.DoesNotContain("Role_Win_Idle", PlayerControl.Instance.characterModelCtrl.animator.played);
        Assert.Equal("关卡失败", Text("UI/GameRunUI/Finish"));
    }

    [Fact]
    public void ALevelsEndKeepsItsDistanceScoreForTheCompetition()
    {
        PlayLevel1Missed();
        Engine.Frames(270);
        Assert.True(Shown("UI/UIMap"));
        Assert.Equal(34, GameDataManager.getVali(G_DataType.Dis));
    }

    [Fact]
    public void Level7TellsTheRiversStoryOnThePieceBeforeIt()
    {
        RunnerTests.Level7(() => Shown("UI/UISpeak"));
        Assert.Equal("Road_14(Clone)", GroundManager.instance.curGround.name);
        Assert.Equal("小白：前面是河，小心！", Text("UI/UISpeak/Text"));
        Click("UI/UISpeak");
        Assert.False(Shown("UI/UISpeak"));

        // A story the table does not hold calls back at once.
        bool called = false;
        UISpeak.Show(99, () => called = true, null);
        Assert.True(called);
        Assert.False(Shown("UI/UISpeak"));
    }

    [Fact]
    public void TheRunScreensPartsShowTipsBloodCountdownsAndPauseTheRun()
    {
        GameRunUI ui = StartRun();
        ui.m_tipsUI.ShowNumberEnemy(-25, new Vector3(100, 200, 0));
        ui.m_tipsUI.ShowNumberFlyingCrit(-50, new Vector3(100, 300, 0));
        ui.m_fishUI.ShowNumberFlying(5, Vector3.zero);
        ui.m_tipsUI.ShowClick(new Vector3(360, 640, 0));
        GameRunEnemyText[] numbers = ui.GetComponentsInChildren<GameRunEnemyText>();
        Assert.Equal(new[] { "-25", "-50", "+5" }, System.Array.ConvertAll(numbers, n => n.m_text.text));
        Assert.Equal(new Vector3(100, 200, 0), numbers[0].transform.position);
        Assert.Equal(new Vector3(360, 640, 0), GameObject.Find("UI/GameRunUI/Tips/Click(Clone)").transform.position);
        Engine.Frames(31);
        Assert.Empty(ui.GetComponentsInChildren<GameRunEnemyText>());

        ui.m_bossUI.Show(100);
        ui.m_bossUI.RefreshBlood(40);
        Assert.Equal(0.4f, ui.m_bossUI.m_imageBlood.fillAmount, 3);
        Assert.Equal("40/100", Text("UI/GameRunUI/Boss/Blood/Text"));
        ui.m_bossUI.ShowBossFinger(true, new Vector3(10, 20, 0));
        Assert.Equal(new Vector3(10, 20, 0), GameObject.Find("UI/GameRunUI/Boss/Finger").transform.position);
        ui.m_bossUI.RefreshBlood(0);
        Assert.False(Shown("UI/GameRunUI/Boss"));

        ui.m_propUI.m_propTips.RefreshTime(2.3f);
        Assert.Equal("3", Text("UI/GameRunUI/Prop/Tips"));
        ui.m_propUI.m_propTips.RefreshTime(0f);
        Assert.False(Shown("UI/GameRunUI/Prop/Tips"));

        // A pause stops the run and hides the screen until the run resumes.
        bool opened = false;
        ui.Pause(() => opened = true);
        Assert.True(opened);
        Assert.Equal(GameState.Pause, Master.GameState);
        Assert.False(LTUIInterface.instance.IsGameRunState());
        float distance = DynamicData.RunDistance;
        Engine.Frames(5);
        Assert.Equal(distance, DynamicData.RunDistance);
        Assert.False(Shown("UI/GameRunUI"));
        opened = false;
        ui.Pause(() => opened = true);
        Assert.False(opened);
        LTUIInterface.instance.ResumeGame();
        ui.SetState(true);
        Engine.Frame();
        Assert.True(DynamicData.RunDistance > distance);
    }

    [Fact]
    public void ThePetSkillButtonUsesTheSkillCoolsDownAndOffersAPetNotOwned()
    {
        GameRunUI ui = StartRun();
        const string PET = "UI/GameRunUI/Skill/Pet";
        List<GameEvent> used = Listen(UsePetSkillEvent.Name);
        Assert.Equal("icon_skill1", GameObject.Find(PET).GetComponent<Image>().sprite.name);

        // Not owned: the pet's window, over a paused run; buying it there uses the skill once the window is closed.
        Click(PET);
        Assert.Equal(GameState.Pause, Master.GameState);
        Assert.Equal("未拥有", Text("UI/UICompanionUpgrade/Level"));
        Click("UI/UICompanionUpgrade/Close");
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.Empty(used);
        Click(PET);
        AndroidHost.PaymentJoy.answerPaid = true;
        Click("UI/UICompanionUpgrade/Buy");
        Engine.Frames(2);
        Assert.Equal("Lv.1", Text("UI/UICompanionUpgrade/Level"));
        Click("UI/UICompanionUpgrade/Close");
        Assert.Equal(5f, ((UsePetSkillEvent)Assert.Single(used)).duration);
        Assert.Equal("冲刺", Text("UI/GameRunUI/Skill/Show/Name"));
        // Its kind's effect for its duration: the gun shoots light bullets for 5 s.
        Assert.True(SkillManager.Instance.isLightEffect);

        // Cooling down: 10 s, drawn as it runs out.
        Engine.Frames(120);
        Assert.Equal(0.6f, ui.m_skillUI.m_petButton.m_imageCD.fillAmount, 2);
        Assert.True(SkillManager.Instance.isLightEffect);
        Engine.Frames(31);
        Assert.False(SkillManager.Instance.isLightEffect);
        Click(PET);
        Assert.Equal("技能正在恢复中！", Text("UI/AlertTip"));
        Assert.Single(used);
        // An upgrade of the pet ends the cooldown.
        ItemManager.instance.UpgradeItemTo((ItemIDCustom)31, 2);
        Assert.Equal(0f, ui.m_skillUI.m_petButton.m_imageCD.fillAmount);
        GameDataManager.setVal(G_DataType.PET_SKILL_HIDE, 1);
        Click(PET);
        Assert.Equal("技能暂时不可用!", Text("UI/AlertTip"));
        GameDataManager.setVal(G_DataType.PET_SKILL_HIDE, 0);
        Click(PET);
        Assert.Equal(2, used.Count);
    }

    [Fact]
    public void TheRunOffersAWeaponOnceWhoseWindowPausesTheRunUntilClosedOrBought_ThenItArmsTheGun()
    {
        // The other two weapons owned, the lightning gun is the one on offer.
        PaymentTests.StartGame();
        ItemManager.instance.AddItem(851, 1);
        ItemManager.instance.AddItem(852, 1);
        Assert.Equal(1, PlayerControl.Instance.equipProperty.bulletType);
        GameControl.instance.StartGame();
        Engine.Frame();
        GameRunUI ui = GameRunUI.instance;
        const string BUTTON = "UI/GameRunUI/Equipment/Button";
        Assert.Equal("icon_weapon3", GameObject.Find(BUTTON).GetComponent<Image>().sprite.name);
        Assert.True(GameObject.Find(BUTTON).GetComponent<DG.Tweening.DOTweenAnimation>().isPlaying);

        Click(BUTTON);
        Assert.Equal(GameState.Pause, Master.GameState);
        Assert.False(Shown("UI/GameRunUI"));
        Assert.Equal("闪电枪", Text("UI/UIStrenthen/Name"));
        Click("UI/UIStrenthen/Close");
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.True(Shown("UI/GameRunUI"));
        Assert.False(Shown("UI/UIStrenthen"));

        Click(BUTTON);
        ItemManager.instance.AddItem(ItemIDCustom.Coin, 1000);
        Click("UI/UIStrenthen/Buy");
        Assert.Equal(1, ItemManager.instance.GetItem(853).Count);
        Assert.False(Shown("UI/UIStrenthen"));
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.True(Shown("UI/GameRunUI"));
        // Bought, it is the player's weapon: the next tap fires its bullet, with its attack at level 1 (10 + 10), and
        // the next run's gun is its own.
        Assert.Equal(20f, PlayerControl.Instance.equipProperty.attack);
        Engine.Tap(360, 900);
        Engine.Frames(2);
        Assert.Equal("Bullet_3(Clone)", GameObject.Find("Bullet").transform.GetChild(0).name);
        GameControl.instance.EndGame();
        Assert.Equal(3, PlayerControl.Instance.equipProperty.bulletType);

        // Once a run: the offer does not come back; and no weapon is on offer once all are owned.
        GameControl.instance.StartGame();
        ui.m_equipmentUI.Show();
        ui.m_equipmentUI.PlayButtonAnimation();
        Assert.False(Shown(BUTTON));
        GameRunUI.Show();
        Assert.False(Shown(BUTTON));
    }
}
