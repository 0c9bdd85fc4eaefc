using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's items: the item table ("itemCfg") with the count and level held of each, kept across runs through PlayerUtils.
/// Every change of a count sends an ItemCountChangeEvent, every change of a level an ItemUpgradeEvent.
/// </summary>
public class ItemManager : MonoBehaviour
{
    public static ItemManager instance;

    const string m_stringFileName = "itemCfg";
    private Dictionary<int, Item> m_items = new Dictionary<int, Item>();

    void Awake()
    {
        instance = this;
        List<Item> list = new List<Item>();
        FileUtil.loadConfig(m_stringFileName, ref list, null);
        foreach (Item item in list)
        {
            item.Count = PlayerUtils.GetInt("item_count_" + item.itemId, item.Count);
            item.Level = PlayerUtils.GetInt("item_level_" + item.itemId, item.Level);
            m_items[item.itemId] = item;
        }
    }

    /// <summary>
    /// Null for an id the item table does not hold.
    /// </summary>
    public Item GetItem(int itemId)
    {
        Item item;
        m_items.TryGetValue(itemId, out item);
        return item;
    }

    public Item GetItem(ItemIDCustom itemId)
    {
        return GetItem((int)itemId);
    }

    /// <summary>
    /// A copy of the item that carries the given count, for showing a reward; the player's own count is untouched.
    /// </summary>
    public Item CloneItem(int itemId, int count)
    {
        Item item = GetItem(itemId);
        if (item == null)
        {
            return null;
        }
        Item clone = new Item();
        clone.itemId = item.itemId;
        clone.name = item.name;
        clone.spriteName = item.spriteName;
        clone.tag = item.tag;
        clone.description = item.description;
        clone.Level = item.Level;
        clone.Count = count;
        return clone;
    }

    public void AddItem(int itemId, int count)
    {
        Item item = GetItem(itemId);
        if (item == null)
        {
            Debug.LogError("ItemManager: no item " + itemId);
            return;
        }
        SetCount(item, item.Count + count);
    }

    public void AddItem(ItemIDCustom itemId, int count)
    {
        AddItem((int)itemId, count);
    }

    /// <summary>
    /// Takes count of the item only when the player holds that many; returns whether it did.
    /// </summary>
    public bool UseItem(int itemId, int count)
    {
        Item item = GetItem(itemId);
        if (item == null || item.Count < count)
        {
            return false;
        }
        SetCount(item, item.Count - count);
        return true;
    }

    public bool UseItem(ItemIDCustom itemId, int count)
    {
        return UseItem((int)itemId, count);
    }

    public void UpgradeItemTo(ItemIDCustom itemId, int level)
    {
        Item item = GetItem(itemId);
        if (item == null)
        {
            Debug.LogError("ItemManager: no item " + itemId);
            return;
        }
        item.Level = level;
        PlayerUtils.Save("item_level_" + item.itemId, level);
        GameEventDispatcher.dispatcherEvent(this, new ItemUpgradeEvent(item.itemId));
    }

    void SetCount(Item item, int count)
    {
        item.Count = count;
        PlayerUtils.Save("item_count_" + item.itemId, count);
        GameEventDispatcher.dispatcherEvent(this, new ItemCountChangeEvent(item.itemId));
    }
}
