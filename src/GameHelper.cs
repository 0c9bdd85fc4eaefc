using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ItemID = ItemIDCustom;

/// <summary>
/// The screens' shared helpers: what can be unlocked, upgraded or equipped in a payable table (IManager), an entry's
/// level and reborn state, payments (handed on to PayLogicManager), panels, sprites and swipes.
/// Levels run in reborn cycles of getMaxLevel() levels: at the top of a cycle the entry needs a reborn to go on, and the
/// top level is getMaxLevel() * (getRebornMaxCount() + 1).
/// </summary>
public static class GameHelper
{
    #region sprites and panels

    public static void SetSpriteCustom(Image image, string spriteName)
    {
        ImageUtil.SetSprite(image, spriteName);
    }

    public static void SetSpriteCustom(Image image, Sprite sprite)
    {
        image.sprite = sprite;
    }

    public static void SetSpriteCustom(Button button, Sprite sprite)
    {
        button.GetComponent<Image>().sprite = sprite;
    }

    /// <summary>
    /// Shows the panel, made once and then kept.
    /// </summary>
    public static void ShowPanelPoor(UIManager ui, string panelName)
    {
        ui.ShowPanel(panelName);
    }

    /// <summary>
    /// Hides the panel for the next show, or destroys it.
    /// </summary>
    public static void HidePanelPoor(UIManager ui, string panelName, bool isDestroy)
    {
        ui.HidePanel(panelName, isDestroy);
    }

    public static bool isOnEnable(MonoBehaviour behaviour)
    {
        return behaviour != null && behaviour.isActiveAndEnabled;
    }

    /// <summary>
    /// While the owner is active and no prompt (UIUniversalView, NoticeUI) is open over it, a swipe to the right calls
    /// onPrevious and a swipe to the left onNext.
    /// </summary>
    public static void addTouchListener(MonoBehaviour owner, CallBack_Void onPrevious, CallBack_Void onNext)
    {
        TouchListener listener = owner.gameObject.AddComponent<TouchListener>();
        listener.onPrevious = onPrevious;
        listener.onNext = onNext;
    }

    class TouchListener : MonoBehaviour
    {
        public CallBack_Void onPrevious;
        public CallBack_Void onNext;
        private float m_startX;

