/*
 * Drives the role screen through clicks and swipes after the game start. It checks the role
 * details, paging that wraps around, purchase prompts in cash, coins or diamonds, upgrades and
 * leaving to the other screens. It also covers the bottom buttons' flags and hints, the promotion
 * panel and reward cells. Item count changes flow into the screen: a count listener redraws when a
 * count changes, and pooled UI objects are deactivated and collected under a key. Helpers give the
 * level of an item and hold whole payable tables at their top level.
 */
using System.Collections.Generic;
using UILib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The role screen as the start opens it, driven through its buttons and swipes, with the payable tables behind it.
/// </summary>
public class RoleScreenTests : GameTest
{
    const string MAIN = "UI/UIMain/";

    /// <summary>
    /// Current level of an item, looked up by its item id.
    /// </summary>
    static int Level(int itemId)
    {
        return ItemManager.instance.GetItem(itemId).Level;
    }

    // Every entry of the tables held at its top level.
    static void HoldAtTop(params IManager[] managers)
    {
        // Each entry is owned and raised to maxLevel × (rebornMaxCount + 1). For example, a max
        // level of 3 with one reborn gives 6.
        foreach (IManager manager in managers)
            foreach (IPayData data in manager.IData)
            {
                ItemManager.instance.AddItem(data.Iitem.itemId, 1);
                ItemManager.instance.UpgradeItemTo((ItemIDCustom)data.Iitem.itemId, data.getMaxLevel() * (data.getRebornMaxCount() + 1));
            }
    }

    [Fact]
    public void TheStartOpensTheRoleScreenOnceTheSdkIsUp()
    {
        PaymentTests.StartGame();
        Assert.True(Shown("UI/UIMain"));
        Assert.Same(UIManager.instance, AldeniaManager.instance.mUIInf);
        UIMain.Show(false);

        Assert.Equal("角色1", Text(MAIN + "Name"));
        Assert.Equal("勇敢的探险家", Text(MAIN + "Description"));
        Assert.Equal("grade_a", GameObject.Find(MAIN + "Grade").GetComponent<Image>().sprite.name);
        // Level 1 shows one star of three.
        Assert.Equal(new[] { true, false, false }, new[] { Shown(MAIN + "Stars/0"), Shown(MAIN + "Stars/1"), Shown(MAIN + "Stars/2") });
        // The third skill row shows only its info line.
        Assert.Equal(new[] { "攻击:", "攻击+10", "生命:", "生命+100", "攻击+20" },
            new[] { Text(MAIN + "Skills/Name0"), Text(MAIN + "Skills/Info0"), Text(MAIN + "Skills/Name1"), Text(MAIN + "Skills/Info1"), Text(MAIN + "Skills/Info2") });
        // The pet slot is empty because no pet is current.
        Assert.Equal("roleModel", UIModelShow.instance.m_role.m_model.transform.GetChild(0).name);
        Assert.Null(UIModelShow.instance.m_pet.m_model);
        // Owned: the upgrade block with its price, no unlock button.
        Assert.True(Shown(MAIN + "RoleUpgrade/RoleUpgrade"));
        Assert.Equal("1000金币", Text(MAIN + "RoleUpgrade/RoleUpgrade/Price"));
        Assert.False(Shown(MAIN + "RoleInfo"));
        Assert.False(Shown(MAIN + "Unlock/Unlock"));
        Assert.True(Shown(MAIN + "QuickUpgrade/QuickUpgrade"));
        // Four roles: four dots, the first one filled.
        List<Image> dots = UIMain.instance.m_postionPoint.m_listNode;
        Assert.Equal(4, dots.Count);
        Assert.Equal(new[] { "dot_fill", "dot_empty", "dot_empty", "dot_empty" }, dots.ConvertAll(dot => dot.sprite.name));
        Assert.Equal(-75f, dots[0].transform.localPosition.x);
        // The counter is 0 before the map is opened; starting a role raises it to 1.
        Assert.Equal(0, GameDataManager.getVali(G_DataType.UI_INFO_UIMAIN_NUMBER));
        // The broadcast and seven-day reward panels open together with the role screen.
        Assert.True(Shown("UI/UIBroadCast"));
        Assert.True(Shown("UI/SevenDayRewardUI"));
    }

