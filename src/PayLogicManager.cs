/*
 * Settles purchases, unlocks, upgrades and one-key upgrades. Each public entry point logs the
 * intent, builds a cash-only price entry from PaymentManager when none is given, and calls
 * dealPay. dealPay spends fragments, coins or diamonds first and otherwise starts a PaymentManager
 * charge. A started charge grants nothing; its result reaches OnPayResult, which reruns dealPay
 * with force set so the grant is applied. The pending request sits in static fields, so a new
 * request replaces the previous one.
 */
using UnityEngine;
using ItemID = ItemIDCustom;


public class PayLogicManager {
	/// <summary>
	/// Gifts bypass dealPay: the tag is charged through PaymentManager, and OnPayGiftResult passes
	/// the result unchanged to the stored callback.
	/// </summary>
	public static void dealGift(string giftTag, int uniqueId, PayPos pos, CallBack_Void_B callback) {
		LogSender.SaveIntentPayInfo(PayReason.Buy, uniqueId, 1, -1, pos, "");
		_callback = callback;
		PaymentManager.instance.StartPayByTag(-1, giftTag, 1, OnPayGiftResult);
	}

    /// 购买物品
    public static void dealBuy(PayConfigItem payItem, int itemId, int buyCount, PayPos pos, CallBack_Void_B callback) {
        LogSender.SaveIntentPayInfo(PayReason.Buy, itemId, 1, -1, pos, "");
        if (null == payItem)
        {
            payItem = new PayConfigItem();
            payItem.priceInMoney = PaymentManager.FindItemBuyMoney(itemId, buyCount);
        }

		// dealPay treats a toLevel of -1 with the unlock reason as a buy, so it adds buyCount
		// copies once the item is paid for.
		dealPay (payItem, (ItemID)itemId, -1, buyCount, DealPayReason.解锁, callback, false);
    }

    /// <summary>
    /// 解锁物品
    /// </summary>
    public static void dealUnlock(PayConfigItem payItem, ItemID itemId, int minLevel, PayPos pos, CallBack_Void_B callback) {
        LogSender.SaveIntentPayInfo(PayReason.Buy, (int)itemId, minLevel, -1, pos, "");
        if (null == payItem)
        {
            payItem = new PayConfigItem();
            payItem.priceInMoney = PaymentManager.FindItemBuyMoney((int)itemId, 1);
        }

        // minLevel becomes toLevel: once paid, one copy is added if none is owned, and the level
        // is raised to minLevel if it is below it.
        dealPay(payItem, itemId, minLevel, 1, DealPayReason.解锁, callback, false);
    }

    /// <summary>
    /// 升级物品
    /// </summary>
    public static void dealUpgrade(PayConfigItem payItem, ItemID itemId, int toLevel, PayPos pos, CallBack_Void_B callback)
    {
        LogSender.SaveIntentPayInfo(PayReason.Upgrade_Role, (int)itemId, toLevel, -1, pos, "");

        if (null == payItem)
        {
            payItem = new PayConfigItem();
            payItem.priceInMoney = PaymentManager.FindItemUpgradeMoney((int)itemId, toLevel);
        }

        dealPay(payItem, itemId, toLevel, 1, DealPayReason.升级, callback, false);
    }

    /// <summary>
    /// 快速升级
    /// </summary>
    public static void dealQuickUpgrade(PayConfigItem payItem, ItemID itemId, int maxLevel, PayPos pos, CallBack_Void_B callback)
    {
        LogSender.SaveIntentPayInfo(PayReason.Upgrade_Role, (int)itemId, maxLevel, -1, pos, "");
		
		if (null == payItem)
        {
            payItem = new PayConfigItem();
            payItem.priceInMoney = PaymentManager.FindItemQuickUpgradeMoney((int)itemId);
        }

        dealPay(payItem, itemId, maxLevel, 1, DealPayReason.一键满级, callback, false);
    }


  

    #region 处理函数

    /// <summary>
    /// dealPay saves these fields so that OnPayResult can replay the request after a cash charge
    /// succeeds.
    /// </summary>
    static PayConfigItem _payItem;
    static ItemID _itemId;
    static int _toLevel;
    static DealPayReason _reason;
    static int _buyCount;
    static CallBack_Void_B _callback;

