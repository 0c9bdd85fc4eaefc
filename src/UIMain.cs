/*
 * Drives the role-selection main panel. Show opens the model view and broadcast bar, then init
 * picks which role to display and Refresh repaints every part of the panel from that choice. The
 * one piece of state all steps share is m_roleIndex, a show index: navigation cycles it through
 * 1..role count, and 0 is handled as a separate package case. The m_roleAttr property fetches the
 * role data again whenever that index changes, so every refresh step reads the role now selected.
 * Prev/next touches and clicks change the index and refresh with tweens, and item events refresh
 * the panel while it is enabled. Start and activity actions first pass through checkRoleAvailable,
 * which either offers a purchase or saves the role and then continues.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ItemID = ItemIDCustom;


public class UIMain : MonoBehaviour
{

    public const string c_name = "UIMain";

    /// <summary>
    /// Assigned in Awake. The static Show reaches the panel through it right after ShowPanelPoor,
    /// so the panel object must have awoken by then or Show throws.
    /// </summary>
    public static UIMain instance;

    public Text m_labelRoleDescription;

    /// <summary>
    /// 等级image标签
    /// </summary>
    public Image m_labelGradeSprite;

    /// <summary>
    /// 角色属性
    /// </summary>
    private RoleAttr _roleAttr;

    /// <summary>
    /// 角色等级星星
    /// </summary>
    public UILevelStar m_roleBlood;

    /// <summary>
    /// 角色名字
    /// </summary>
    public Text m_labelName;

    public GameObject m_objectUnlockVIP;

    /// <summary>
    /// 角色解锁
    /// </summary>
    public GameObject m_objectUnlock;

    /// <summary>
    /// 角色解锁按钮
    /// </summary>
    public ButtonPayConfig m_buttonRoleUnlock;

    /// <summary>
    /// VIP角色解锁按钮
    /// </summary>
    public ButtonPayConfig m_buttonRoleUnlockVIP;

    /// <summary>
    /// 解锁图标
    /// </summary>
    public string m_stringUnlock;

    /// <summary>
    /// 升级图标
    /// </summary>
    public GameObject m_objectUpgrade;

    /// <summary>
    /// 快速升级按钮
    /// </summary>
    public ButtonPayConfig m_buttonQuickUpgrade;

    /// <summary>
    /// 快速升级图标
    /// </summary>
    public string m_stringQuickUpgrade;

    /// <summary>
    /// 满级图标
    /// </summary>
    public string m_stringMax;

    /// <summary>
    /// 升级按钮
    /// </summary>
    public ButtonPayConfig m_buttonRoleUpgrade;

    /// <summary>
    /// 未满级
    /// </summary>
    public string m_stringUpgrade;

    /// <summary>
    /// 满级
    /// </summary>
    public string m_stringUpgradeMax;

    /// <summary>
    /// VIP按钮
    /// </summary>
    public GameObject m_objectVIP;
    /// <summary>
    /// 角色解锁状态 
    /// </summary>
    public GameObject m_objectRoleInfo;
    /// <summary>
    /// 角色解锁且角色升级状态
    /// </summary>
    public GameObject m_objectRoleUpgrade;
    /// <summary>
    /// 更新信息UI
    /// </summary>
    public List<Text> m_skillInfos;
    /// <summary>
    /// 更新信息UI名称
    /// </summary>
    public List<Text> m_skillName;



    /// <summary>
    /// Item of the selected role. It is read through m_roleAttr, so it always follows m_roleIndex.
    /// </summary>
    private Item m_roleItem
    {
        get
        {
            return this.m_roleAttr.Iitem;
        }
    }

    private RoleAttr m_roleAttr
    {
        get
        {
            // Lazy cache. After a change of m_roleIndex (e.g. 2 → 3 in OnClickNextRole) the cached
            // showIndex no longer matches, so the next read looks the role up again; otherwise the
            // cached object is reused.
            if (this._roleAttr == null || this._roleAttr.showIndex != m_roleIndex)
            {
                this._roleAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_roleIndex);
            }

            return this._roleAttr;
        }
    }



    private UIModelShow m_model
    {
        get
        {
            return UIModelShow.instance;
        }
    }

    /// <summary>
    /// Show index of the displayed role. Navigation keeps it within 1..role count, while
    /// RepeatRefreshRoleModel and checkRoleAvailable treat 0 as the package case.
    /// </summary>
    private int m_roleIndex = 1;

    public UIMainBottomButton m_buttonBottomCompanion;

    public UIMainBottomButton m_buttonBottomBackpack;

    public UIMainBottomButton m_buttonBottomPet;

    public UIMainBottomButton m_buttonBottomEquipment;

    public List<TweenPosition> m_listAnimator;

    public UIPositionPoint m_postionPoint;

    public List<TweenPop> m_listPopEnable;

    public TweenPosition m_tweenPositionEnable;

    /// <summary>
    /// 展示页面
    /// </summary>
	public static void Show(bool isShowUnlock = true)
    {
        // The order matters. The panel is shown before its instance is used, the broadcast bar is
        // raised on top after the panel appears, and OnEnablef restarts the entrance tweens before
        // init fills in the data.
        UIModelShow.Show();
        UIBroadCast.Show(-1);
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);

        UIBroadCast.instance.setToTop();
        UIMain.instance.OnEnablef();
        UIMain.instance.init(isShowUnlock);
        SevenDayRewardUI.Show();
    }

    /// <summary>
    /// Registers the two item event handlers that OnDestroy removes, and hands the previous/next
    /// role handlers to GameHelper's touch listener.
    /// </summary>
    public void Awake()
    {
        UIMain.instance = this;

        GameEventDispatcher.addListener("ItemUpgradeEvent", this.OnItemUpgradeEvent);
        GameEventDispatcher.addListener("ItemCountChangeEvent", this.OnItemCountChangeEvent);

        GameHelper.addTouchListener(this, OnClickPreviousRole, OnClickNextRole);
    }

    private void init(bool isShowUnlock = true)
    {
		// With isShowUnlock set, about half the opens (a roll below 0.5) land on a random role
		// from the unlockable list; if that list is empty, the index keeps its old value. Every
		// other open, including every one with isShowUnlock false, lands on the role currently in
		// use.
		if (isShowUnlock && Random.Range(0f, 1f) < 0.5f)
        {
			List<IPayData> listAvailable = GameHelper.getListAvailableUnlock(RoleManager.instance);
			if (listAvailable.Count > 0)
			{
				m_roleIndex = (listAvailable[Random.Range(0, listAvailable.Count)]as RoleAttr).showIndex;
			}
		}
		else
		{
			m_roleIndex = (GameHelper.getDataCurrent(RoleManager.instance)as RoleAttr).showIndex;
		}


		// Resets the stored UI flag to 0 on open. StartGame later sets 1 and OnClickActivity sets
		// 2.
		GameDataManager.setVal(G_DataType.UI_INFO_UIMAIN_NUMBER,0);
        this.Refresh();
    }

    /// <summary>
    /// Repaints the whole panel for m_roleIndex. isModel false skips rebuilding the model view;
    /// OnItemUpgradeEvent passes false and then plays its effects on the model already shown.
    /// </summary>
    private void Refresh(bool isPlayAnimation = false, bool isModel = true)
    {
        this.StopCoroutine("RefreshAnimation1");

        if(isPlayAnimation)
        {
            // The animated path also restarts the tweens.
            this.RefreshAnimation();
        }
        {
            this.RefreshSkillInfo();
            this.RefreshRoleInfo();
            this.RefreshRoleInfoUpgrade();
        }
        
        if(isModel) this.RepeatRefreshRoleModel();

        this.RefreshButtonUnlockQuickUpgrade();
        this.RefreshRoleButtonUpgrade();
        this.RefreshBottomButton();
        this.RefreshNodes();
    }

    private void RefreshNodes()
    {
        // The position indicator takes a 0-based index, hence m_roleIndex - 1: with 5 roles and
        // index 3, point 2 of 5 is marked.
        this.m_postionPoint.init(m_roleIndex - 1, RoleManager.instance.getRoleCount());
    }

    private void RefreshAnimation()
    {
        foreach (TweenPosition tween in this.m_listAnimator)
        {
            tween.init();
        }
    }

    /// <summary>
    /// Maps a manager's current item to a button state. With nothing in use, the state is Equiped
    /// if either availability list has entries, else Unequiped. With an item in use, it is Upgrade
    /// when isUpgradeDontPay holds, else Normal. Both fields are assigned on every branch, so the
    /// value is fully set before it is returned.
    /// </summary>
    private UIMainBottomButtonData getBottomButtonData(IManager manager)
    {
        UIMainBottomButtonData data;
        IPayData payData = GameHelper.getDataCurrent(manager);

        if (payData == null)
        {
            if (GameHelper.getListAvailabeleUnlockDontPay(manager).Count > 0 || GameHelper.getListAvailableUpgrade(manager).Count > 0)
            {
                data.type = UIMainBottomButtonType.Equiped;
            }
            else
            {
                data.type = UIMainBottomButtonType.Unequiped;
            }
            data.item = null;
        }
        else
        {
            if (GameHelper.isUpgradeDontPay(payData))
            {
                data.type = UIMainBottomButtonType.Upgrade;
            }
            else
            {
                data.type = UIMainBottomButtonType.Normal;
            }
            data.item = payData;
        }
        return data;
    }

    private void RefreshBottomButton()
    {
        // 伙伴
        this.m_buttonBottomCompanion.init(delegate ()
        {
            // Companions can have several current entries. Unlike the other three buttons, this
            // one strips null entries and shows one entry chosen at random.
            UIMainBottomButtonData data;

            if (GameHelper.isEmptyCurrents(CompanionManager.instance))
            {
                if (GameHelper.getListAvailabeleUnlockDontPay(CompanionManager.instance).Count > 0)
                {
                    data.type = UIMainBottomButtonType.Equiped;
                }
                else
                {
                    data.type = UIMainBottomButtonType.Unequiped;
                }
                data.item = null;
            }
            else
            {
                List<IPayData> list = GameHelper.getDataCurrents(CompanionManager.instance);

                // 防止出现Null
                for (int i = 0; i < list.Count;)
                {
                    // The index advances only when nothing is removed, because RemoveAt shifts the
                    // next entry into slot i. For example, [A, null, null, B] removes at 1 twice
                    // and ends as [A, B].
                    if (list[i] == null)
                    {
                        list.RemoveAt(i);
                    }
                    else
                    {
                        ++i;
                    }
                }

                // The int overload of Random.Range excludes its upper bound, so the pick is
                // 0..Count-1. With two entries, each is shown about half the time.
                int index = UnityEngine.Random.Range(0, list.Count);
                if (GameHelper.isUpgradeDontPay(list[index]))
                {
                    data.type = UIMainBottomButtonType.Upgrade;
                }
                else
                {
                    data.type = UIMainBottomButtonType.Normal;
                }
                data.item = list[index];
            }

            return data;
        }
        );

        // 背包
        this.m_buttonBottomBackpack.init(delegate ()
        {
            return getBottomButtonData(BackpackManager.instance);
        }
        );

        // 武器
        this.m_buttonBottomEquipment.init(delegate ()
        {
            return getBottomButtonData(EquipmentManage.instance);
        }
        );

        // 小白
        this.m_buttonBottomPet.init(delegate ()
        {
            return getBottomButtonData(PetManager.instance);
        }
        );

        // The buttons' refresh clears their hint, so it is chosen again.
        this.RefreshButtonTips();
    }

    /// <summary>
    /// At most one button gets a hint. A random button whose pay state is EQUIP gets the equip hint
    /// first; only when there is none does a random UPGRADE button get the upgrade hint.
    /// </summary>
    private void RefreshButtonTips()
    {
        // buttons and dealReasons are parallel arrays: entry i of each belongs to the same
        // manager, so their orders must stay matched.
        UIMainBottomButton[] buttons = new UIMainBottomButton[] { this.m_buttonBottomBackpack, this.m_buttonBottomEquipment, this.m_buttonBottomCompanion, this.m_buttonBottomPet };
        DealReason[] dealReasons = new DealReason[] {
            GameHelper.getDataCurrentPayState(BackpackManager.instance),
            GameHelper.getDataCurrentPayState(EquipmentManage.instance),
            GameHelper.getDataCurrentsPayState(CompanionManager.instance),
            GameHelper.getDataCurrentPayState(PetManager.instance)
        };

        List<UIMainBottomButton> equipButtons = new List<UIMainBottomButton>();
        List<UIMainBottomButton> upgradeButtons = new List<UIMainBottomButton>();


        // 用来分类放置升级的还是可以装备的
        for (int i = 0; i < dealReasons.Length; ++i)
        {
            // Any pay state other than EQUIP or UPGRADE puts the button in neither list, so it
            // keeps the cleared hint left by its init.
            switch (dealReasons[i])
            {
                case DealReason.EQUIP:
                    equipButtons.Add(buttons[i]);
                    break;
                case DealReason.UPGRADE:
                    upgradeButtons.Add(buttons[i]);
                    break;
            }
        }

        if (equipButtons.Count > 0)
        {
            equipButtons[UnityEngine.Random.Range(0, equipButtons.Count)].setFlags(DealReason.EQUIP);
        }
        else if (upgradeButtons.Count > 0)
        {
            upgradeButtons[UnityEngine.Random.Range(0, upgradeButtons.Count)].setFlags(DealReason.UPGRADE);
        }
    }

    private void RefreshRoleButtonUpgrade()
    {
        // Configures the button with the pay config for the role's current level. The last
        // argument is the number of levels left, e.g. max 10 at level 7 passes 3, and the delegate
        // returns true until the role reaches max level.
        this.m_buttonRoleUpgrade.init(this.m_roleAttr.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(this.m_roleAttr)), delegate ()
        {
            return !GameHelper.isMaxLevel(m_roleAttr);
        }
        , this.m_stringUpgrade, this.m_stringUpgradeMax, TypeButtonPay.UPGRADETYPE_ROLE, this.m_roleAttr.getMaxLevel() - GameHelper.getLevel(this.m_roleAttr));
    }

    /// <summary>
    /// 刷新角色信息---升级状态
    /// </summary>
    public void RefreshRoleInfoUpgrade()
    {
        // The role item's count picks the block: a count of 0 or less shows the info block, and
        // any higher count shows the upgrade block. Exactly one of the two is active.
        this.m_objectRoleInfo.SetActive(this.m_roleItem.Count <= 0);
        this.m_objectRoleUpgrade.SetActive(this.m_roleItem.Count > 0);
    }

    /// <summary>
    /// 刷新技能
    /// </summary>
    public void RefreshSkillInfo()
    {
        // Property slots 0 and 1 at the current level fill the first two lines. descList[0] goes
        // to the name label with a colon appended, and descList[1] goes to the info text.
        AdditionItem tempSkillInfo = AdditionManager.instance.GetAddition(this.m_roleAttr.getPropertyDataByLevel(GameHelper.getLevel(this.m_roleAttr), 0));
        this.m_skillInfos[0].text = tempSkillInfo.descList[1];
        this.m_skillName[0].text = tempSkillInfo.descList[0] + ":";

        tempSkillInfo = AdditionManager.instance.GetAddition(this.m_roleAttr.getPropertyDataByLevel(GameHelper.getLevel(this.m_roleAttr), 1));
        this.m_skillInfos[1].text = tempSkillInfo.descList[1];
        this.m_skillName[1].text = tempSkillInfo.descList[0] + ":";

        // The third line previews property slot 0 at the next level. It is hidden once the item
        // level reaches maxLevel, where there is no next level.
        if (this.m_roleItem.Level < this.m_roleAttr.maxLevel)
        {
            this.m_skillInfos[2].gameObject.SetActive(true);
            tempSkillInfo = AdditionManager.instance.GetAddition(this.m_roleAttr.getPropertyDataByLevel(GameHelper.getLevel(this.m_roleAttr) + 1, 0));
            this.m_skillInfos[2].text = tempSkillInfo.descList[1];
        }
        else
        {
            this.m_skillInfos[2].gameObject.SetActive(false);
        }
    }

    private void RefreshButtonUnlockQuickUpgrade()
    {
        VipMessage message = VIPManager.getBuyMessage();
        // vipRole is true only when a VIP offer exists, is bound to this role, and the role is
        // either not yet isGet or below the offer's bound level. With bound level 5, a role at
        // level 3 gives true and one at level 5 gives false.
        bool vipRole = message != null ? message.bindItemId == this.m_roleAttr.itemID && (!this.m_roleAttr.isGet() || GameHelper.getLevel(this.m_roleAttr) < message.bindItemLevel) : false;

        this.m_objectUnlock.SetActive(!vipRole);
        this.m_objectUpgrade.SetActive(!vipRole);
        this.m_objectUnlockVIP.SetActive(vipRole);
        this.m_objectVIP.SetActive(vipRole);

        // Each pay button receives a condition delegate. The two unlock buttons test !isGet(), and
        // quick upgrade tests isGet() and below max level.
        this.m_buttonRoleUnlock.init(this.m_roleAttr.getPayConfigIDUnlock(), delegate () {
            return !this.m_roleAttr.isGet();
        }
        , this.m_stringUnlock, null, TypeButtonPay.UPGRADETYPE_UNLOCK);

        this.m_buttonRoleUnlockVIP.init(this.m_roleAttr.getPayConfigIDUnlock(), delegate () {
            return !this.m_roleAttr.isGet();
        }
        , this.m_stringUnlock, null, TypeButtonPay.UPGRADETYPE_UNLOCK);

        this.m_buttonQuickUpgrade.init(this.m_roleAttr.getPayConfigIDQuickUpgrade(), delegate () {
            return this.m_roleAttr.isGet() && !GameHelper.isMaxLevel(this.m_roleAttr);
        }
        , this.m_stringQuickUpgrade, null, TypeButtonPay.UPGRADETYPE_QUICK);
    }

    public void RefreshRoleInfo()
    {
        this.m_labelRoleDescription.text = this.m_roleItem.description;
        // 刷新品质等级Image
        ImageUtil.SetSprite(this.m_labelGradeSprite, this.m_roleAttr.gradeSpriteName);
        // Stars use at least the role's minimum level, e.g. item level 0 with minimum 1 shows 1.
        this.m_roleBlood.init(Mathf.Max(this.m_roleAttr.getMinLevel(), this.m_roleItem.Level));
        this.m_labelName.text = this.m_roleItem.name;
    }

    /// <summary>
    /// Unity calls this only through Show, because it is not named OnEnable. It restarts the
    /// entrance tweens each time the panel is shown.
    /// </summary>
    public void OnEnablef()
    {
        this.m_tweenPositionEnable.init();

        foreach (TweenPop tween in this.m_listPopEnable)
        {
            tween.init();
        }
    }

    /// <summary>
    /// Removes the two listeners added in Awake, so the dispatcher no longer calls into this
    /// destroyed component.
    /// </summary>
    public void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", this.OnItemUpgradeEvent);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", this.OnItemCountChangeEvent);
    }

    private void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        // Ignored while the panel is hidden. The buttons are rebuilt anyway the next time Show
        // runs init and Refresh.
        if (!GameHelper.isOnEnable(this)) return;

        this.RefreshBottomButton();
    }

    /// <summary>
    /// 角色升级回调
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="evt"></param>
    public void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        if (!GameHelper.isOnEnable(this)) return;

        // The cast assumes only ItemUpgradeEvent objects arrive under this event name; any other
        // type would throw InvalidCastException.
        ItemUpgradeEvent upgradeEvt = (ItemUpgradeEvent)evt;

        // 当前角色
        if (upgradeEvt.itemId == this.m_roleItem.itemId)
        {
            // Upgrades of other items are ignored. For the shown role, the panel refreshes without
            // rebuilding the model, and then the upgrade effect and animation play on it.
            this.Refresh(false, false);

            // 播放升级动画
            m_model.PlayRoleUpgradeEffect();
            m_model.playUpgradeAnimation();
        }
    }

    public void OnClose()
    {
        this.close(SelectModelUI.Show);
    }

    /// <summary>
    /// Hides the panel and the model view. The broadcast bar stays up when isStopBroadCast is
    /// false, and the callback opens the next screen only after the hiding.
    /// </summary>
    private void close(CallBack_Void callback, bool isStopBroadCast = true)
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        UIModelShow.Hide();

        if (isStopBroadCast) UIBroadCast.Hide();

        if (callback != null)
        {
            callback();
        }
    }

    public void OnClickPreviousRole()
    {
        int roleNumber = RoleManager.instance.getRoleCount();
        // Steps back with wrap-around on the 1-based index: shift to 0-based, add roleNumber to
        // avoid a negative remainder, then shift back. With 5 roles, 1 → (1-2+5)%5+1 = 5 and 3 →
        // 2.
        this.m_roleIndex = (this.m_roleIndex - 2 + roleNumber) % roleNumber + 1;
        MusicManager.instance.PlayChangePage();
        Refresh(isPlayAnimation: true);
    }

    public void OnClickNextRole()
    {
        int roleNumber = RoleManager.instance.getRoleCount();
        // Steps forward with wrap-around: with 5 roles, 5 → 5%5+1 = 1 and 2 → 3.
        this.m_roleIndex = (this.m_roleIndex % roleNumber) + 1;
        Refresh(isPlayAnimation: true);
    }

    /// <summary>
    /// 获取包装角色ID 
    /// </summary>
    /// <returns></returns>
    private int getPackageItemID()
    {
        return CallsManager.instance.getZXJPackage();
    }

    /// <summary>
    /// 是否有包装角色
    /// </summary>
    /// <returns></returns>
    private bool isGetPackage()
    {
        return CallsManager.instance.isZXJPackage();
    }


    /// <summary>
    /// 刷新角色模型
    /// </summary>
    public void RepeatRefreshRoleModel()
    {
        // Index 0 shows the package item alone. Any other index shows the role together with the
        // current pet's item when a pet is in use, or with null otherwise.
        if (this.m_roleIndex == 0)
        {
            this.m_model.init(ItemManager.instance.GetItem(getPackageItemID()));
        }
        else
        {
            Item petItem = null;
            if (!GameHelper.isEmptyCurrent(PetManager.instance))
            {
                IPayData petRoleData = GameHelper.getDataCurrent(PetManager.instance);
                petItem = petRoleData.Iitem;
            }
            this.m_model.init(this.m_roleAttr.Iitem, petItem);
        }
    }

    public void OnClickStartGame()
    {
        DebugLog.SendButtonLog(ButtonID.选人界面开始游戏按钮,"");
        // StartGame runs only after checkRoleAvailable finds the role owned and its model present.
        this.checkRoleAvailable(StartGame);
    }

    private void StartGame()
    {
        MusicManager.instance.StopUIAudio();
        // close(null) hides the panel, model and broadcast bar without opening another screen,
        // because the map is shown right after.
        this.close(null);
        GameDataManager.setVal(G_DataType.UI_INFO_UIMAIN_NUMBER,1);
        UIMapManager.instance.ShowMap();
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "开始冒险按钮", "");
    }

    /// <summary>
    /// 保存角色UI信息
    /// </summary>
    private void SaveRoleUIData()
    {
        // Makes the shown role the current one and persists it. checkRoleAvailable calls this just
        // before its continuation, so the choice is stored before the next screen opens.
        RoleManager.instance.ICurrentID = m_roleAttr.Iitem.itemId;
        DataController.instance.SaveGameData();
    }

    /// <summary>
    /// 检查角色模型
    /// </summary>
    /// <param name="mCurRoleID"></param>
    /// <returns></returns>
    private bool CheckRoleModel(int mCurRoleID)
    {
        Item tempItem = ItemManager.instance.GetItem(mCurRoleID);
        RoleAttr roleAttr = RoleManager.instance.getRoleAttr(mCurRoleID);
        // Only items tagged "role" are checked. When no model exists for the role's item ID, a
        // notice is shown and false stops the caller from continuing.
        if (tempItem.tag == "role" && !GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.ROLE).HasModel(roleAttr.itemID))
        {
            HowinLog.Error(("提示下载人物"));
            NoticeUI.Show(tempItem.name + "还未到场，是否通知" + tempItem.name + "参加?", OnConfirmDownloadRoleCallBack);
            return false;
        }
        return true;
    }

    private void OnConfirmDownloadRoleCallBack(bool result)
    {
        if (result)
        {
        }
    }

    public void OnClickEvents()
    {
        DebugLog.SendButtonLog(ButtonID.选人界面开始游戏按钮,"");
        this.checkRoleAvailable(delegate ()
        {
        }
        );
    }

    /// <summary>
    /// Gate for actions that need a usable role. Index 0 only logs and never runs call. An unowned
    /// role leads to a purchase prompt instead. An owned role with a model is saved, and then call
    /// runs.
    /// </summary>
    public void checkRoleAvailable(CallBack_Void call)
    {
        if (this.m_roleIndex == 0)
        {
            HowinLog.Log("人物大礼包");
        }
        else
        {
            if (!this.m_roleAttr.isGet())
            {
                // 未购买
                PayConfigItem payConfig = PayConfigManager.getPayConfig(m_roleAttr.getPayConfigIDUnlock());

                {
                    // 只有人民币
                    if (GameHelper.isOnlyMoney(payConfig))
                    {
                        // Money-only configs prompt with the money price. Either answer goes to
                        // callback_buyRole.
                        UIUniversalView.Show("提 示", "当前角色未购买\n  是否花费" + payConfig.priceInMoney + "元购买？", m_roleAttr.Iitem.spriteName, "购 买", null,this.callback_buyRole);
                    }
                    else
                    {
                        Item coinItem = ItemManager.instance.GetItem(ItemID.Coin);
                        Item diamondItem = ItemManager.instance.GetItem(ItemID.Diamond);

                        // Coin is offered before diamond, and each needs enough balance and a
                        // non-zero price; a coin price of 0 falls through to the diamond check.
                        // When neither can be afforded, the pay flow starts directly.
                        if (coinItem.Count >= payConfig.priceInCoin && payConfig.priceInCoin != 0)
                        {
                            UIUniversalView.Show("提 示", "您当前角色未购买,是否立即花费" + payConfig.priceInCoin + coinItem.name + "购买?", m_roleAttr.Iitem.spriteName, "好 的", null,this.callback_buyRole);
                        }
                        else if (diamondItem.Count >= payConfig.priceInDiamond && payConfig.priceInDiamond != 0)
                        {
                            UIUniversalView.Show("提 示", "您当前角色未购买,是否立即花费" + payConfig.priceInDiamond + diamondItem.name + "购买?", m_roleAttr.Iitem.spriteName, "好 的", null, this.callback_buyRole);
                        }
                        else
                        {
                            GameHelper.dealPay(m_roleAttr, DealReason.EQUIP, PayPosCustom.ROLE, this.callback_buyRole);
                        }
                    }
                }
                
            }
            else
            {
                if (!CheckRoleModel(m_roleItem.itemId))
                {
                    return;
                }
                SaveRoleUIData();
                call();
            }
        }
    }

    /// <summary>
    /// Shared result handler for the purchase prompts. A role that is already isGet stops here.
    /// Confirming starts the pay flow and hides the prompt once that flow reports true. Declining
    /// switches to a random owned role and repaints.
    /// </summary>
    private void callback_buyRole(bool isOK)
    {
        // 购买完成再刷新
        if (m_roleAttr.isGet()) return;

        if (isOK)
        {
            GameHelper.dealPay(m_roleAttr, DealReason.EQUIP, PayPosCustom.ROLE, delegate (bool IO) {
                if (IO) UIUniversalView.Hide();
            });
        }
        else
        {
            List<IPayData> listAvailableIsGet = GameHelper.getListAvailableIsGet(RoleManager.instance);
            // Picks among the owned roles; with 3 owned roles the random index is 0, 1 or 2.
            this.m_roleIndex = (listAvailableIsGet[UnityEngine.Random.Range(0, listAvailableIsGet.Count)] as RoleAttr).showIndex;
            this.Refresh();
            UIUniversalView.Hide();
        }
    }

    public void OnClickUnlock()
    {
        if (!this.m_roleAttr.isGet())
        {
            // Starts the EQUIP pay flow with no completion callback, and does nothing for a role
            // that is already isGet.
            GameHelper.dealPay(this.m_roleAttr, DealReason.EQUIP, PayPosCustom.ROLE);
        }
    }

    public void OnClickQuickUpgrade()
    {
        if (this.m_roleAttr.isGet() && !GameHelper.isMaxLevel(this.m_roleAttr))
        {
            GameHelper.dealPay(this.m_roleAttr, DealReason.QUICK_UPGRADE, PayPosCustom.ROLE);
        }
    }

    public void OnClickRoleUpgrade()
    {
        DebugLog.SendButtonLog(ButtonID.选人界面升级按钮,"");
        // Only roles with a count above 0 can upgrade. At max level a tip is shown instead of a
        // pay flow.
        if (this.m_roleItem.Count > 0)
        {
            if (!(this.m_roleAttr.maxLevel > this.m_roleItem.Level))
            {
                UIManager.instance.ShowAlertTip("角色已满级!");
            }
            else
            {
                GameHelper.dealPay(this.m_roleAttr, DealReason.UPGRADE, PayPosCustom.ROLE);
            }
        }
    }

    public void OnClickPet()
    {
        HowinLog.Log("OnClickPet");
        // These navigation handlers hide this panel and the broadcast bar before opening the
        // target screen. Unlike close, they leave the model view as it is.
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        UIBroadCast.Hide();
        UIPet.Show();
		AldeniaManager.instance.logSender.SendPageLog (false,"选人界面", "小白按钮","");
    }

    public void OnClickEquipment()
    {
        HowinLog.Log("OnClickEquipment");
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        UIBroadCast.Hide();
        EquipmentUI.Show();
		AldeniaManager.instance.logSender.SendPageLog (false,"选人界面", "武器按钮","");
    }

    public void OnClickHat()
    {
        HowinLog.Log("OnClickHat");
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        UIBroadCast.Hide();
        UIHat.Show();
    }

    public void OnClickBackpack()
    {
        HowinLog.Log("OnClickBackpack");
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        UIBroadCast.Hide();
        UIBackpack.Show();
		AldeniaManager.instance.logSender.SendPageLog (false,"选人界面", "背包按钮","");
    }

    public void OnClickShip()
    {
        HowinLog.Log("OnClickShip");
        // Opens the ship screen without hiding this panel or the broadcast bar.
        UIShip.Show();

    }

    public void OnClickCommpanioMain()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        UIBroadCast.Hide();
        UICompanionMain.Show();
		AldeniaManager.instance.logSender.SendPageLog (false,"选人界面", "伙伴按钮","");
    }

    public void OnClickActivity()
    {
        this.checkRoleAvailable(delegate ()
        {
            // Keeps the broadcast bar up (false) and records 2 in the stored UI flag.
            this.close(UIActivity.Show, false);
            GameDataManager.setVal(G_DataType.UI_INFO_UIMAIN_NUMBER,2);
            AldeniaManager.instance.logSender.SendPageLog (false,"选人界面", "多人游戏按钮","");
        }
        );
    }

    public void OnClickPackageRole()
    {
        AldeniaManager.instance.logSender.SendPageLog (false,"选人界面", "百变小新按钮", "");
    }
}