    [Fact]
    public void ButtonsAndSwipesPageThroughTheRolesAndRedrawAllOfIt()
    {
        StartOnRoleScreen();
        // Roles 1 to 4 carry ids 100 to 103.
        Click(MAIN + "Next");
        Assert.Equal("角色2", Text(MAIN + "Name"));
        Assert.Equal("敏捷的射手", Text(MAIN + "Description"));
        Assert.Equal("生命+100", Text(MAIN + "Skills/Info0"));
        Assert.True(Shown(MAIN + "RoleInfo"));
        // Role 2 is the VIP offer's: its unlock button is the VIP one.
        Assert.True(Shown(MAIN + "UnlockVIP/Unlock"));
        Assert.False(Shown(MAIN + "Unlock"));
        Assert.Equal("6元", Text(MAIN + "UnlockVIP/Unlock/Price"));
        Assert.Equal("Default2D(Clone)", UIModelShow.instance.m_role.m_model.name);
        Assert.Equal("dot_fill", UIMain.instance.m_postionPoint.m_listNode[1].sprite.name);

        Vector2 center = new Vector2(360f, 640f);
        // A left swipe of 200 px pages forward to role 3. Four frames let the swipe register.
        Engine.Swipe(center, center + Vector2.left * 200f);
        Engine.Frames(4);
        Assert.Equal("角色3", Text(MAIN + "Name"));
        // A right swipe goes back to role 2. Two Previous clicks then go 2 → 1 → 4, so paging
        // wraps.
        Engine.Swipe(center, center + Vector2.right * 200f);
        Engine.Frames(4);
        Click(MAIN + "Previous");
        Click(MAIN + "Previous");
        Assert.Equal("角色4", Text(MAIN + "Name"));
        Assert.Equal("dot_fill", UIMain.instance.m_postionPoint.m_listNode[3].sprite.name);
    }

    [Fact]
    public void ASwipeBehindAPromptPagesNothing()
    {
        StartOnRoleScreen();
        Click(MAIN + "Next");
        // Start on the unowned role 2 opens a prompt; a swipe behind it must leave the role
        // unchanged.
        Click(MAIN + "Start");
        Engine.Swipe(new Vector2(360, 640), new Vector2(160, 640));
        Engine.Frames(4);
        Assert.Equal("角色2", Text(MAIN + "Name"));
    }

    [Fact]
    public void StartingWithAnOwnedRoleSavesItAndOpensTheMapUnlessItsModelIsMissing()
    {
        StartOnRoleScreen();
        // Owning item 102 makes role 3 owned, but its start raises a notice and keeps current role
        // 100.
        ItemManager.instance.AddItem(102, 1);
        Click(MAIN + "Next");
        Click(MAIN + "Next");
        Click(MAIN + "Start");
        Assert.Equal("角色3还未到场，是否通知角色3参加?", Text("UI/NoticeUI/Message"));
        Assert.True(Shown("UI/UIMain"));
        Assert.Equal(100, RoleManager.instance.ICurrentID);
        Click("UI/NoticeUI/Cancel");

        // Next twice goes 3 → 4 → 1, back to the owned role 100, whose start opens the map.
        Click(MAIN + "Next");
        Click(MAIN + "Next");
        Click(MAIN + "Start");
        Assert.True(Shown("UI/UIMap"));
        Assert.False(Shown("UI/UIMain"));
        Assert.False(Shown("UI/UIModelShow"));
        // The UI music stops and the start is saved to PlayerPrefs.
        Assert.False(MusicManager.instance.m_uiAudio.isPlaying);
        Assert.Equal(1, GameDataManager.getVali(G_DataType.UI_INFO_UIMAIN_NUMBER));
        Assert.Equal(100, RoleManager.instance.ICurrentID);
        Assert.Equal(100, PlayerPrefs.GetInt("roleCfg_current"));
    }