    /// <summary>
    /// Checks prices in a fixed order: fragments, then coins, else diamonds, else cash. Example:
    /// with priceInCoin 0 and priceInDiamond 50 it picks DiamondID with count 50. If UseItem takes
    /// them, the grant runs now; otherwise a charge is started and nothing is granted yet.
    /// </summary>
    static void dealPay(PayConfigItem payItem, ItemID itemId, int toLevel, int buyCount, DealPayReason reason, CallBack_Void_B callback, bool force)
    {
        _payItem = payItem;
        _itemId = itemId;
        _toLevel = toLevel;
        _reason = reason;
        _callback = callback;
        _buyCount = buyCount;

        ItemID itemId1 = (ItemID)0;
        int count1 = 0;
        bool isPayed = false;
        #region 新增逻辑： 优先碎片、钻石
        // Fragments are tried whenever a fragment id is set; if UseItem fails, the later checks
        // still run.
        if (payItem.buyInFragmentId > 0)
        {
            // 碎片解锁哟！
            if (ItemManager.instance.UseItem(payItem.buyInFragmentId, payItem.priceInFragment))
            {
                isPayed = true;
                goto JumpDone;
            }
        }
        if (payItem.priceInCoin > 0)
        {
            itemId1 = ItemID.CoinID;
            count1 = payItem.priceInCoin;
        }
        else if (payItem.priceInDiamond > 0)
        {
            itemId1 = ItemID.DiamondID;
            count1 = payItem.priceInDiamond;
        }
        else if (payItem.priceInMoney > 0)
        {
            //如果需要进行现金计费，则不选择 钻石支付
        }
        else if (payItem.priceInFragment > 0)
        {
            // 碎片解锁哟！
            if (null != _callback)
            {
                // Fragments are the only price and were not spent above, so the caller is told the
                // request failed and nothing is granted.
                _callback(false);
            }
            goto JumpDone;
        }
        else
        {
            // 三种道具都没有配置，你是想白捡啊同鞋！
            isPayed = true;
            // When no price is configured the request counts as paid, so the item is free.
            goto JumpDone;
        }

        if (itemId1 != (ItemID)0)
        {
            if (ItemManager.instance.UseItem(itemId1, count1))
            {
                // 钻石/金币 解锁物品成功
                isPayed = true;
                goto JumpDone;
            }
        }

        // 碎片/钻石/金币 解锁物品失败，现金计费
        isPayed = false;
        #endregion

        // isPayed is always false at this point, so only the presence of a cash price decides the
        // branch.
        if (!isPayed && payItem.priceInMoney > 0)   //添加功能，错过购买直接解锁和币购用金额收费
        {
            // On a rerun from OnPayResult the charge has already succeeded, so it is not started
            // again.
            if (force)
            {
                isPayed = true;
                goto JumpDone;
            }

			// Each charge uses request code -1 and reports to OnPayResult; 购买物品 starts no charge,
			// so no callback follows from this path.
			switch (reason)
            {
                case DealPayReason.解锁:
                    PaymentManager.instance.StartBuyItem(-1, (int)itemId, buyCount, OnPayResult);
                    break;
                case DealPayReason.升级:
                    PaymentManager.instance.StartUpgrade(-1, toLevel, (int)itemId, OnPayResult);
                    break;
                case DealPayReason.一键满级:
                    PaymentManager.instance.StartOneUpgrade(-1, (int)itemId, OnPayResult);
                    break;
                case DealPayReason.购买物品:
                    break;
            }
        }
        else
        {
            // Coins or diamonds fell short and there is no cash price, so priceInLess units of
            // that currency are bought; a successful purchase reruns dealPay with force set.
            PaymentManager.instance.StartBuyItem(-1, (int)itemId1, payItem.priceInLess, OnPayResult);
        }

        // 处理碎片解锁升级 || 道具解锁or升级
        Item item;

    // With isPayed false, as right after a charge is started, nothing is granted here.
    JumpDone:
        item = ItemManager.instance.GetItem(itemId);
        if (isPayed)
        {
            switch (reason)
            {
                case DealPayReason.解锁:
                    // A buy (toLevel -1) adds the count bought, unless its own cash charge has credited it
                    // already; unlocking adds one copy only if none is owned, then raises the level up to
                    // toLevel if needed.
                    if (toLevel < 0 && !(force && payItem.priceInMoney > 0))
                    {
                        ItemManager.instance.AddItem(itemId, buyCount);
                    }
                    else if (item.Count <= 0)
                    {
                        ItemManager.instance.AddItem(itemId, 1);
                    }
                    if (item.Level < toLevel)
                    {
                        ItemManager.instance.UpgradeItemTo(itemId, toLevel);
                    }
                    break;

                case DealPayReason.升级:
                    // Upgrades never lower a level; an item already at or above toLevel is left
                    // unchanged.
                    if (item.Level < toLevel)
                    {
                        ItemManager.instance.UpgradeItemTo(itemId, toLevel);
                    }
                    break;

                case DealPayReason.一键满级:
                    // One-key upgrade sets the level to toLevel, which is the maxLevel passed in,
                    // without comparing it first.
                    ItemManager.instance.UpgradeItemTo(itemId, toLevel);
                    break;
            }

            if (null != _callback)
            {
                _callback(true);
            }
        }
    }

    /// <summary>
    /// Receives the result of every charge started by dealPay; the two int parameters are not read.
    /// On success it replays the saved request with force true; on failure it reports false.
    /// </summary>
    static void OnPayResult(bool result, int param1, int param2)
    {
        if (result)
        {
            dealPay(_payItem, _itemId, _toLevel, _buyCount, _reason, _callback, true);
        }
        else
        {
            if (null != _callback)
            {
                _callback(false);
            }
        }
    }

	static void OnPayGiftResult(bool result, int param1, int param2)
	{
        if (null != _callback)
        {
            _callback( result );
		}
	}
    #endregion
}
