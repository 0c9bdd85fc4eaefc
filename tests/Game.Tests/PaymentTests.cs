using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The payment stack as the start joins it: tables, charges through the billing stand-in, the pay log, pay logic.
/// </summary>
public class PaymentTests : GameTest
{
    /// <summary>
    /// Unlike StartRunning, it starts no run; the one frame only lets the start set up.
    /// GameTest.StartOnRoleScreen builds on it.
    /// </summary>
    internal static void StartGame()
    {
        new GameObject("GameControl").AddComponent<GameControl>();
        Engine.Frame();
    }

    static int Count(ItemIDCustom id)
    {
        return ItemManager.instance.GetItem(id).Count;
    }

    [Fact]
    public void TheStartInitialisesTheSdkAndWritesANewPayLog()
    {
        StartGame();
        Assert.True(AndroidHost.PaymentJoy.created);
        Assert.True(AndroidHost.AldeniaGameSdk.initialized);
        Assert.NotNull(AldeniaManager.instance.logSender);
        Assert.NotNull(AldeniaManager.instance.aldeniaSDK.sdkInstance);
        // The pay log's file name is the MD5 of a fixed key in the private config folder; the
        // charge test reads the same name back.
        Assert.True(File.Exists(PathConfig.getFilePath(ConfigType.PRIVATE, MD5Code.Encode("_PAY_FILE"), false)));
    }

    [Fact]
    public void TablesAnswerPricesTakeTheirVersionedCopyAndReloadWhenReplaced()
    {
        // Version 3 is set and its table written before the start, so the start must pick the
        // versioned file pay_config-v3 over the default.
        GameDataManager.setVal(G_DataType.pay_config_version, "3");
        PayConfigItem v3 = new PayConfigItem();
        v3.id = 2;
        v3.priceInCoin = 300;
        FileUtil.writeConfigToFile("pay_config-v3", new List<PayConfigItem> { v3 }, true);
        try
        {
            StartGame();
            Assert.Equal(300, PayConfigManager.getPayConfig(2).priceInCoin);
            Assert.Null(PayConfigManager.getPayConfig(4));
            Assert.Equal(2f, PaymentManager.FindItemBuyMoney(2, 10000));
            Assert.Equal(4f, PaymentManager.FindItemUpgradeMoney(100, 5));
            Assert.Equal(8f, PaymentManager.FindItemQuickUpgradeMoney(100));
            Assert.Equal(10f, PaymentManager.FindGiftMoney("gift"));

            v3.priceInCoin = 500;
            // Rewriting the same file must be picked up without a restart, so the next lookup sees
            // 500.
            FileUtil.writeConfigToFile("pay_config-v3", new List<PayConfigItem> { v3 });
            Assert.Equal(500, PayConfigManager.getPayConfig(2).priceInCoin);
            chargeConfig cheaper = new chargeConfig();
            cheaper.chargeId = 1;
            cheaper.money = 1;
            // The coin bundle's cash price comes from the chargeItems table: charge point 1 at 1
            // makes the 10000-coin buy cost 1 instead of 2.
            FileUtil.writeConfigToFile("chargeItems", new List<chargeConfig> { cheaper });
            Assert.Equal(1f, PaymentManager.FindItemBuyMoney(2, 10000));
        }
        finally
        {
            // The table name is static and kept for the process, so it is put back for the tests
            // that follow even if an assertion fails.
            PayConfigManager.Pay_Config_File_Name = "pay_config";
        }
    }