    [Fact]
    public void ARoleIsBoughtForCashCoinsOrDiamondsWhenItIsToBeUsed()
    {
        StartOnRoleScreen();
        Click(MAIN + "Next");
        Click(MAIN + "Start");
        Assert.Equal("当前角色未购买\n  是否花费6元购买？", Text("UI/UIUniversalView/Message"));
        Assert.Equal("购 买", Text("UI/UIUniversalView/OK"));
        Assert.Equal("icon_role2", GameObject.Find("UI/UIUniversalView/Icon").GetComponent<Image>().sprite.name);
        // OK plus a frame does not buy: the prompt stays open and role 101 is still not owned.
        Click("UI/UIUniversalView/OK");
        Engine.Frame();
        Assert.False(RoleManager.instance.getRoleAttr(101).isGet());
        Assert.True(Shown("UI/UIUniversalView"));
        // Declined: back to an owned role.
        Click("UI/UIUniversalView/Cancel");
        Assert.False(Shown("UI/UIUniversalView"));
        Assert.Equal("角色1", Text(MAIN + "Name"));

        ItemManager.instance.AddItem(ItemIDCustom.Coin, 1000);
        ItemManager.instance.AddItem(ItemIDCustom.Diamond, 20);
        // From role 1, two Previous clicks go 1 → 4 → 3. Role 3 (id 102) is priced in coins.
        Click(MAIN + "Previous");
        Click(MAIN + "Previous");
        Click(MAIN + "Start");
        Assert.Equal("您当前角色未购买,是否立即花费1000金币购买?", Text("UI/UIUniversalView/Message"));
        Click("UI/UIUniversalView/OK");
        Assert.False(Shown("UI/UIUniversalView"));
        Assert.True(RoleManager.instance.getRoleAttr(102).isGet());
        // Buying spends all 1000 coins.
        Assert.Equal(0, ItemManager.instance.GetItem(ItemIDCustom.Coin).Count);

        // Role 4 (id 103) is priced at 20 diamonds, which leaves none.
        Click(MAIN + "Next");
        Click(MAIN + "Start");
        Assert.Equal("您当前角色未购买,是否立即花费20钻石购买?", Text("UI/UIUniversalView/Message"));
        Click("UI/UIUniversalView/OK");
        Assert.True(RoleManager.instance.getRoleAttr(103).isGet());
        Assert.Equal(0, ItemManager.instance.GetItem(ItemIDCustom.Diamond).Count);
    }

    [Fact]
    public void TheShownRoleIsUnlockedUpgradedAndQuickUpgradedAndRedrawn()
    {
        StartOnRoleScreen();
        ItemManager.instance.AddItem(ItemIDCustom.Coin, 2000);
        ItemManager.instance.AddItem(ItemIDCustom.Diamond, 20);
        // Upgrading role 100 from level 1 to 2 redraws its skill, adds a star and plays the
        // upgrade effect and animation.
        Click(MAIN + "RoleUpgrade/RoleUpgrade");
        Assert.Equal(2, Level(100));
        Assert.Equal("攻击+20", Text(MAIN + "Skills/Info0"));
        Assert.True(Shown(MAIN + "Stars/1"));
        Assert.True(UIModelShow.instance.m_effectUpgrade.isPlaying);
        Assert.Contains("upgrade", UIModelShow.instance.m_role.m_model.GetComponentInChildren<Animator>().played);

        // The quick upgrade reaches level 3, the maximum. It hides the quick button and the third
        // skill row and turns the upgrade button into a disabled max icon.
        Click(MAIN + "QuickUpgrade/QuickUpgrade");
        Assert.Equal(3, Level(100));
        Assert.False(Shown(MAIN + "QuickUpgrade/QuickUpgrade"));
        Assert.False(Shown(MAIN + "Skills/Info2"));
        Assert.False(GameObject.Find(MAIN + "RoleUpgrade/RoleUpgrade").GetComponent<Button>().interactable);
        Assert.Equal("icon_upgrade_max", GameObject.Find(MAIN + "RoleUpgrade/RoleUpgrade").GetComponent<Image>().sprite.name);
        // Called directly at the maximum, the handler only shows an alert, and the level stays 3.
        UIMain.instance.OnClickRoleUpgrade();
        Assert.Equal("角色已满级!", Text("UI/AlertTip"));
        Assert.Equal(3, Level(100));

        Click(MAIN + "Next");
        Click(MAIN + "Next");
        // Unlocking role 3 (id 102) owns it at level 1 and hides the unlock button.
        Click(MAIN + "Unlock/Unlock");
        Assert.True(RoleManager.instance.getRoleAttr(102).isGet());
        Assert.Equal(1, Level(102));
        Assert.False(Shown(MAIN + "Unlock/Unlock"));
    }

    [Fact]
    public void TheRoleScreenLeadsToTheOtherScreens()
    {
        StartOnRoleScreen();
        // Each row pairs a button path under the role screen with the screen it opens.
        string[,] screens = {
            { "Bottom/Pet", "UIPet" }, { "Bottom/Equipment", "EquipmentUI" }, { "Hat", "UIHat" }, { "Bottom/Backpack", "UIBackpack" },
            { "Bottom/Companion", "UICompanionMain" }, { "Activity", "UIActivity" }, { "Close", "SelectModelUI" } };
        for (int i = 0; i < screens.GetLength(0); i++)
        {
            Click(MAIN + screens[i, 0]);
            Assert.True(Shown("UI/" + screens[i, 1]), screens[i, 1]);
            Assert.False(Shown("UI/UIMain"), screens[i, 1]);
            // The counter reads 2 once the activity screen opens.
            if (screens[i, 1] == "UIActivity") Assert.Equal(2, GameDataManager.getVali(G_DataType.UI_INFO_UIMAIN_NUMBER));
            // The first five lead back to the role screen by their Back button.
            if (i < 5)
            {
                Click("UI/" + screens[i, 1] + "/Back");
                Assert.False(Shown("UI/" + screens[i, 1]), screens[i, 1]);
                Assert.True(Shown("UI/UIMain"), screens[i, 1]);
            }
            else UIMain.Show(false);
        }
        Click(MAIN + "Ship");
        Assert.True(Shown("UI/UIShip"));
    }

