using System;
using UnityEngine;

/// <summary>
/// A row of a payable table (roles, equipment, backpacks, companions, pets): the item it stands for, its levels and
/// reborns, the pay configs that unlock and upgrade it, and the additions (AdditionManager) each property shows by level.
/// </summary>
[Serializable]
public class PayDataConfig : IPayData, IPropertyData
{
    public int itemID;
    public int minLevel = 1;
    // Levels of one reborn cycle; an item with rebornMaxCount reborns goes up to maxLevel * (rebornMaxCount + 1).
    public int maxLevel = 1;
    public int rebornMaxCount;
    public int unlockPayConfigId;
    // The price of the step up from level 1, 2, ...; the last one also serves every higher level.
    public int[] upgradePayConfigIds = new int[0];
    public int quickUpgradePayConfigId;
    public int quickRebornPayConfigId;
    // The first addition id of each property: the addition at a level is that id plus the level.
    public int[] properties = new int[0];

    public Item Iitem
    {
        get { return ItemManager.instance.GetItem(itemID); }
    }

    /// <summary>
    /// Raises the item to the level the deal stands for when the pay logic has not already (an unlock reaches its minimum level there).
    /// </summary>
    public virtual void dealSuccess(DealReason reason, int toLevel)
    {
        if (Iitem.Level < toLevel)
        {
            ItemManager.instance.UpgradeItemTo((ItemIDCustom)itemID, toLevel);
        }
    }

    public int getPayConfigIDUnlock()
    {
        return unlockPayConfigId;
    }

    public int getPayConfigIDUpgradeByLevel(int level)
    {
        return upgradePayConfigIds[Mathf.Clamp(level - 1, 0, upgradePayConfigIds.Length - 1)];
    }

    public int getPayConfigIDQuickReborn()
    {
        return quickRebornPayConfigId;
    }

    public int getPayConfigIDQuickUpgrade()
    {
        return quickUpgradePayConfigId;
    }

    public int getMaxLevel()
    {
        return maxLevel;
    }

    public int getMinLevel()
    {
        return minLevel;
    }

    public bool isGet()
    {
        return Iitem.Count > 0;
    }

    public int getRebornMaxCount()
    {
        return rebornMaxCount;
    }

    /// <summary>
    /// The addition id of a property at a level, the level kept between the minimum and the top level.
    /// </summary>
    public int getPropertyDataByLevel(int level, int index)
    {
        return properties[index] + Mathf.Clamp(level, minLevel, maxLevel * (rebornMaxCount + 1));
    }
}