    [Fact]
    public void AChargeEndsUnpaidUnlessTheBillingServiceIsSetToPaid()
    {
        StartGame();
        List<string> results = new List<string>();
        // onPayResult fires before the per-call callback, which the order within each pair of
        // entries checks.
        OnPayResult onPayResult = (req, code, chargeId, added) => results.Add(code + "/" + chargeId + "/" + added);
        PaymentManager.instance.onPayResult += onPayResult;
        CallBack_Void_BII callback = (ok, chargeId, nums) => results.Add(ok + "/" + chargeId + "/" + nums);

        PaymentManager.instance.StartBuyItem(-1, (int)ItemIDCustom.Coin, 10000, callback);
        // Nothing is answered until the next frame. The unpaid answer then gives code 2, charge
        // point 1 and nothing credited, and the callback gets false with the 10000 asked.
        Assert.Empty(results);
        Engine.Frame();
        Assert.Equal(new[] { "2/1/False", "False/1/10000" }, results);
        Assert.Equal(0, Count(ItemIDCustom.Coin));

        AndroidHost.PaymentJoy.answerPaid = true;
        results.Clear();
        // A raw charge of point 2 with request code -999 is paid (code 1) but credits nothing:
        // added is False, the callback count is 0 and diamonds stay at 0.
        PaymentManager.instance.StartPayment(2, -999, callback);
        Engine.Frame();
        Assert.Equal(new[] { "1/2/False", "True/2/0" }, results);
        Assert.Equal(0, Count(ItemIDCustom.Diamond));

        results.Clear();
        PaymentManager.instance.StartBuyItem(-1, (int)ItemIDCustom.Coin, 10000, callback);
        Engine.Frame();
        // For a paid coin buy, added is True, 10000 coins are credited and charge point 1 counts
        // one success.
        Assert.Equal(new[] { "1/1/True", "True/1/10000" }, results);
        Assert.Equal(10000, Count(ItemIDCustom.Coin));
        Assert.Equal(1, PaymentManager.instance.GetPaySuccessTimes(1));
        PayInfo log = null;
        FileUtil.loadConfig(MD5Code.Encode("_PAY_FILE"), ref log, null);
        // The log counts all three charges, one of them the unpaid first.
        Assert.Equal(3, log.chargeCount);
        Assert.Equal(1, log.failedCount);
    }

    [Fact]
    public void PayStatisticsAndItemsAreKeptAcrossRuns()
    {
        StartGame();
        AndroidHost.PaymentJoy.answerPaid = true;
        PaymentManager.instance.StartBuyItem(-1, ItemIDCustom.Coin, 10000);
        Engine.Frame();
        PaymentManager.instance.StartBuyItem(-1, ItemIDCustom.Diamond, 70);
        Engine.Frame();
        // Both counters read 8 after the two paid buys of this run.
        Assert.Equal(8, PaymentManager.instance.getChargePriceCountForToday());
        Assert.Equal(8, PaymentManager.instance.getChargeCountForGame());

        // Engine.Reset clears the scene, but the data folder stays until Dispose, so the second
        // start reads what the first run saved. Totals and today's count survive, while the
        // per-game count starts again at 0.
        Engine.Reset();
        StartGame();
        Assert.Equal(8, PaymentManager.instance.getChargeCount());
        Assert.Equal(8, PaymentManager.instance.getChargePriceCountForToday());
        Assert.Equal(0, PaymentManager.instance.getChargeCountForGame());
        Assert.Equal(1, PaymentManager.instance.GetPaySuccessTimes(2));
        Assert.Equal(70, Count(ItemIDCustom.Diamond));
    }

    [Fact]
    public void APetOrWoodBoughtForCashIsChargedAndCreditedUnderItsOwnChargePoint()
    {
        StartGame();
        AndroidHost.PaymentJoy.answerPaid = true;
        // Unlocking pet item 31 for cash goes through charge point 8 and credits Pet1, not item
        // 101.
        GameHelper.dealPay(PetManager.instance.getPetAttributeByItemID(31), DealReason.Unlock, PayPosCustom.宠物界面);
        Engine.Frame();
        Assert.Equal(1, PaymentManager.instance.GetPaySuccessTimes(8));
        Assert.Equal(1, Count(ItemIDCustom.Pet1));
        Assert.Equal(0, Count((ItemIDCustom)101));

        // The wood charge point credits 100 for a request of 50.
        PaymentManager.instance.StartBuyItem(-1, ItemIDCustom.Wood, 50);
        Engine.Frame();
        Assert.Equal(100, Count(ItemIDCustom.Wood));
    }