    [Fact]
    public void ACountChangeRedrawsTheBottomButtons()
    {
        StartOnRoleScreen();
        Assert.False(Shown(MAIN + "Bottom/Backpack/Flag"));
        // A coin count change alone shows the backpack and equipment flags, without any paging;
        // the pet flag stays hidden.
        ItemManager.instance.AddItem(ItemIDCustom.Coin, 1000);
        Assert.True(Shown(MAIN + "Bottom/Backpack/Flag"));
        Assert.True(Shown(MAIN + "Bottom/Equipment/Flag"));
        Assert.False(Shown(MAIN + "Bottom/Pet/Flag"));
    }

    [Fact]
    public void TheBottomButtonsShowTheirStateAndOneHintThatStaysAfterPaging()
    {
        PaymentTests.StartGame();
        // Pet 31 is owned at level 1 and made current, so the pet button shows its icon and model.
        ItemManager.instance.AddItem(31, 1);
        ItemManager.instance.UpgradeItemTo(ItemIDCustom.Pet1, 1);
        PetManager.instance.ICurrentID = 31;
        ItemManager.instance.AddItem(ItemIDCustom.Coin, 1000);
        UIMain.Show(false);
        // Pet: current and upgradable with coins; backpack and equipment: to unlock with coins; companion: diamonds only.
        Assert.True(Shown(MAIN + "Bottom/Pet/NormalUpgrade"));
        Assert.Equal("icon_pet1", GameObject.Find(MAIN + "Bottom/Pet/Item").GetComponent<Image>().sprite.name);
        Assert.Equal("bottom_on", GameObject.Find(MAIN + "Bottom/Backpack").GetComponent<Image>().sprite.name);
        Assert.False(Shown(MAIN + "Bottom/Companion/Flag"));
        Assert.False(Shown(MAIN + "Bottom/Companion/Item"));
        Assert.Equal("petModel", UIModelShow.instance.m_pet.m_model.transform.GetChild(0).name);
        string[] hinted = { "Backpack", "Equipment" };
        for (int page = 0; page < 2; page++)
        {
            // Exactly one of backpack and equipment shows its hint, playing its Default animation,
            // on each of the first two pages.
            string hint = Assert.Single(System.Array.FindAll(hinted, name => Shown(MAIN + "Bottom/" + name + "/Tips")));
            Assert.Contains("Default", GameObject.Find(MAIN + "Bottom/" + hint).GetComponent<Animator>().played);
            Assert.False(Shown(MAIN + "Bottom/Pet/Upgrade"));
            Click(MAIN + "Next");
        }
    }

    [Fact]
    public void ThePromotionPanelSellsTheStepItShowsAndRedrawsOnUpgrade()
    {
        // Everything is held at its top level but the pet, at the top of its first reborn cycle.
        PaymentTests.StartGame();
        HoldAtTop(RoleManager.instance, EquipmentManage.instance, BackpackManager.instance, CompanionManager.instance);
        ItemManager.instance.AddItem(31, 1);
        // The pet at level 2 is the only item left to promote, so init shows the pet with a reborn
        // step priced at 1000 coins.
        ItemManager.instance.UpgradeItemTo(ItemIDCustom.Pet1, 2);
        ItemManager.instance.AddItem(ItemIDCustom.Coin, 1000);
        ItemManager.instance.AddItem(ItemIDCustom.Diamond, 20);
        UIManager.instance.ShowPanel("UIPush");
        UIPushHelper push = GameObject.Find("UI/UIPush").GetComponent<UIPushHelper>();
        push.init();
        Assert.Equal("petModel", push.m_model.m_model.transform.GetChild(0).name);
        Assert.Equal("1000金币", Text("UI/UIPush/Buy/Price"));
        Assert.Equal("icon_reborn", GameObject.Find("UI/UIPush/Buy").GetComponent<Image>().sprite.name);

        // Buying raises the pet to level 3. The next step costs 20 diamonds, and the panel redraws
        // with two property lines.
        Click("UI/UIPush/Buy");
        Assert.Equal(3, Level(31));
        Assert.Equal("20钻石", Text("UI/UIPush/Buy/Price"));
        Assert.Equal("攻击:攻击+40", Text("UI/UIPush/Property2/0"));
        Assert.False(Shown("UI/UIPush/Property4"));

        // At level 4 nothing is left to sell, so no price is shown.
        Click("UI/UIPush/Buy");
        Assert.Equal(4, Level(31));
        // Maxed: nothing left to sell, so the current role is shown.
        Assert.Equal("roleModel", push.m_model.m_model.transform.GetChild(0).name);
        Assert.False(Shown("UI/UIPush/Buy/Price"));
    }

