using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hides UI objects and stores them in per-key lists for later reuse, instead of destroying them.
/// </summary>
class UIBufferHelper : MonoBehaviour
{
    /// <summary>
    /// Static, so the lists outlive any one helper and are shared by all of them. Each key maps to
    /// the list of hidden objects made from it.
    /// </summary>
    public static Dictionary<GameObject, List<GameObject>> s_dictPoor = new Dictionary<GameObject, List<GameObject>>();

    /// <summary>
    /// 销毁对象
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="key"></param>
    /// <param name="duration"></param>
    public void DestroyObject(GameObject obj, GameObject key, float duration)
    {
        // The coroutine runs on this helper, so it stops if the helper is disabled or destroyed
        // before the delay ends, and the object then never reaches the pool.
        StartCoroutine(DestroyObjectLater(obj, key, duration));
    }
    IEnumerator DestroyObjectLater(GameObject obj, GameObject key, float duration)
    {
        // Uses scaled time, so with Time.timeScale at zero the delay does not elapse.
        yield return new WaitForSeconds(duration);
        DestroyObject(obj,key);
        yield break;
    }
    /// <summary>
    /// 对象重新放回
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="key"></param>
    public void DestroyObject(GameObject obj, GameObject key)
    {
        // A null or already destroyed object is skipped, so it never enters the pool.
        if (obj != null)
        {
            // Deactivates before storing, so every pooled object is hidden. Nothing here checks
            // for duplicates, so returning the same object twice adds it twice.
            obj.SetActive(false);
            getListPoor(key).Add(obj);
        }
    }

    /// <summary>
    /// 获取当前对象的对象池
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static List<GameObject> getListPoor(GameObject key)
    {
        // Creates the list on first use, so callers always get a list and never need to check for
        // a missing key.
        if (!s_dictPoor.ContainsKey(key))
        {
            s_dictPoor.Add(key, new List<GameObject>());
        }
        return s_dictPoor[key];
    }
}

/// <summary>
/// 游戏模式
/// </summary>
public enum GameModel
{
    None,
    冒险模式 = 1,
    多人模式,
    竞技场模式,
    捕鱼模式,
    射击模式,
}




/// <summary>
/// 技能类型
/// </summary>
public enum TypeSkill
{
    None,
    防护盾 = 1,
    鼻涕虫,
    点石成金,
    小兔子,
    动感光波,
    拾取或咬怪,
}

/// <summary>
/// 计时方式
/// </summary>
public enum TypeTimer
{
    Hours_Minuts_Seconds,//时：分：秒
    Minuts_Seconds,//分 ：秒
    Seconds,//秒
}

public enum DealReason
{
    Unlock,//解锁
    Upgrade,//升级
    QuickUpgrade,//一键升级
    Other,//其他暂时无用
    Intelligent,//智能升级 用于辅助功能（没信息迷宫） 1次升1级 按解锁价格升级
    EQUIP = Unlock,//the role screen's names for Unlock, Upgrade and QuickUpgrade
    UPGRADE = Upgrade,
    QUICK_UPGRADE = QuickUpgrade,
}

/// <summary>
/// 类型加载方法加载 打开界面
/// </summary>
public enum TypeLoad
{
    Intelligent,
    Manually,
}

/// <summary>
/// 类型按钮按下弹该按钮
/// </summary>
public enum TypeButtonPay
{
    None,
    Unlock,//解锁按钮
    Upgrade,//升级按钮
    Reborn,//重生按钮
    QuickUpgrade,//快速升级按钮
    QuickReborn,//快速重生
    Always,//按钮一直可按
    Normal = None,//the screens' names for None, Unlock, Upgrade and QuickUpgrade
    UPGRADETYPE_UNLOCK = Unlock,
    UPGRADETYPE_ROLE = Upgrade,
    UPGRADETYPE_QUICK = QuickUpgrade,
}

/// <summary>
/// 所有道具id
/// </summary>
public enum ItemIDCustom
{
    None = 0,
    Diamond = 1,//钻石
    Coin,//金币
    DiamondID = Diamond,//the payment code's names for Diamond and Coin
    CoinID = Coin,
    Food = 4000,//食物
    Wood,//木材

    FishQun1 = 3 ,//鱼群1
    FishQun2,//鱼群2
    FishQun3,//鱼群3