    [Fact]
    public void AnUnlockSpendsCoinsFirstAndBuysTheMissingCoinsWithCash()
    {
        StartGame();
        List<string> heard = new List<string>();
        // Records each item event as name/itemId in arrival order; only the two event kinds
        // registered below reach it.
        Hello.Framework.GameEventListener listener = (sender, evt) => heard.Add(evt.name + "/" + (evt is ItemCountChangeEvent ? ((ItemCountChangeEvent)evt).itemId : ((ItemUpgradeEvent)evt).itemId));
        GameEventDispatcher.addListener(ItemCountChangeEvent.Name, listener);
        GameEventDispatcher.addListener(ItemUpgradeEvent.Name, listener);
        List<bool> results = new List<bool>();
        try
        {
            ItemManager.instance.AddItem(ItemIDCustom.Coin, 1000);
            // With 1000 coins held, the unlock of item 101 is paid from coins at once, with no
            // frame, and all 1000 are spent. The events show two coin (item 2) count changes, then
            // item 101's count change and its level-up.
            PayLogicManager.dealUnlock(PayConfigManager.getPayConfig(2), (ItemIDCustom)101, 1, PayPos.选人界面, results.Add);
            Assert.Equal(new[] { true }, results);
            Assert.Equal(0, Count(ItemIDCustom.Coin));
            Assert.Equal(1, ItemManager.instance.GetItem(101).Level);
            Assert.Equal(new[] { "ItemCountChangeEvent/2", "ItemCountChangeEvent/2", "ItemCountChangeEvent/101", "ItemUpgradeEvent/101" }, heard);

            results.Clear();
            PayLogicManager.dealUnlock(PayConfigManager.getPayConfig(2), ItemIDCustom.Wood, 1, PayPos.选人界面, results.Add);
            Engine.Frame();
            Assert.Equal(new[] { false }, results);
            Assert.Equal(0, Count(ItemIDCustom.Coin));

            AndroidHost.PaymentJoy.answerPaid = true;
            results.Clear();
            // This time the charge is paid: the 10000-coin bundle is bought and the 1000 price is
            // spent from it, leaving 9000, and the wood is unlocked.
            PayLogicManager.dealUnlock(PayConfigManager.getPayConfig(2), ItemIDCustom.Wood, 1, PayPos.选人界面, results.Add);
            Engine.Frame();
            Assert.Equal(new[] { true }, results);
            Assert.Equal(9000, Count(ItemIDCustom.Coin));
            Assert.Equal(1, Count(ItemIDCustom.Wood));
        }
        finally
        {
            // The dispatcher is shared, so the listeners are removed even when an assertion fails.
            GameEventDispatcher.removeListener(ItemCountChangeEvent.Name, listener);
            GameEventDispatcher.removeListener(ItemUpgradeEvent.Name, listener);
        }
    }

    [Fact]
    public void CashPaysForAnUpgradeAQuickUpgradeAndABuy()
    {
        StartGame();
        AndroidHost.PaymentJoy.answerPaid = true;
        List<bool> results = new List<bool>();
        // A null pay config sends each deal to cash. The upgrade, quick upgrade and buy land on
        // charge points 4, 5 and 7, each with one success.
        PayLogicManager.dealUpgrade(null, ItemIDCustom.Role1, 5, PayPos.升级界面, results.Add);
        Engine.Frame();
        Assert.Equal(5, ItemManager.instance.GetItem(ItemIDCustom.Role1).Level);
        PayLogicManager.dealQuickUpgrade(null, ItemIDCustom.Role1, 10, PayPos.升级界面, results.Add);
        Engine.Frame();
        Assert.Equal(10, ItemManager.instance.GetItem(ItemIDCustom.Role1).Level);
        PayLogicManager.dealBuy(null, (int)ItemIDCustom.Food, 100, PayPos.商店界面, results.Add);
        Engine.Frame();
        Assert.Equal(100, Count(ItemIDCustom.Food));
        Assert.Equal(new[] { true, true, true }, results);
        Assert.Equal(new[] { 1, 1, 1 }, System.Array.ConvertAll(new[] { 4, 5, 7 }, PaymentManager.instance.GetPaySuccessTimes));
    }