    [Fact]
    public void ThePromotionPanelShowsTheWeaponsFourLinesAndItsPrice()
    {
        PaymentTests.StartGame();
        // Everything but equipment is held at top, so the panel offers the weapon with its four
        // property lines.
        HoldAtTop(RoleManager.instance, BackpackManager.instance, CompanionManager.instance, PetManager.instance);
        UIManager.instance.ShowPanel("UIPush");
        GameObject.Find("UI/UIPush").GetComponent<UIPushHelper>().init();
        Assert.Equal(new[] { "攻击:攻击+20", "生命:生命+200", "暴击:暴击+2%", "射程:射程+10" }, new[] {
            Text("UI/UIPush/Property4/0"), Text("UI/UIPush/Property4/1"), Text("UI/UIPush/Property4/2"), Text("UI/UIPush/Property4/3") });
        Assert.Equal("1000金币", Text("UI/UIPush/Buy/Price"));
    }

    [Fact]
    public void RewardCellsCountLabelsAndThePoolDrawAndKeepTheirObjects()
    {
        PaymentTests.StartGame();
        GameObject cell = new GameObject("cell");
        RewardItemUI reward = cell.AddComponent<RewardItemUI>();
        reward.m_labNum = cell.AddComponent<Text>();
        reward.m_icon = new GameObject("icon").AddComponent<Image>();
        reward.m_image = new GameObject("image").AddComponent<Image>();
        reward.m_other = new GameObject("other");
        Sprite frame = Resources.Load<Sprite>("Sprites/frame");
        // A cloned coin item with count 5 and format "X{0}" gives "X5"; the extra object is
        // hidden.
        reward.init(ItemManager.instance.CloneItem(2, 5), "X{0}", false, frame);
        Assert.Equal("X5", reward.m_labNum.text);
        Assert.Equal("icon_coin", reward.m_icon.sprite.name);
        Assert.False(reward.m_other.activeSelf);
        // Initialising by id 1 with count 70 shows a diamond icon and applies the frame sprite,
        // without giving the player any item 1.
        reward.init(1, 70, "{0}", true);
        Assert.Equal("70", reward.m_labNum.text);
        Assert.Equal("icon_diamond", reward.m_icon.sprite.name);
        Assert.Same(frame, reward.m_image.sprite);
        Assert.Equal(0, ItemManager.instance.GetItem(1).Count);

        GameObject label = new GameObject("label");
        label.SetActive(false);
        ItemListener listener = label.AddComponent<ItemListener>();
        // The listener is set up while inactive and only updates its label while active.
        listener.init(ItemIDCustom.Coin, label.AddComponent<Text>());
        label.SetActive(true);
        ItemManager.instance.AddItem(ItemIDCustom.Coin, 300);
        Assert.Equal("300", listener.m_labelNumber.text);
        label.SetActive(false);
        // While inactive, a further coin is not shown, so the label keeps 300.
        ItemManager.instance.AddItem(ItemIDCustom.Coin, 1);
        Assert.Equal("300", listener.m_labelNumber.text);

        UIBufferHelper pool = new GameObject("pool").AddComponent<UIBufferHelper>();
        GameObject key = new GameObject("key");
        // The object is deactivated and collected under the key.
        pool.DestroyObject(cell, key);
        Assert.False(cell.activeSelf);
        // With a 0.1 s delay the label joins the pool only after frames pass. After four frames
        // both objects are in the list, in order.
        pool.DestroyObject(label, key, 0.1f);
        Assert.Single(UIBufferHelper.getListPoor(key));
        Engine.Frames(4);
        Assert.Equal(new[] { cell, label }, UIBufferHelper.getListPoor(key));
    }
}
