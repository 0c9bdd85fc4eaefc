/*
 * Shows one randomly chosen unlockable or upgradable item (its model, its property descriptions
 * with a star count, and one pay button) and lets the player pay for it. init picks the item with
 * getData, then Refresh redraws the model, the properties and the button. init must run before any
 * click or refresh, because those read m_data without a null check. The label picked in
 * RefreshButton and the pay reason picked in OnClickUnlockAndQuickUpgrade follow the same branch
 * order, so a change to one needs the same change to the other.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;
using UILib;

public class UIPushHelper : MonoBehaviour {

    #region property 4

    /// <summary>
    /// Texts are filled in list order, and text i asks for property i; only equipment uses this
    /// panel, and its Count sets how many properties are looked up.
    /// </summary>
    public List<Text> m_listTextProperty4;
    /// <summary>
    /// Shown for equipment and hidden for every other kind.
    /// </summary>
    public GameObject m_objectProperty4;

    #endregion

    #region property 2

    /// <summary>
    /// Texts for the two-property panel used by role, pet, backpack and companion data; text i asks
    /// for property i.
    /// </summary>
    public List<Text> m_listTextProperty2;
    public GameObject m_objectProperty2;

    #endregion

    /// <summary>
    /// Star display for the equipment panel, given the computed level.
    /// </summary>
    public UILevelStar m_star4;
    public UILevelStar m_star2;

    public UIModelHelper m_model;

    /// <summary>
    /// The item being shown; only init sets it, and every refresh and click reads it.
    /// </summary>
    IPayData m_data;
    public ButtonPayConfig m_buttonUnlockAndQuickUpgrade;
    /// <summary>
    /// Button labels, one per state picked in RefreshButton; m_stringReborn serves both the reborn
    /// state and the quick-reborn state.
    /// </summary>
    public string m_stringUnlock;
    public string m_stringReborn;
    public string m_stringQuickUpgrade;
    public string m_stringUpgrade;
    public string m_stringMax;

    /// <summary>
    /// Checked with GameHelper.isOnEnable before the helper reacts to an upgrade event.
    /// </summary>
    public MonoBehaviour m_behaviour;

    /// <summary>
    /// Paired with the removal in OnDisable, so the listener is registered only while this
    /// component is enabled.
    /// </summary>
    public void OnEnable()
    {
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }

    public void init()
    {
        // Each call draws again at random, so a second init can show a different item.
        m_data = getData();
        Refresh();
    }

    void Refresh()
    {
        // The order is model, then properties, then button; each step reads m_data on its own.
        RefreshModel();
        RefreshProperty();
        RefreshButton();
    }

    void RefreshButton()
    {
        // The button is optional; without it only the model and the properties are drawn.
        if (m_buttonUnlockAndQuickUpgrade == null)
        {
            return;
        }
        // Not owned yet, so the unlock price is offered; this matches the Unlock branch of the
        // click handler.
        if (!m_data.isGet())
        {
            m_buttonUnlockAndQuickUpgrade.init(
                m_data.getPayConfigIDUnlock(),
                ()=>true,
                m_stringUnlock,
                null,
                TypeButtonPay.Unlock
            );
        }
        else
        {
            // At max level the button gets no pay config and the max label, and a click then does
            // nothing.
            if (GameHelper.isMaxLevel(m_data))
            {
                m_buttonUnlockAndQuickUpgrade.init(null,()=>true,m_stringMax,null,TypeButtonPay.Normal);
            }
            else if (GameHelper.isReborn(m_data))
            {
                // At the top of a reborn cycle the click pays a plain upgrade, so that price is shown.
                m_buttonUnlockAndQuickUpgrade.init(m_data.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_data)),()=>true,m_stringReborn,null,TypeButtonPay.Reborn);
            }
            else
            {
                // Companion and backpack get a plain upgrade priced at the current level; other
                // kinds get the quick-upgrade config.
                if (GameHelper.isRebornMax(m_data))
                {
                    CompanionConfig cConfig = m_data as CompanionConfig;
                    BackpackConfig bConfig = m_data as BackpackConfig;
                    if (cConfig != null || bConfig != null)
                    {
                        m_buttonUnlockAndQuickUpgrade.init(m_data.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_data)),()=>true,m_stringUpgrade,null,TypeButtonPay.QuickUpgrade);
                    }
                    else
                    {
                        m_buttonUnlockAndQuickUpgrade.init(m_data.getPayConfigIDQuickUpgrade(),()=>true,m_stringQuickUpgrade,null,TypeButtonPay.Always);
                    }
                }
                else
                {
                    // Otherwise the quick-reborn price is shown; the click passes that same config
                    // along with the next reborn level.
                    m_buttonUnlockAndQuickUpgrade.init(m_data.getPayConfigIDQuickReborn(),()=>true,m_stringReborn,null,TypeButtonPay.QuickReborn);
                }
            }
        }
    }

    void RefreshProperty()
    {

        // The kind is found by trying casts in a fixed order: equipment, role, pet, backpack,
        // companion. Data of any other kind leaves both panels as they were.
        EquipmentConfig equipment = m_data as EquipmentConfig;
        if (equipment != null)
        {
            m_objectProperty4.SetActive(true);
            m_objectProperty2.SetActive(false);
            List<AdditionItem> list = new List<AdditionItem>();
            // Shows the highest level reachable in the current reborn cycle, capped at the last
            // cycle. Example: max level 10, reborn max 3 and reborn count 1 give min(40, 20) = 20;
            // a reborn count of 5 gives min(40, 60) = 40.
            int level = Mathf.Min(
                equipment.getMaxLevel() * (equipment.getRebornMaxCount() + 1),
                equipment.getMaxLevel() * (GameHelper.getRebornCount(equipment) + 1)
            );
            for (int i = 0; i < m_listTextProperty4.Count; i++)
            {
                // Each text gets the description of the addition for property i at that level.
                m_listTextProperty4[i].text = AdditionManager.instance.GetAddition(
                    equipment.getPropertyDataByLevel(level,i)
                ).desc;
            }
            m_star4.init(level);
        }
        else
        {
            RoleAttr roleAttr = m_data as RoleAttr;
            if (roleAttr != null)
            {
                m_objectProperty4.SetActive(false);
                m_objectProperty2.SetActive(true);
                for (int i = 0; i < m_listTextProperty2.Count; i++)
                {
                    m_listTextProperty2[i].text = AdditionManager.instance.GetAddition(
                        roleAttr.getPropertyDataByLevel(roleAttr.getMaxLevel(),i)
                    ).desc;
                }
                // Roles always preview their max level, whatever their reborns.
                m_star2.init(roleAttr.getMaxLevel());
            }
            else
            {
                PetAttribute attr = m_data as PetAttribute;

                if (attr != null)
                {
                    m_objectProperty4.SetActive(false);
                    m_objectProperty2.SetActive(true);

                    // Same capped formula as equipment, but shown on the two-property panel.
                    int level = Mathf.Min(
                        attr.getMaxLevel() * (attr.getRebornMaxCount() + 1),
                        attr.getMaxLevel() * (GameHelper.getRebornCount(attr) + 1)
                    );
                    m_star2.init(level);
                    //星级也更新
                    for(int i = 0;i < m_listTextProperty2.Count;i++)
                    {
                        m_listTextProperty2[i].text = AdditionManager.instance.GetAddition(
                            attr.getPropertyDataByLevel(level,i)
                        ).desc;
                    }
                }
                else
                {
                    BackpackConfig bConfig = m_data as BackpackConfig;
                    if (bConfig != null)
                    {
                        m_objectProperty4.SetActive(false);
                        m_objectProperty2.SetActive(true);
                        // Backpacks preview the next level: at current level 4 they show level 5's
                        // properties and 5 stars.
                        int level = GameHelper.getLevel(bConfig) + 1;
                        for (int i = 0; i < m_listTextProperty2.Count; i++)
                        {
                            m_listTextProperty2[i].text = AdditionManager.instance.GetAddition(
                                bConfig.getPropertyDataByLevel(level, i)
                            ).desc;
                        }
                        m_star2.init(level);
                    }
                    else
                    {
                        CompanionConfig cConfig = m_data as CompanionConfig;
                        if(cConfig != null)
                        {
                            m_objectProperty4.SetActive(false);
                            m_objectProperty2.SetActive(true);
                            int level = GameHelper.getLevel(cConfig) + 1;
                            for (int i = 0; i < m_listTextProperty2.Count; i++)
                            {
                                m_listTextProperty2[i].text = AdditionManager.instance.GetAddition(
                                    cConfig.getPropertyDataByLevel(level, i)
                                ).desc;
                            }
                            // Unlike backpacks, the star count comes from the companion's own
                            // level-to-star mapping rather than from the level itself.
                            m_star2.init(cConfig.getStarNumberByLevel(level));
                        }
                    }
                }
            }
        }
    }

    void RefreshModel()
    {
        m_model.init(m_data.Iitem, false);
    }

    IPayData getData()
    {
        // Unlock candidates from five managers come first, then upgrade candidates from the same
        // five; one item is drawn from the combined list.
        List<IPayData> list = new List<IPayData>();
        list.AddRange(GameHelper.getListAvailableUnlock(RoleManager.instance));
        list.AddRange(GameHelper.getListAvailableUnlock(EquipmentManage.instance));
        list.AddRange(GameHelper.getListAvailableUnlock(BackpackManager.instance));
        list.AddRange(GameHelper.getListAvailableUnlock(CompanionManager.instance));
        list.AddRange(GameHelper.getListAvailableUnlock(PetManager.instance));

        list.AddRange(GameHelper.getListAvailableUpgrade(RoleManager.instance));
        list.AddRange(GameHelper.getListAvailableUpgrade(BackpackManager.instance));
        list.AddRange(GameHelper.getListAvailableUpgrade(EquipmentManage.instance));
        list.AddRange(GameHelper.getListAvailableUpgrade(CompanionManager.instance));
        list.AddRange(GameHelper.getListAvailableUpgrade(PetManager.instance));
        if(list.Count > 0)
        {
             // Integer Random.Range excludes its upper bound, so with 3 candidates the index is 0,
             // 1 or 2, each equally likely.
             return list[Random.Range(0,list.Count)];
        }
        // With nothing to unlock or upgrade, the current role is shown instead.
        return GameHelper.getDataCurrent(RoleManager.instance);
    }

    public void OnClickUnlockAndQuickUpgrade()
    {
        // The branches mirror RefreshButton, so a click pays for what the button shows.
        if (m_data.isGet())
        {
            if (GameHelper.isMaxLevel(m_data))
            {
                return;
            }
            if (GameHelper.isReborn(m_data))
            {
                GameHelper.dealPay(m_data,DealReason.Upgrade,m_payPos);
            }
            else
            {
                if (GameHelper.isRebornMax(m_data))
                {
                    CompanionConfig cConfig = m_data as CompanionConfig;
                    BackpackConfig bConfig = m_data as BackpackConfig;
                    if (cConfig != null || bConfig != null)
                    {
                        GameHelper.dealPay(m_data, DealReason.Upgrade, m_payPos);
                    }
                    else
                    {
                        GameHelper.dealPay(m_data, DealReason.QuickUpgrade, m_payPos);
                    }
                }
                else
                {
                    int level = GameHelper.getRebornLevel(m_data);
                    // Quick reborn is paid under the Upgrade reason with an explicit config and
                    // target level: reborn level 2 asks for level 3.
                    GameHelper.dealPay(m_data, DealReason.Upgrade, m_payPos, m_data.getPayConfigIDQuickReborn(), level + 1);
                }
            }
        }
        else
        {
            GameHelper.dealPay(m_data, DealReason.Unlock, m_payPos);
        }
    }

    /// <summary>
    /// Passed to every dealPay call in the click handler.
    /// </summary>
    public PayPosCustom m_payPos = PayPosCustom.担保;

    public void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        // Ignores events unless GameHelper.isOnEnable accepts m_behaviour.
        if (!GameHelper.isOnEnable(m_behaviour))
        {
            return;
        }
        // A direct cast: an event of another type sent under this name would throw
        // InvalidCastException.
        ItemUpgradeEvent itemUpgradeEvent = (ItemUpgradeEvent)evt;
        // The m_data null check guards against events that arrive before init; only the shown
        // item's id triggers a redraw.
        if (m_data != null && itemUpgradeEvent.itemId == m_data.Iitem.itemId)
        {
            // A maxed item has nothing left to buy, so init draws a new random item; otherwise the
            // same item is redrawn at its new level.
            if (GameHelper.isMaxLevel(m_data))
            {
                init();
            }
            else
            {
                Refresh();
            }
        }
    }

    public void OnDisable()
    {
        // Uses the same event name and handler as OnEnable, so this removal matches that
        // registration.
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }
}