        void Update()
        {
            if (Input.touchCount == 0 || isOnEnable(UIUniversalView.instance) || isOnEnable(NoticeUI.instance)) return;
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                m_startX = touch.position.x;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // A tenth of the screen's width makes a swipe.
                float distance = touch.position.x - m_startX;
                if (distance > Screen.width / 10f) onPrevious();
                else if (distance < -Screen.width / 10f) onNext();
            }
        }
    }

    #endregion

    #region lists and current entries

    /// <summary>
    /// The entries the player does not hold yet.
    /// </summary>
    public static List<IPayData> getListAvailableUnlock(IManager manager)
    {
        return manager.IData.FindAll(data => !data.isGet());
    }

    /// <summary>
    /// The entries the player does not hold and can unlock with what he holds, without cash.
    /// </summary>
    public static List<IPayData> getListAvailabeleUnlockDontPay(IManager manager)
    {
        return manager.IData.FindAll(data => !data.isGet() && isPayableWithItems(PayConfigManager.getPayConfig(data.getPayConfigIDUnlock())));
    }

    /// <summary>
    /// The entries the player holds below their top level.
    /// </summary>
    public static List<IPayData> getListAvailableUpgrade(IManager manager)
    {
        return manager.IData.FindAll(data => data.isGet() && !isMaxLevel(data));
    }

    public static List<IPayData> getListAvailableIsGet(IManager manager)
    {
        return manager.IData.FindAll(data => data.isGet());
    }

    /// <summary>
    /// The current entry, or null when there is none.
    /// </summary>
    public static IPayData getDataCurrent(IManager manager)
    {
        int id = manager.ICurrentID;
        return manager.IData.Find(data => data.Iitem.itemId == id);
    }

    /// <summary>
    /// A new list of the current entries, null where an id has no entry.
    /// </summary>
    public static List<IPayData> getDataCurrents(IManager manager)
    {
        List<IPayData> datas = manager.IData;
        return manager.ICurrentIDs.ConvertAll(id => datas.Find(data => data.Iitem.itemId == id));
    }

    public static bool isEmptyCurrent(IManager manager)
    {
        return getDataCurrent(manager) == null;
    }

    public static bool isEmptyCurrents(IManager manager)
    {
        return !getDataCurrents(manager).Exists(data => data != null);
    }

    /// <summary>
    /// EQUIP when nothing is current and something can be had without cash, UPGRADE when the current entry can be
    /// upgraded without cash, else Other.
    /// </summary>
    public static DealReason getDataCurrentPayState(IManager manager)
    {
        IPayData current = getDataCurrent(manager);
        if (current == null)
        {
            return getEquipState(manager);
        }
        return isUpgradeDontPay(current) ? DealReason.UPGRADE : DealReason.Other;
    }

    /// <summary>
    /// The same for a table with several current entries: UPGRADE when one of them can be upgraded without cash.
    /// </summary>
    public static DealReason getDataCurrentsPayState(IManager manager)
    {
        List<IPayData> currents = getDataCurrents(manager).FindAll(data => data != null);
        if (currents.Count == 0)
        {
            return getEquipState(manager);
        }
        return currents.Exists(isUpgradeDontPay) ? DealReason.UPGRADE : DealReason.Other;
    }

    // With nothing current: EQUIP when something can be had without cash or is held, else Other.
    static DealReason getEquipState(IManager manager)
    {
        return getListAvailabeleUnlockDontPay(manager).Count > 0 || getListAvailableIsGet(manager).Count > 0 ? DealReason.EQUIP : DealReason.Other;
    }

    #endregion

    #region levels

    public static int getLevel(IPayData data)
    {
        return data.Iitem.Level;
    }

    /// <summary>
    /// The reborns done: 0 in the first cycle.
    /// </summary>
    public static int getRebornCount(IPayData data)
    {
        return Mathf.Clamp((getLevel(data) - 1) / data.getMaxLevel(), 0, data.getRebornMaxCount());
    }

    /// <summary>
    /// The top level of the current cycle.
    /// </summary>
    public static int getRebornLevel(IPayData data)
    {
        return data.getMaxLevel() * (getRebornCount(data) + 1);
    }

    /// <summary>
    /// At the top of a cycle that a reborn can follow.
    /// </summary>
    public static bool isReborn(IPayData data)
    {
        return getLevel(data) == getRebornLevel(data) && getRebornCount(data) < data.getRebornMaxCount();
    }

    /// <summary>
    /// In the last cycle: no reborn is left.
    /// </summary>
    public static bool isRebornMax(IPayData data)
    {
        return getRebornCount(data) >= data.getRebornMaxCount();
    }

    public static bool isMaxLevel(IPayData data)
    {
        return getLevel(data) >= getTopLevel(data);
    }

    static int getTopLevel(IPayData data)
    {
        return data.getMaxLevel() * (data.getRebornMaxCount() + 1);
    }

    /// <summary>
    /// Held, below the top level, and the next level can be paid without cash.
    /// </summary>
    public static bool isUpgradeDontPay(IPayData data)
    {
        return data.isGet() && !isMaxLevel(data) && isPayableWithItems(PayConfigManager.getPayConfig(data.getPayConfigIDUpgradeByLevel(getLevel(data))));
    }

    #endregion

    #region payment

    /// <summary>
    /// A price in cash alone.
    /// </summary>
    public static bool isOnlyMoney(PayConfigItem payConfig)
    {
        return payConfig.priceInMoney > 0 && payConfig.priceInCoin == 0 && payConfig.priceInDiamond == 0 && payConfig.priceInFragment == 0;
    }

    // Whether the player's fragments, coins or diamonds pay the price, as PayLogicManager tries them; a price of nothing is free.
    static bool isPayableWithItems(PayConfigItem payConfig)
    {
        if (payConfig == null) return false;
        if (payConfig.buyInFragmentId > 0 && ItemManager.instance.GetItem(payConfig.buyInFragmentId).Count >= payConfig.priceInFragment) return true;
        if (payConfig.priceInCoin > 0) return ItemManager.instance.GetItem(ItemID.CoinID).Count >= payConfig.priceInCoin;
        if (payConfig.priceInDiamond > 0) return ItemManager.instance.GetItem(ItemID.DiamondID).Count >= payConfig.priceInDiamond;
        return payConfig.priceInMoney <= 0 && payConfig.priceInFragment <= 0;
    }

    /// <summary>
    /// Pays for an unlock (to the entry's minimum level), an upgrade (one level) or a quick upgrade (to the top level)
    /// at the entry's price for it.
    /// </summary>
    public static void dealPay(IPayData data, DealReason reason, PayPosCustom pos, CallBack_Void_B callback = null)
    {
        switch (reason)
        {
            case DealReason.Unlock:
                dealPay(data, reason, pos, data.getPayConfigIDUnlock(), data.getMinLevel(), callback);
                break;
            case DealReason.Upgrade:
                dealPay(data, reason, pos, data.getPayConfigIDUpgradeByLevel(getLevel(data)), getLevel(data) + 1, callback);
                break;
            case DealReason.QuickUpgrade:
                dealPay(data, reason, pos, data.getPayConfigIDQuickUpgrade(), getTopLevel(data), callback);
                break;
        }
    }

    /// <summary>
    /// Pays with that pay config through PayLogicManager, then tells the entry (dealSuccess) and the callback.
    /// </summary>
    public static void dealPay(IPayData data, DealReason reason, PayPosCustom pos, int payConfigId, int toLevel, CallBack_Void_B callback = null)
    {
        PayConfigItem payConfig = PayConfigManager.getPayConfig(payConfigId);
        ItemID itemId = (ItemID)data.Iitem.itemId;
        // The custom pay places carry on PayPos's numbers.
        PayPos payPos = (PayPos)pos;
        CallBack_Void_B done = delegate (bool result)
        {
            if (result) data.dealSuccess(reason, toLevel);
            if (callback != null) callback(result);
        };
        switch (reason)
        {
            case DealReason.Unlock:
                PayLogicManager.dealUnlock(payConfig, itemId, toLevel, payPos, done);
                break;
            case DealReason.Upgrade:
                PayLogicManager.dealUpgrade(payConfig, itemId, toLevel, payPos, done);
                break;
            case DealReason.QuickUpgrade:
                PayLogicManager.dealQuickUpgrade(payConfig, itemId, toLevel, payPos, done);
                break;
        }
    }

    #endregion
}
