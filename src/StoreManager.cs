/*
 * Keeps the store item list from the "shopCfg" config behind a lazily created single instance.
 * First access builds it and loads the list, and OnConfigUpdateResult, handed to the loader as its
 * callback, reloads it for that config name. Each lookup returns the first match in list order, or
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreManager 
{
    const string m_stringFileName = "shopCfg";
    private static StoreManager s_instance;
    public static StoreManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new StoreManager();
                // init runs only when the instance is first created.
                s_instance.init();
            }
            return s_instance;
        }
    }
    private List<StoreItemModel> m_listStoreItem;

    private void init() { LoadConfig(); }
    private void LoadConfig()
    {
        m_listStoreItem = new List<StoreItemModel>();
        FileUtil.loadConfig<List<StoreItemModel>>(m_stringFileName, ref m_listStoreItem, new CallBack_Void_S(OnConfigUpdateResult), false);
    }

    public void OnConfigUpdateResult(string cfgName)
    {
        // Notices for other config names are ignored.
        if (cfgName == m_stringFileName)
        {
            LoadConfig();
        }
    }
    public int getCount()
    {
        return m_listStoreItem.Count;
    }
    public StoreItemModel getStoreItemByIndex(int index)
    {
        // index must be in 0..getCount()-1, or List throws ArgumentOutOfRangeException.
        return m_listStoreItem[index];
    }

    public StoreItemModel getStoreItemByFish()
    {
        foreach (StoreItemModel m in m_listStoreItem)
        {
            if (m.fish)
                return m;
        }
        return null;
    }

    /// <summary>
    /// Both itemID and count must match, so item 5 with count 1 and item 5 with count 10 are
    /// separate entries.
    /// </summary>
    public StoreItemModel getStoreItemByItemIDCount(int itemID,int count)
    {
        foreach (StoreItemModel m in m_listStoreItem)
        {
            if (m.itemId == itemID && m.count == count)
            {
                return m;
            }
        }
        return null;
    }

    /// <summary>
    /// Only entries flagged isConfirm are considered, and their iconName is returned.
    /// </summary>
    public string getStoreConfirmByItemID(int itemID)
    {
        foreach (StoreItemModel m in m_listStoreItem)
        {
            if (m.isConfirm && m.itemId == itemID)
            {                
                return m.iconName;
            }
        }
        return null;
    }
}
