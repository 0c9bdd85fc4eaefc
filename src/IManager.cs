using System.Collections.Generic;

public enum FishRewardType
{
    /// <summary>
    /// Starts at 3, so its values carry on upward from there.
    /// </summary>
    鱼群 = 3,
    鲨鱼,
    鱼群2,
    奖励关 = 鱼群,//the bonus round's names for the same three rounds: the layout round, the shark chase, the second layout round
    追赶关 = 鲨鱼,
    奖励关2 = 鱼群2,
}

/// <summary>
/// Gives access to a set of payable entries plus the currently selected id or ids.
/// </summary>
public interface IManager
{
    List<IPayData> IData { get; }
    int ICurrentID { get; set; }
    List<int> ICurrentIDs { get; set; }
}

/// <summary>
/// 支付执行功能
/// </summary>
public interface IPayData : IItemData
{
    /// <summary>
    /// Called after a deal succeeds, with the reason and the level to apply.
    /// </summary>
    void dealSuccess(DealReason reason, int toLevel);

    /// <summary>
    /// 通过解锁需要的道具id
    /// </summary>
    /// <returns></returns>
    int getPayConfigIDUnlock();

    /// <summary>
    /// 通过等级id
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    int getPayConfigIDUpgradeByLevel(int level);

    /// <summary>
    /// 通过id重生
    /// </summary>
    /// <returns></returns>
    int getPayConfigIDQuickReborn();

    /// <summary>
    /// 通过id快速升级
    /// </summary>
    /// <returns></returns>
    int getPayConfigIDQuickUpgrade();

    /// <summary>
    /// 武器最大等级
    /// </summary>
    /// <returns></returns>
    int getMaxLevel();

    /// <summary>
    /// 初始化等级
    /// </summary>
    /// <returns></returns>
    int getMinLevel();

    /// <summary>
    /// 是否获得
    /// </summary>
    /// <returns></returns>
    bool isGet();

    /// <summary>
    /// 重生数量
    /// </summary>
    /// <returns></returns>
    int getRebornMaxCount();
}

/// <summary>
/// 道具功能
/// </summary>
public interface IItemData
{
    Item Iitem { get; }
}

/// <summary>
/// 属性功能
/// </summary>
public interface IPropertyData
{
    /// <summary>
    /// 得到等级
    /// </summary>
    /// <param name="level"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    int getPropertyDataByLevel(int level, int index);
}