    Pet_Skill = 11,//宠物技能点
    /// <summary>
    /// Values here are not contiguous and some repeat: 红包炸弹 and Time are both 808, so casts from
    /// int and equality checks cannot tell them apart.
    /// </summary>
    Physical = 240,
    Resurrect = 800,//复活
    Lottery = 801,//抽奖
    Free_Game = 802,//免费抽奖
    VIP = 803,//VIP
    Level_Star = 804,//关卡评分 没有 星星
    Car = 805,//车
    Boomb = 806,//炸弹
    Grass = 807,//草地
    Time = 808,//时间
    Oil = 820,
    Equip_Start = 850,
    Skin_Start = 900,
    Rider_Start = 930,//坐骑开始的id
    Snow_Board = 960,
    DoubleAttack = 1000,//双倍攻击
    HpRecover = 1001,//回血
    YiJiBiSha = 1002,//一记必杀
    PAOZHU = 1003,//泡泡球

    Magnet = 20,//磁铁
    RideShard = 21,//机甲碎片
    Pet1 = 31,//宠物蛋 1，2，3
    Pet2,
    Pet3,
    PetMax = 49,//宠物蛋 1，2，3 最大
    Role1 = 100,//让玩家可见的道具从100开始
    ROLE = Role1,//角色开始的id
    Suipian1 = 51,//碎片
    ToyCard1 = 201,//玩具卡 四个
    ToyCard2,
    ToyCard3,
    ToyCard4,
    PetNet = 70,//宠物抓到鱼
    Fish1 = 71,//鱼雷

    ReelStart = 1020,//转盘开始
    FragmentStart = 1040,//碎片开始
    WeaponStart = 1100,//武器开始//多余
    GameLevel = 1150,
    Egg = 1160,//生蛋
    张小杰 = 103,
    红包炸弹 = 808,
    实物转盘消耗 = 300,
    在线领取奖励 = 3000,//在线领取奖励
    导演的礼物 = 3001,//导演的礼物
    翻牌界面消耗 = 3002,//翻牌消耗十全币
    重新录制 = 3003,//用于重新录制视频
    兑换券瓦努阿图 = 2000,//兑换券瓦努阿图
    兑换券加拿大,//兑换券加拿大
    兑换券澳大利亚,//兑换券澳大利亚
    兑换券斯里兰卡,//兑换券斯里兰卡
    兑换券古巴,//兑换券古巴
    兑换券泰国,//兑换券泰国
    兑换券日本,//兑换券日本
    话费 = 2007,
    红包,
    Skill = 150,//技能
    Hat = 400,//帽子
    Backpack = 500,//背饰
    Collocation = 600,
    Package = 120,//包裹
    Fish = 1200,//鱼类图鉴
    Ship = 1300,//船图鉴
    Companion = 1400,//伙伴图鉴
}

/// <summary>
/// 付费点
/// </summary>
public enum PayPosCustom
{
    UnDefine = -2,
    None = -1,
    AD = 1,
    选人界面,
    武器界面,
    宠物界面,
    坐骑界面,
    换肤界面,
    选关界面,
    关前推送界面,
    结算推送界面,
    升级界面,
    游戏中升级界面,
    商店界面,
    十连抽界面,
    大转盘界面,
    VIP界面,
    运行界面,
    死亡复活界面,
    提升能力界面,
    账号升级界面,
    掉落礼包,
    大礼包界面,
    关卡结算界面,
    翻牌界面,
    结束重新开始游戏界面,
    装备界面=30,
    试衣间,
    在线奖励界面,
    热气球界面,
    船界面,
    全明星赛入口,
    导演的礼物界面,
    重走世界尽头入口,
    学习技能界面,
    实物转盘界面,
    重新录制 = 40 ,//用于重新录制视频
    购买红包炸弹,
    装扮界面,
    帽子界面,
    背包界面,
    鱼界面,
    春日防卫队界面,
    春日防卫队升级界面,
    船升级界面,
    春日防卫队主界面,
    提升战力界面,
    提示界面,
    活动界面,
    捕鱼争霸赛详情界面,
    道具购买界面,
    继续追击界面,
    主界面,
    关卡详情界面,
    体力界面,
    担保,
    ROLE = 选人界面,//the role screen's name for 选人界面
    GameRunWeaponButton = 运行界面,//the run screen's weapon offer
}

/// <summary>
/// tag字符串标识
/// </summary>
public static class TagString
{
    public const string Role = "role";
    public const string Package = "ballonpackage";
    public const string Equipment = "equipment";
    public const string Hat = "hat";
    public const string Backpack = "backpack";
    public const string Skin = "skin";
    public const string Pet = "pet";
    public const string Collocation = "collocation";
    public const string Fish = "fish";
    public const string Ship = "ship";
    public const string Rider = "rider";
    public const string Companion = "companion";
    public const string Fragment = "fragment";
    public const string Prop = "prop";
}
