/*
 * Loads charge-point prices and per-item charge tables from config files. It picks the charge
 * point for a purchase request, hands it to the PaymentSDK component, and turns the platform's
 * result callback into saved statistics, granted items and notifications. StartPay and
 * StartPayByTag set the shared curItem and curInfo selection, StartPayment stores the request in
 * mLastRecord and calls the SDK, and OnPayHandleResult later reads that same selection, so one
 * purchase is tracked at a time. Start must run Initialize and LoadPayLog before any purchase or
 * statistics query, because mPayInfo stays null until LoadPayLog. Totals per charge point for all
 * time, the current day and the current run live in PayInfo, which is written to a file after each
 * recorded result and on destroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ItemID = ItemIDCustom;

[RequireComponent(typeof(PaymentSDK))]
public class PaymentManager : MonoBehaviour,OnConfirmPaymentListener
{
    /// <summary>
    /// Awake replaces this with its MD5Code.Encode result, so LoadPayLog, SavePayRecord and
    /// OnDestroy all read and write the file under the encoded name.
    /// </summary>
    string FILE_NAME = "_PAY_FILE";


    public PaymentSDK paymentSdk;

    /// <summary>
    /// Set in Awake; the static Find*Money helpers go through it, so they need Awake to have run
    /// first.
    /// </summary>
    public static PaymentManager instance;

    public PublicData publicData;
    /// <summary>
    /// Backing delegate for onPayResult, invoked from the finally block of OnPayHandleResult with
    /// the request code, result code, charge id and whether items were granted.
    /// </summary>
    private OnPayResult OnPayResult;

    public event OnPayResult onPayResult
    {
        add { OnPayResult += value; }
        remove { OnPayResult -= value; }
    }

    /// <summary>
    /// Index by charge id into the same PayItem objects held in mPayInfo.items, so counters raised
    /// through the dictionary also change the list that gets saved.
    /// </summary>
    private Dictionary<int, PayItem> mPayItems = new Dictionary<int, PayItem>();
    /// <summary>
    /// Mirrors mPayInfo.curDayItems and must be cleared whenever checkCurDay clears that list, or
    /// the two drift apart.
    /// </summary>
    private Dictionary<int, PayItem> mPayCurDayItems = new Dictionary<int, PayItem>();
    /// <summary>
    /// Starts empty each run, matching LoadPayLog clearing mPayInfo.curGameItems.
    /// </summary>
    private Dictionary<int, PayItem> mPayCurGameItems = new Dictionary<int, PayItem>();

    private PayInfo mPayInfo;
    /// <summary>
    /// Called once LoadPayLog has finished building the log and its indexes.
    /// </summary>
    public static OnLoadResult onResult;
    /// <summary>
    /// Invoked with true when a non-forced payment starts, and with false when any result,
    /// including a cancel, is handled.
    /// </summary>
    public static OnPayEvent OnPayEvent;

    private OnPaymentCallBack mPaymentCallBack;
    private OnCostCurrencyListener mCostCurrencyCallback;

    public IOSInf mIOSCallback;

    /// <summary>
    /// Charge item id to parsed item; ids must be unique, because Dictionary.Add throws on a
    /// repeated id.
    /// </summary>
    private Dictionary<int, ChargeItem> chargeIdToInfoMap = new Dictionary<int, ChargeItem>();
    /// <summary>
    /// Charge type to item ids in file order; key 5 additionally collects every loaded item,
    /// whatever its type.
    /// </summary>
    private Dictionary<int, List<int>> chargeTypeToChageIdMap = new Dictionary<int, List<int>>();
    /// <summary>
    /// The first item loaded with a tag wins; later items with the same tag are not indexed here.
    /// </summary>
    private Dictionary<string, ChargeItem> tagsToChargeIdMap = new Dictionary<string, ChargeItem>();
    /// <summary>
    /// Charge id to price config, replaced wholesale by ChagesConfigLoadResult.
    /// </summary>
    private Dictionary<int, chargeConfig> configs = new Dictionary<int, chargeConfig>();

    private Action _callback;
    /// <summary>
    /// Request code of the payment in progress, handed back to onPayResult listeners.
    /// </summary>
    private int requestCode;
    /// <summary>
    /// Item chosen for the pending purchase; null means a bare charge-id payment, for which
    /// SavePayRecord grants no items.
    /// </summary>
    private ChargeItem curItem;
    /// <summary>
    /// Entry chosen for the pending purchase; its chargeId decides the recorded price and the
    /// success counter, and its nums is passed to the callback.
    /// </summary>
    private ChargeItemContent curInfo;
    private int currentRequestCode;
    /// <summary>
    /// Arguments of the last StartPayment call, replayed by OnConfirm.
    /// </summary>
    private LastPaymentRecord mLastRecord = new LastPaymentRecord();

    /// <summary>
    /// Prefers versioned config names. With server version "3" it checks "chargeItems-v3" and
    /// "item_charge-v3" and keeps the base names when FileUtil.HasCfg finds no such config. It then
    /// loads the item table before the prices.
    /// </summary>
    public void Initialize()
    {
        string serverPayVersion = GameDataManager.getValstr(G_DataType.serverdataVersion);
        Debug.LogError(GameDataManager.getValstr(G_DataType.serverdataVersion));

        string newChargesFileName =chargesFileName + "-v" + serverPayVersion;
        if (FileUtil.HasCfg(newChargesFileName))
        {
            chargesFileName = newChargesFileName;
        }

        string newChargesFileName2 = chargesForItemFileName + "-v" + serverPayVersion;
        if (FileUtil.HasCfg(newChargesFileName2))
        {
            chargesForItemFileName = newChargesFileName2;
        }
        ChargesForItemsConfigLoadResult();
        ChagesConfigLoadResult();
    }

    /// <summary>
    /// Sets instance before initialising the SDK, and sends step logs before and after when the log
    /// manager exists.
    /// </summary>
    void Awake()
    {
        if (DevieceLogManager.instance != null)
        {
            DevieceLogManager.instance.sendStepLog(CheckPointStep.GameLoadingSDK);
        }

        instance = this;
        // Encoded here once, so every later file access uses the same name.
        FILE_NAME = MD5Code.Encode(FILE_NAME);
        paymentSdk = GetComponent<PaymentSDK>();
        if (paymentSdk != null)
        {
            paymentSdk.initPaymentSDK();
        }
        else
        {
            Debug.LogError("paymentSDK Empty");
        }
        if (DevieceLogManager.instance != null)
        {
            DevieceLogManager.instance.sendStepLog(CheckPointStep.GameLoadedSDK);
        }
    }

    /// <summary>
    /// 注册回调监听
    /// </summary>
    public void RegisterCallBack(OnPaymentCallBack OnConfirmPaymentCallBack)
    {
        this.mPaymentCallBack = OnConfirmPaymentCallBack;
    }

    public void RegisterIOSCallback(IOSInf inf)
    {
        mIOSCallback = inf;
    }

    public void RegisterCostCurrencyCallback(OnCostCurrencyListener callback)
    {
        mCostCurrencyCallback = callback;
    }

    /// <summary>
    /// Order matters: configs and the payment log must be loaded before the result handler is
    /// subscribed, since OnPayHandleResult dereferences mPayInfo through SavePayRecord.
    /// </summary>
    void Start()
    {
        Initialize();
        LoadPayLog();
        JavaInterface.self.OnPayResultHandle += OnPayHandleResult;
    }

    void OnDestroy()
    {
        JavaInterface.self.OnPayResultHandle -= OnPayHandleResult;
        // Saves the live log under the encoded name on teardown, in addition to the saves after
        // each result.
        LTool.SerializeInfo(mPayInfo, PathConfig.getFilePath(ConfigType.PRIVATE, FILE_NAME, true), false);
    }

    //读取计费配置文件
    private string chargesFileName = "chargeItems";
    public string chargesForItemFileName = "item_charge";
    /// <summary>
    /// Replaces configs only when the load returns rows, so an empty or failed load keeps the
    /// prices already loaded; chargeIds must be unique, or Add throws partway through.
    /// </summary>
    void ChagesConfigLoadResult()
    {
        List<chargeConfig> items = new List<chargeConfig>();
        FileUtil.loadConfig(chargesFileName, ref items, OnCfgUpgrade);

        if (items != null && items.Count > 0)
        {
            configs.Clear();
            int count = items.Count;
            chargeConfig info;
            for (int i = 0; i < count; i++)
            {
                info = items[i];
                info.Init();
                configs.Add(info.chargeId, info);
            }
        }
        else
        {
            Debug.LogError("加载 " + chargesFileName + "__出错，请修正");
        }
    }

    /// <summary>
    /// Passed to FileUtil.loadConfig as the upgrade callback; it re-runs the loader whose current,
    /// possibly versioned, name matches cfgName.
    /// </summary>
    void OnCfgUpgrade(string cfgName)
    {
        if (cfgName == chargesFileName)
        {
            ChagesConfigLoadResult();
        }
        else if (cfgName == chargesForItemFileName)
        {
            ChargesForItemsConfigLoadResult();
        }
    }

    /// <summary>
    /// Rebuilds the three lookup maps from the item table, clearing them only when rows were
    /// loaded, and skips null rows. Example: a row with id 7 and type 1 lands in
    /// chargeIdToInfoMap[7], in the list for key 1 and in the list for key 5, and in
    /// tagsToChargeIdMap if its tag is new.
    /// </summary>
    public void ChargesForItemsConfigLoadResult()
    {
        List<ChargeItemTmp> chargeItemTmps = new List<ChargeItemTmp>();
        FileUtil.loadConfig(chargesForItemFileName, ref chargeItemTmps, OnCfgUpgrade);
        if (chargeItemTmps != null && chargeItemTmps.Count > 0)
        {
            int count = chargeItemTmps.Count;
            chargeIdToInfoMap.Clear();
            chargeTypeToChageIdMap.Clear();
            tagsToChargeIdMap.Clear();

            ChargeItemTmp tmp;
            ChargeItem item;
            for (int i = 0; i < count; i++)
            {

                tmp = chargeItemTmps[i];
                if (tmp != null)
                {
                    item = tmp.Parse();
                    if (!chargeTypeToChageIdMap.ContainsKey(item.type))
                    {
                        chargeTypeToChageIdMap.Add(item.type, new List<int>());
                    }

                    // Key 5 is created on the first valid row and then receives every item id.
                    if (!chargeTypeToChageIdMap.ContainsKey(5))
                    {
                        chargeTypeToChageIdMap.Add(5, new List<int>());
                    }

                    if (!tagsToChargeIdMap.ContainsKey(item.tag))
                    {
                        tagsToChargeIdMap.Add(item.tag, item);
                    }
                    // Add throws if two rows share an id.
                    chargeIdToInfoMap.Add(item.id, item);
                    chargeTypeToChageIdMap[item.type].Add(item.id);
                    chargeTypeToChageIdMap[5].Add(item.id);
                }
            }
        }
        else
        {
            Debug.LogError("加载 " + chargesForItemFileName + "__出错，请修正");
        }
    }

    /// <summary>
    /// Passes a null callback, which clears any callback left from an earlier request.
    /// </summary>
    public bool StartBuyItem(int requestCode, ItemID itemId, int nums = 1)
    {
        return StartBuyItem(requestCode, (int)itemId, nums, null);
    }
    public bool StartUpgrade(int requestCode, int toLv, int id)
    {
        return StartUpgrade(requestCode, toLv, id, null);
    }

    /// <summary>
    /// Stores the callback before StartPay, which selects the first UPGRADE item and the entry
    /// matching id and level.
    /// </summary>
    public bool StartUpgrade(int requestCode, int toLv, int id, CallBack_Void_BII callback)
    {
        payCallback = callback;
        return StartPay(requestCode, (ItemID)id, toLv, ChargeType.UPGRADE);
    }
    public bool StartOneUpgrade(int requestCode, int itemId)
    {
        return StartOneUpgrade(requestCode, itemId, null);
    }

    /// <summary>
    /// One-key upgrades always request a quantity of 1.
    /// </summary>
    public bool StartOneUpgrade(int requestCode, int itemId, CallBack_Void_BII callback)
    {
        payCallback = callback;
        return StartPay(requestCode, (ItemID)itemId, 1, ChargeType.ONEKEY_UPGRADE);
    }

    public bool StartPayByTag(int requestCode, string tag, int nums)
    {
        return StartPayByTag(requestCode, tag, nums, null);
    }
    /// <summary>
    /// Returns false only for an unknown tag; otherwise payment starts at once, and nums has no
    /// effect on which entry is charged. The item's content must hold at least one entry, or
    /// content[0] throws.
    /// </summary>
    public bool StartPayByTag(int requestCode, string tag, int nums, CallBack_Void_BII callback)
    {
        payCallback = callback;
        ChargeItem item = FindChargeItemByTag(tag);
        if (item == null)
        {
            return false;
        }
        int count = item.content.Count;
        for (int i = 0; i < count; i++)
        {
            if (item.content[i].nums >= nums)
            {
                curInfo = item.content[i];
            }
        }

        // The pack is charged, recorded and credited under the charge point of its first entry.
        curInfo = item.content[0];
        curItem = item;

        // flag true keeps curItem and curInfo, so SavePayRecord can grant every entry when the
        // item's type is MULTIPLE.
        StartPayment(item.content[0].chargeId, requestCode, false, true);
        return true;
    }

    /// <summary>
    /// Clears the selection first, because findNearestChargeItem sets curInfo as a side effect and
    /// a leftover entry would otherwise pass the null check. Returns false when no item or no entry
    /// covers nums.
    /// </summary>
    public bool StartPay(int requestCode, ItemID itemId, int nums, ChargeType type)
    {
        curItem = null;
        curInfo = null;
        ChargeItem chargeItem = findNearestChargeItem((int)itemId, nums, type);
        if (chargeItem == null || curInfo == null)
        {
            return false;
        }
        curItem = chargeItem;


        if (curInfo != null)
        {
            // The configs indexer throws if the chosen chargeId has no price config.
            Debug.Log("StartPay : " + itemId + "__" + nums + "_花费_" + configs[curInfo.chargeId].money + "_元_");
        }
        else
        {
            Debug.Log("StartPay : " + type);
        }


        // When CfgType is 1, the request code is not -999, and Food or Wood is bought as an ITEM
        // with a cost listener registered, the purchase waits for the listener: yes starts
        // payment, no goes through OnCancel. The method then returns false even though payment may
        // follow. Without a listener it falls through to immediate payment.
        if (GameDataManager.getVali(G_DataType.CfgType) == 1
            && requestCode != -999 //聊天框透支
            && type == ChargeType.ITEM
            && (itemId == ItemID.Food || itemId == ItemID.Wood)
            )
        {
            if (mCostCurrencyCallback != null)
            {
                Item item = ItemManager.instance.GetItem(itemId);
                // The message uses the entry's price and the config's count, so chargeConfig.count
                // should match the quantity granted.
                string mesage = item.name + "不足，是否花费" + configs[curInfo.chargeId].money + "元购买" + configs[curInfo.chargeId].count + item.name;

                mCostCurrencyCallback.OnCost(requestCode, itemId, nums, mesage, b =>
                {
                    if (b)
                    {

                        StartPayment(curInfo.chargeId, requestCode, false, true);
                    }
                    else
                    {
                        OnCancel();
                    }
                });
                return false;
            }
        }
        StartPayment(curInfo.chargeId, requestCode, false, true);
        return true;
    }

    public bool StartBuyItem(int request, int itemId, int nums, CallBack_Void_BII callback)
    {
        payCallback = callback;
        return StartPay(request, (ItemID)itemId, nums, ChargeType.ITEM);
    }

    public ChargeItem getNearChargeItem()
    {
        return curItem;
    }

    public ChargeItemContent getNearChargeItemContent()
    {
        return curInfo;
    }

    ///<summary> find the nearest charge item for the item and the number </summary>
    /// <param name="itemId">item id</param>
    /// <param name="nums">item number</param>
    private ChargeItem findNearestChargeItem(int itemId, int nums, ChargeType type)
    {
        List<int> ids = chargeTypeToChageIdMap.ContainsKey((int)type) ? chargeTypeToChageIdMap[(int)type] : null;
        ChargeItem item = null;
        int id = -1;
        int len = 0;
        if (ids == null || ids.Count == 0)
        {
            return null;
        }

        if (type == ChargeType.MULTIPLE)
        {
            item = chargeIdToInfoMap[chargeTypeToChageIdMap[(int)type][0]];
            curInfo = item.content[0];
            return item;
        }

        if (type == ChargeType.ONEKEY_UPGRADE)
        {
            item = chargeIdToInfoMap[chargeTypeToChageIdMap[(int)type][0]];
            // Writes the requested id into the shared ChargeItem stored in chargeIdToInfoMap; it
            // stays there until the next upgrade lookup.
            item.itemId = itemId;
        }
        else if (type == ChargeType.UPGRADE)
        {
            item = chargeIdToInfoMap[chargeTypeToChageIdMap[(int)type][0]];
            item.itemId = itemId;
        }
        else
        {
            len = ids.Count;
            // With a single item of this type, that item is used even if its itemId differs from
            // the request.
            if (len > 1)
            {
                for (int i = 0; i < len; i++)
                {
                    id = ids[i];
                    item = chargeIdToInfoMap[id];
                    if (item.itemId == itemId)
                    {
                        break;
                    }
                    item = null;
                }
            }
            else
            {
                id = ids[0];
                item = chargeIdToInfoMap[id];
            }
        }
        if (item == null)
        {
            return null;
        }

        len = item.content.Count;
        for (int i = 0; i < len; i++)
        {
            ChargeItemContent content = item.content[i];
            // For ITEM only the quantity is checked; for other types the entry's itemId must also
            // match.
            if (type == ChargeType.ITEM)
            {
                if (content.nums >= nums)
                {
                    curInfo = content;
                    break;
                }
            }
            else
            {
                if (content.itemId == itemId && content.nums >= nums)
                {
                    curInfo = content;
                    break;
                }
            }
        }
        return item;
    }

    /// <summary>
    /// Returns the first item loaded with this tag, or null.
    /// </summary>
    public ChargeItem FindChargeItemByTag(string tag)
    {
        if (tagsToChargeIdMap.ContainsKey(tag))
        {
            return tagsToChargeIdMap[tag];
        }
        return null;
    }

    public void ClearRecord()
    {
    }

    /// <summary>
    /// Public entry for a raw charge id with no callback; it clears any stored callback through the
    /// overload below.
    /// </summary>
    public void StartPayment(int chargeId, int requestCode)
    {
        StartPayment(chargeId, requestCode, null);
    }

    /// <summary>
    /// force true, used only by OnConfirm, skips raising OnPayEvent(true) again. flag false
    /// replaces the selection with a bare entry carrying only the chargeId, so the result gets a
    /// price but no items are granted. Requires the PaymentSDK found in Awake.
    /// </summary>
    private void StartPayment(int chargeId, int requestCode, bool force, bool flag = false)
    {
        Debug.Log("StartPayment__" + force);
        if (!force)
        {
            if (OnPayEvent != null)
            {
                OnPayEvent.Invoke(true);
            }
        }
        if (!flag)
        {
            curItem = null;
            curInfo = new ChargeItemContent();
            curInfo.chargeId = chargeId;
        }
        this.requestCode = requestCode;
        // Saved so OnConfirm can repeat exactly this call.
        mLastRecord.requestCode = requestCode;
        mLastRecord.chargeId = chargeId;
        mLastRecord.flag = flag;

        paymentSdk.startPayment(chargeId);

    }

    /// <summary>
    /// True only for the channel ids listed, read from G_DataType.ChannelId.
    /// </summary>
    private bool ShowPriceInfoInPayConfirm()
    {
        string channelId = GameDataManager.getValstr(G_DataType.ChannelId);
        if (channelId == "0001582" || channelId == "0002160" || channelId == "3000000" || channelId == "1000000" || channelId == "2000000" || channelId == "0000700" ||
            channelId == "0002150" || channelId == "4000000" || channelId == "0002351" || channelId == "0001214")
        {
            return true;
        }
        return false;
    }
    ///<summary>
    /// 聊天框透支
    ///</summary>
    public void StartPayment(int chargeId, int requestCode, CallBack_Void_BII callback)
    {
        payCallback = callback;
        curInfo = null;
        curItem = null;
        StartPayment(chargeId, requestCode, false);
    }

    /// <summary>
    /// Uses the non-ITEM path of findNearestChargeItem with ChargeType.ALL, so entries must match
    /// itemId, and it may overwrite curInfo as a side effect.
    /// </summary>
    public ChargeItem getChargeItemInfo(int itemId, int nums)
    {
        return findNearestChargeItem(itemId, nums, ChargeType.ALL);
    }

    /// <summary>
    /// Repeats the selection of findNearestChargeItem for price lookups without touching curInfo,
    /// though the upgrade branches still rewrite the shared item's itemId. Types other than
    /// ONEKEY_UPGRADE, UPGRADE and ITEM leave item null and return null, as does a missing entry or
    /// price config.
    /// </summary>
    public chargeConfig getChargeConfig(ChargeType type, int itemId, int nums)
    {
        List<int> ids = chargeTypeToChageIdMap.ContainsKey((int)type) ? chargeTypeToChageIdMap[(int)type] : null;
        ChargeItem item = null;
        int id = -1;
        int len = 0;
        if (ids == null || ids.Count == 0)
        {
            return null;
        }

        if (type == ChargeType.ONEKEY_UPGRADE)
        {
            item = chargeIdToInfoMap[chargeTypeToChageIdMap[(int)type][0]];
            item.itemId = itemId;
        }
        else if (type == ChargeType.UPGRADE)
        {
            item = chargeIdToInfoMap[chargeTypeToChageIdMap[(int)type][0]];
            item.itemId = itemId;
        }
        else if (type == ChargeType.ITEM)
        {
            len = ids.Count;
            if (len > 1)
            {
                for (int i = 0; i < len; i++)
                {
                    id = ids[i];
                    item = chargeIdToInfoMap[id];
                    if (item.itemId == itemId)
                    {
                        break;
                    }
                    item = null;
                }
            }
            else
            {
                id = ids[0];
                item = chargeIdToInfoMap[id];
            }
        }
        ChargeItemContent content = null;

        chargeConfig config = null;
        if (item != null && item.content != null)
        {
            len = item.content.Count;
            for (int i = 0; i < len; i++)
            {
                ChargeItemContent tmpContent = item.content[i];
                if (type == ChargeType.ITEM)
                {
                    if (tmpContent.nums >= nums)
                    {
                        content = tmpContent;
                        break;
                    }
                }
                else
                {
                    if (tmpContent.itemId == itemId && tmpContent.nums >= nums)
                    {
                        content = tmpContent;
                        break;
                    }
                }
            }
            if (content != null)
            {
                if (configs != null && configs.ContainsKey(content.chargeId))
                    return configs[content.chargeId];
            }
        }
        return config;
    }

    #region 破碎大陆

    /// <summary>
    /// Daily counter kept in PlayerPrefs under "susuivalCount" as MD5Code.Encode of "day_count",
    /// where day is the day of the month.
    /// </summary>
    int susuivalCount = 0;
    /// <summary>
    /// Increments the counter and saves it tagged with today's day of the month.
    /// </summary>
    private void addSusuivalCount()
    {
        susuivalCount++;
        PlayerPrefs.SetString("susuivalCount", MD5Code.Encode(DateTime.Now.Day + "_" + susuivalCount.ToString()));
    }


    /// <summary>
    /// Restores the counter only when the stored day equals today's day of the month, so the same
    /// day number in another month also matches; the default "-1_0" never matches. Returns true
    /// once the count reaches 15. int.Parse throws on malformed stored text.
    /// </summary>
    private bool checkIsSusuivalFree()
    {
        string encodeStr = PlayerPrefs.GetString("susuivalCount", MD5Code.Encode("-1_0"));
        string decodeStr = MD5Code.Decode(encodeStr);
        string[] strs = decodeStr.Split("_".ToCharArray());
        if (int.Parse(strs[0] ?? "") == DateTime.Now.Day)
            susuivalCount = int.Parse(strs[1] ?? "");
        else
            susuivalCount = 0;
        Debug.Log(strs[0] + "," + susuivalCount);
        if (susuivalCount >= 15)
            return true;
        return false;
    }
    #endregion

    /// <summary>
    /// Writes an empty template under the base name "chargeItems", not a versioned one.
    /// </summary>
    [ContextMenu("创建计费点配置文件模板")]
    public static void CreateDefaultChargeItemsCfg()
    {
        List<chargeConfig> configs = new List<chargeConfig>();
        FileUtil.writeConfigToFile("chargeItems", configs);
    }

    [ContextMenu("创建物品计费配置文件模板")]
    public static void CreateDefaultItemChargeCfg()
    {
        List<ChargeItemTmp> configs = new List<ChargeItemTmp>();
        FileUtil.writeConfigToFile("item_charge", configs);
    }

    //今天付费价格
    public int getChargePriceCountForToday()
    {
        float result = 0;
        PayItem item;

        int count = mPayInfo.curDayItems.Count;
        for (int i = 0; i < count; i++)
        {
            item = mPayInfo.curDayItems[i];
            result += item.priceCount;
        }
        return (int)result;
    }

    /// <summary>
    /// Same sum over this run's entries, which LoadPayLog clears at startup.
    /// </summary>
    public int getChargeCountForGame()
    {
        float result = 0;
        PayItem item;

        int count = mPayInfo.curGameItems.Count;
        for (int i = 0; i < count; i++)
        {
            item = mPayInfo.curGameItems[i];
            result += item.priceCount;
        }
        return (int)result;
    }

    ///<summary>get accumulative payment amount</summary>
    public int getChargeCount()
    {
        return (int)mPayInfo.priceCount;
    }

    public bool HasChargeForTag(string tag)
    {
        return tagsToChargeIdMap.ContainsKey(tag);
    }

    /// <summary>
    /// Checks for an exact quantity, which is stricter than the selection. Example: entries of 10
    /// and 50 with count 30 make findNearestChargeItem pick 50, but this returns false. Types other
    /// than ITEM and the two upgrade types return false, and the lookup may overwrite curInfo.
    /// </summary>
    public bool HasChargeInfo(ChargeType type, ItemID itemId, int count)
    {
        ChargeItem info = null;
        info = findNearestChargeItem((int)itemId, count, type);
        if (info != null)
        {
            switch (type)
            {
                case ChargeType.ITEM:
                    if (info.itemId == (int)itemId)
                    {
                        int len = info.content.Count;
                        for (int i = 0; i < len; i++)
                        {
                            if (info.content[i].nums == count)
                            {
                                return true;
                            }
                        }
                    }
                    break;
                case ChargeType.UPGRADE:
                case ChargeType.ONEKEY_UPGRADE:
                    int num = info.content.Count;
                    for (int i = 0; i < num; i++)
                    {
                        if (info.content[i].itemId == (int)itemId && info.content[i].nums == count)
                        {
                            return true;
                        }
                    }
                    break;
            }
        }
        return false;

    }
    /// <summary>
    /// Returns the price config for a charge id, or null.
    /// </summary>
    public chargeConfig getChargeItem(int chargeId)
    {
        if (configs.ContainsKey(chargeId))
        {
            return configs[chargeId];
        }
        return null;
    }

    /// <summary>
    /// 增加计费点成功后的次数
    /// </summary>
    private void SetPaySuccessTimes(int chargeId)
    {
        int lastTimes = GetPaySuccessTimes(chargeId);
        lastTimes++;
        PlayerUtils.Save("pay_success_times_" + chargeId, lastTimes);
    }

    /// <summary>
    /// 获取计费点充值成功的次数
    /// </summary>
    public int GetPaySuccessTimes(int chargeId)
    {
        return PlayerUtils.GetInt("pay_success_times_" + chargeId, 0);
    }

    /// <summary>
    /// 根据tag 获取 计费点
    /// </summary>
    private chargeConfig FindChargeConfig(ChargeType type, int itemId, int nums, String tag = "")
    {
        ChargeItemContent tmpContent = null;

        switch (type)
        {
            case ChargeType.ITEM:
                break;
            case ChargeType.MULTIPLE:
                if (tagsToChargeIdMap.ContainsKey(tag))
                {
                    tmpContent = tagsToChargeIdMap[tag].content[0];
                }
                break;
            case ChargeType.ONEKEY_UPGRADE:
                break;
            case ChargeType.UPGRADE:
                break;
        }
        if (tmpContent != null)
        {
            if (configs.ContainsKey(tmpContent.chargeId))
            {
                return configs[tmpContent.chargeId];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the live PayInfo that SavePayRecord keeps updating.
    /// </summary>
    public PayInfo getChargeInfo()
    {
        return mPayInfo;
    }

    ///<summary>load the payment log file</summary>
    public void LoadPayLog()
    {
        bool hasErr = FileUtil.loadConfig(FILE_NAME, ref mPayInfo, null);

        Debug.Log("onLoadPayLogResult");
        if (hasErr || mPayInfo == null || mPayInfo.items == null)
        {
            mPayInfo = new PayInfo();

            FileUtil.writeConfigToFile(FILE_NAME, mPayInfo, true);
        }

        PayItem item;
        int count = mPayInfo.items.Count;
        for (int i = 0; i < count; i++)
        {
            item = mPayInfo.items[i];
            mPayItems.Add(item.chargeId, item);
        }
        checkCurDay();
        count = mPayInfo.curDayItems.Count;
        for (int i = 0; i < count; i++)
        {
            item = mPayInfo.curDayItems[i];
            mPayCurDayItems.Add(item.chargeId, item);
        }
        mPayInfo.curGameItems.Clear();
        if (onResult != null)
        {
            onResult();
        }
    }

    ///<summary>handle the payment result :resultCode code id</summary>
    public void OnPayHandleResult(int resultCode, int cid1, int _price)
    {
        Debug.Log("OnPayHandleResult___" + requestCode + "__" + cid1);

        int id = curInfo == null ? -1 : curInfo.chargeId;
        float price = configs.ContainsKey(id) ? configs[id].money : 0;
        if (OnPayEvent != null)
        {
            OnPayEvent.Invoke(false);
        }

        //增加计费点成功后的次数
        if (resultCode == 1)
        {
            int cId = curInfo == null ? -1 : curInfo.chargeId;
            SetPaySuccessTimes(cId);
        }

        bool dispalyInfo = false;
        try
        {

            // A cancel (-9) is not recorded, so no statistics change, no file write and no items.
            // Other non-success codes, such as 2 or -1, count as failures.
            if (resultCode != -9)
            {
                dispalyInfo = SavePayRecord(id, price, resultCode == 1);
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        finally
        {
            if (OnPayResult != null)
            {
                OnPayResult(requestCode, resultCode, id, dispalyInfo);
            }
            if (payCallback != null)
            {
                CallBack_Void_BII cb = payCallback;
                // Cleared before the call, so a callback that starts a new purchase can store its
                // own callback without it being wiped.
                payCallback = null;
                if (curInfo == null)
                {
                    cb(resultCode == 1, -1, -1);
                }
                else
                {
                    cb(resultCode == 1, curInfo.chargeId, curInfo.nums);
                }
            }
        }

    }

    /// <summary>
    /// Single slot: each Start* overload overwrites it, so only the latest request's callback
    /// fires.
    /// </summary>
    private CallBack_Void_BII payCallback;
    /// <summary>
    /// Updates three rows for the charge id: all-time, today and this run. Each is found through
    /// its index or created and added to both the index and the saved list. chargeCount counts
    /// every recorded attempt. A success adds the price everywhere and may grant items; a failure
    /// raises the failed counts. The file is written on every call, and the result is true when
    /// items were granted.
    /// </summary>
    private bool SavePayRecord(int charId, float price, bool isSuccess)
    {
        bool getItem = false;
        PayItem payItem = null;
        PayItem payItemCurDay = null;
        PayItem payItemCurGame = null;
        //all 
        if (!mPayItems.ContainsKey(charId))
        {
            payItem = new PayItem();
            payItem.chargeId = charId;
            mPayInfo.items.Add(payItem);
            mPayItems.Add(payItem.chargeId, payItem);

        }
        else
        {
            payItem = mPayItems[charId];
        }

        // On a day change checkCurDay has already cleared the saved list, so its index is cleared
        // here to match.
        if (!checkCurDay())
        {
            mPayCurDayItems.Clear();
        }
        if (!mPayCurDayItems.ContainsKey(charId)) //check date
        {
            payItemCurDay = new PayItem();
            payItemCurDay.chargeId = charId;
            mPayCurDayItems.Add(payItemCurDay.chargeId, payItemCurDay);
            mPayInfo.curDayItems.Add(payItemCurDay);
        }
        else
        {
            payItemCurDay = mPayCurDayItems[charId];
        }

        if (!mPayCurGameItems.ContainsKey(charId))
        {
            payItemCurGame = new PayItem();
            payItemCurGame.chargeId = charId;
            mPayCurGameItems.Add(payItemCurGame.chargeId, payItemCurGame);
            mPayInfo.curGameItems.Add(payItemCurGame);
        }
        else
        {
            payItemCurGame = mPayCurGameItems[charId];
        }
        mPayInfo.chargeCount++;
        if (isSuccess)
        {
            payItem.successCount++;
            payItem.priceCount += price;
            payItemCurDay.successCount++;
            payItemCurDay.priceCount += price;
            payItemCurGame.successCount++;
            payItemCurGame.priceCount += price;
            mPayInfo.priceCount += price;

            if (curItem != null && curItem.type == (int)ChargeType.ITEM)
            {
                // Grants curItem.itemId with the entry's nums; for ITEM purchases the entry's own
                // itemId is not used.
                ItemManager.instance.AddItem(curItem.itemId, curInfo.nums);
                getItem = true;
            }
            else if (curItem != null && curItem.type == (int)ChargeType.MULTIPLE)
            {
                // A pack grants every entry, each with its own item id and quantity.
                List<ChargeItemContent> items = curItem.content;
                int len = items.Count;
                for (int i = 0; i < len; i++)
                {
                    ItemManager.instance.AddItem(curItem.content[i].itemId, curItem.content[i].nums);
                }
                getItem = true;
            }
        }
        else
        {
            payItem.failedCount++;
            payItemCurDay.failedCount++;
            payItemCurGame.failedCount++;
            mPayInfo.failedCount++;
        }

        FileUtil.writeConfigToFile(FILE_NAME, mPayInfo, true);
        return getItem;
    }

    /// <summary>
    /// Builds a "Year_Month_Day" string from local time. It returns true when the stored string is
    /// empty or equal, and otherwise clears today's saved list. It always stores the new string. A
    /// fresh PayInfo has a null date, so its first check returns false and clears an already empty
    /// list.
    /// </summary>
    private bool checkCurDay()
    {
        bool result = false;
        DateTime now = DateTime.Now;
        string curStr = now.Year + "_" + now.Month + "_" + now.Day;
        result = "".Equals(mPayInfo.curDateStr) || curStr.Equals(mPayInfo.curDateStr);
        if (!result)
        {
            mPayInfo.curDayItems.Clear();
        }
        mPayInfo.curDateStr = curStr;
        return result;
    }

    /// <summary>
    /// Routes through the result handler with the cancel code, so listeners and the callback get a
    /// failure while nothing is recorded.
    /// </summary>
    public void OnCancel()
    {
        Debug.Log("cancel payment");
        OnPayHandleResult(PaymentResultCode.PAYMENT_CANCEL, -1, -1);
    }

    /// <summary>
    /// Replays the last StartPayment with force true, so OnPayEvent(true) is not raised twice; it
    /// keeps the saved flag, which preserves the selection made by StartPay or StartPayByTag.
    /// </summary>
    public void OnConfirm()
    {
        StartPayment(mLastRecord.chargeId, mLastRecord.requestCode, true, mLastRecord.flag);
    }

    /// <summary>
    /// Returns -1 when no ITEM entry covers the count or no price config exists.
    /// </summary>
    public static float FindItemBuyMoney(int itemId, int count)
    {
        chargeConfig config = instance.getChargeConfig(ChargeType.ITEM, itemId, count);
        if (config != null)
        {
            return config.money;
        }
        return -1;
    }

    public static float FindItemUpgradeMoney(int itemId, int count)
    {
        chargeConfig config = instance.getChargeConfig(ChargeType.UPGRADE, itemId, count);
        if (config != null)
        {
            return config.money;
        }
        return -1;
    }

    /// <summary>
    /// Quotes the one-key upgrade price for a quantity of 1, the same quantity StartOneUpgrade
    /// requests.
    /// </summary>
    public static float FindItemQuickUpgradeMoney(int itemId)
    {
        chargeConfig config = instance.getChargeConfig(ChargeType.ONEKEY_UPGRADE, itemId, 1);
        if (config != null)
        {
            return config.money;
        }
        return -1;
    }

    /// <summary>
    /// Prices a pack by its first entry's charge id. Any exception, such as a missing price config
    /// or an unset instance, is swallowed and yields -1.
    /// </summary>
    public static float FindGiftMoney(string giftTag)
    {
        try
        {
            ChargeItem item = instance.FindChargeItemByTag(giftTag);
            if (item != null && item.content != null && item.content.Count > 0)
            {
                int chargeId = item.content[0].chargeId;
                chargeConfig config = instance.getChargeItem(chargeId);
                return config.money;
            }
        }
        catch (Exception)
        {

        }
        return -1;
    }
}

/// <summary>
/// One statistics row per charge id; priceCount sums the configured money of successful payments.
/// </summary>
[Serializable]
public class PayItem
{
    public int chargeId;
    public float priceCount;//总价
    public int successCount;
    public int failedCount;

}

/// <summary>
/// Serialized payment log holding totals and three row lists: this run, today, and all time.
/// </summary>
[Serializable]
public class PayInfo
{
    public int version;
    public int chargeCount;
    public int failedCount;
    /// <summary>
    /// Date string last set by checkCurDay, used to detect a day change.
    /// </summary>
    public string curDateStr;
    public float priceCount;
    public List<PayItem> curGameItems; //本次运行的统计
    public List<PayItem> curDayItems; //当天的统计
    public List<PayItem> items; //总统计

    /// <summary>
    /// Creates the lists so a new log is usable at once; a loaded log without items is replaced in
    /// LoadPayLog.
    /// </summary>
    public PayInfo()
    {
        items = new List<PayItem>();
        curDayItems = new List<PayItem>();
        curGameItems = new List<PayItem>();
    }

}

public class ChargeData
{
    public List<ChargeItem> chargeItems;
    public List<chargeConfig> configs;
}
/// <summary>
/// Parsed charge item; type is compared with ChargeType values, and the order of content decides
/// which entry is selected.
/// </summary>
[Serializable]
public class ChargeItem
{
    public int id = 0;
    public int itemId = 0;
    public int type = 0;
    public string tag = "tag";
    public string desciption = "desc";
    public List<ChargeItemContent> content;
}

/// <summary>
/// Config row whose content is a comma-separated list of "itemId_nums_chargeId" entries. Example:
/// "101_10_5,101_50_6" gives two entries, one for 10 and one for 50.
/// </summary>
[Serializable]
public class ChargeItemTmp
{
    public int id = 0;
    public int itemId = 0;
    public int type = 0;
    public string tag = "tag";
    public string content = "";
    /// <summary>
    /// Empty segments, such as one left by a trailing comma, are skipped. Each other segment needs
    /// at least two parts or inforStrs[1] throws. A missing or unparsable part leaves 0, because
    /// TryParse sets its out value to 0 on failure.
    /// </summary>
    public ChargeItem Parse()
    {
        ChargeItem item = new ChargeItem();
        item.id = this.id;
        item.itemId = this.itemId;
        item.type = this.type;
        item.tag = this.tag;
        string[] tmpStrs = content.Split(',');
        int length = tmpStrs.Length;
        item.content = new List<ChargeItemContent>();
        for (int i = 0; i < length; i++)
        {
            if (string.IsNullOrEmpty(tmpStrs[i]))
                continue;
            string[] inforStrs = tmpStrs[i].Split('_');
            ChargeItemContent chargeItemContent = new ChargeItemContent();
            int.TryParse(inforStrs[0], out chargeItemContent.itemId);
            int.TryParse(inforStrs[1], out chargeItemContent.nums);
            if (inforStrs.Length > 2)
            {
                int.TryParse(inforStrs[2], out chargeItemContent.chargeId);
            }
            item.content.Add(chargeItemContent);
        }
        return item;
    }
}

[Serializable]
public class ChargeItemContent
{
    public int itemId;
    public int nums;
    public int chargeId;
}


/// <summary>
/// Price row for one charge id; count appears in the Food and Wood confirmation message.
/// </summary>
[Serializable]
public class chargeConfig
{
    public int chargeId = 0;
    public float money = 0;
    public int count = 1;
    public string desc = "desc";
    public string validateMessage = "";

    public void Init()
    {

    }
}

public class PublicData
{
    public int serverPetVersion = 1;
    public int localPetVersion = 2;
    public bool isNeedDeletLocal = false;
}

/// <summary>
/// Last StartPayment arguments, kept so OnConfirm can restart the same payment.
/// </summary>
class LastPaymentRecord
{
    public int requestCode;
    public int chargeId;
    public bool flag;
}

/// <summary>
/// Only PAYMENT_SUCCESS counts as a success; PAYMENT_CANCEL skips recording, and every other code
/// is recorded as a failure.
/// </summary>
public class PaymentResultCode
{
    public const int PAYMENT_SUCCESS = 1;
    public const int PAYMENT_FAILED = 2;
    public const int PAYMENT_NORESULT = -1;
    public const int PAYMENT_CANCEL = -9;
}