    [Fact]
    public void ABuyForCoinsCreditsTheCountBoughtToAnOwner()
    {
        StartGame();
        ItemManager.instance.AddItem(ItemIDCustom.Coin, 1000);
        ItemManager.instance.AddItem(ItemIDCustom.Resurrect, 1);
        List<bool> results = new List<bool>();
        // Paid from coins at once: the 2 bought are added to the 1 held, and all 1000 coins go.
        PayLogicManager.dealBuy(PayConfigManager.getPayConfig(2), (int)ItemIDCustom.Resurrect, 2, PayPos.商店界面, results.Add);
        Assert.Equal(new[] { true }, results);
        Assert.Equal(3, Count(ItemIDCustom.Resurrect));
        Assert.Equal(0, Count(ItemIDCustom.Coin));
    }

    [Fact]
    public void ABuyWithNoFittingChargePointChargesNothing()
    {
        StartGame();
        AndroidHost.PaymentJoy.answerPaid = true;
        // More coins than any bundle holds; an item with no charge point of its own.
        PaymentManager.instance.StartBuyItem(-1, (int)ItemIDCustom.Coin, 20000, null);
        PaymentManager.instance.StartBuyItem(-1, (int)ItemIDCustom.Resurrect, 1, null);
        // -1 is the answer for an item with no charge point.
        Assert.Equal(-1f, PaymentManager.FindItemBuyMoney((int)ItemIDCustom.Resurrect, 1));
        Engine.Frame();
        Assert.Equal(0, PaymentManager.instance.getChargeInfo().chargeCount);
        Assert.Equal(0, Count(ItemIDCustom.Wood));

        // A table with no upgrade charge points.
        ChargeItemTmp coin = new ChargeItemTmp { id = 1, itemId = 2, type = 1, tag = "coin", content = "2_10000_1" };
        // Replacing item_charge with only a coin entry leaves no upgrade charge point, so the
        // price is -1 and StartUpgrade refuses.
        FileUtil.writeConfigToFile("item_charge", new List<ChargeItemTmp> { coin });
        Assert.Equal(-1f, PaymentManager.FindItemUpgradeMoney(100, 5));
        Assert.False(PaymentManager.instance.StartUpgrade(-1, 5, 100));
    }

    [Fact]
    public void ACancelWithNoChargeIsReportedAndAConfirmChargesTheLastChargeAgain()
    {
        StartGame();
        List<string> results = new List<string>();
        PaymentManager.instance.onPayResult += (req, code, chargeId, added) => results.Add(req + "/" + code + "/" + chargeId);
        // A cancel with no charge in progress is still reported: request 0, code -9, charge point
        // -1.
        PaymentManager.instance.OnCancel();
        Assert.Equal(new[] { "0/-9/-1" }, results);

        AndroidHost.PaymentJoy.answerPaid = true;
        PaymentManager.instance.StartPayment(2, -999, null);
        Engine.Frame();
        // Confirm charges the last charge again with the same request code, so point 2 ends with
        // two successes.
        PaymentManager.instance.OnConfirm();
        Engine.Frame();
        Assert.Equal(new[] { "0/-9/-1", "-999/1/2", "-999/1/2" }, results);
        Assert.Equal(2, PaymentManager.instance.GetPaySuccessTimes(2));
    }

    [Fact]
    public void AFragmentPriceThePlayerCannotPayReportsFailure()
    {
        StartGame();
        List<bool> results = new List<bool>();
        // Price config 5 is paid in fragments. With none held it fails at once; with 10 held it
        // succeeds and uses all 10.
        PayLogicManager.dealUnlock(PayConfigManager.getPayConfig(5), ItemIDCustom.Role1, 1, PayPos.选人界面, results.Add);
        Assert.Equal(new[] { false }, results);
        ItemManager.instance.AddItem(ItemIDCustom.FragmentStart, 10);
        PayLogicManager.dealUnlock(PayConfigManager.getPayConfig(5), ItemIDCustom.Role1, 1, PayPos.选人界面, results.Add);
        Assert.Equal(new[] { false, true }, results);
        Assert.Equal(0, Count(ItemIDCustom.FragmentStart));
    }

    [Fact]
    public void AGiftPackIsChargedAndRecordedUnderItsChargePointAndCreditsAllItsContent()
    {
        StartGame();
        AndroidHost.PaymentJoy.answerPaid = true;
        List<bool> results = new List<bool>();
        // The gift pack is one charge on point 6 that credits both coins and diamonds.
        PayLogicManager.dealGift("gift", 6, PayPos.大礼包界面, results.Add);
        Engine.Frame();
        Assert.Equal(new[] { true }, results);
        Assert.Equal(5000, Count(ItemIDCustom.Coin));
        Assert.Equal(50, Count(ItemIDCustom.Diamond));
        Assert.Equal(1, PaymentManager.instance.GetPaySuccessTimes(6));
    }

    /// <summary>
    /// Answers the cost prompt synchronously with answer, which stays false until set, and keeps
    /// the message it was shown.
    /// </summary>
    class CostPrompt : OnCostCurrencyListener
    {
        public bool answer;
        public string asked;
        public void OnCost(int reqCode, ItemIDCustom itemId, int requestCount, string message, CallBack_Void_B onResult)
        {
            asked = message;
            onResult(answer);
        }
    }

    [Fact]
    public void FoodForCashIsConfirmedFirstAndACancelIsReportedWithoutALogEntry()
    {
        // CfgType is set before the start; with it at 1, a food buy for cash asks the registered
        // listener first.
        GameDataManager.setVal(G_DataType.CfgType, 1);
        StartGame();
        CostPrompt prompt = new CostPrompt();
        PaymentManager.instance.RegisterCostCurrencyCallback(prompt);
        List<int> codes = new List<int>();
        PaymentManager.instance.onPayResult += (req, code, chargeId, added) => codes.Add(code);

        PaymentManager.instance.StartBuyItem(-1, ItemIDCustom.Food, 100);
        Assert.Equal("食物不足，是否花费2元购买100食物", prompt.asked);
        // When the prompt is declined, only PAYMENT_CANCEL is reported and no charge is logged.
        Assert.Equal(new[] { PaymentResultCode.PAYMENT_CANCEL }, codes);
        Assert.Equal(0, PaymentManager.instance.getChargeInfo().chargeCount);

        prompt.answer = true;
        PaymentManager.instance.StartBuyItem(-1, ItemIDCustom.Food, 100);
        Engine.Frame();
        Assert.Equal(new[] { PaymentResultCode.PAYMENT_CANCEL, PaymentResultCode.PAYMENT_FAILED }, codes);
        Assert.Equal(1, PaymentManager.instance.getChargeInfo().failedCount);
    }

    /// <summary>
    /// Keeps each iOS result it is told of, in order.
    /// </summary>
    class IOSResults : IOSInf
    {
        public List<string> heard = new List<string>();
        public void OnIOSPayFail(string message) { heard.Add("fail " + message); }
        public void OnIOSPaySuccess(int chargeId, int param1, string productIdentifier) { heard.Add("paid " + chargeId + " " + productIdentifier); }
    }

    [Fact]
    public void IOSResultsReachThePaymentResultAndTheRegisteredCallback()
    {
        StartGame();
        IOSResults ios = new IOSResults();
        PaymentManager.instance.RegisterIOSCallback(ios);
        List<bool> results = new List<bool>();
        PaymentManager.instance.StartBuyItem(-1, (int)ItemIDCustom.Coin, 10000, (ok, id, n) => results.Add(ok));
        // The failure arrives as a Unity message sent by name to the payment manager's object; the
        // success is called by reflection on the SDK's non-public method.
        PaymentManager.instance.gameObject.SendMessage("OnIOSPayFail", "declined");
        typeof(PaymentSDK).GetMethod("OnIOSPaySuccess", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(PaymentManager.instance.paymentSdk, new object[] { true, 1, "coins" });
        // Only the failure reaches the buy callback. Both results reach the registered iOS
        // listener, and the success still credits 10000 coins.
        Assert.Equal(new[] { false }, results);
        Assert.Equal(new[] { "fail declined", "paid 1 coins" }, ios.heard);
        Assert.Equal(10000, Count(ItemIDCustom.Coin));
    }
}
