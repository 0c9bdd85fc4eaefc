using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A payable table loaded from its config, with the player's current pick (ICurrentID) or picks (ICurrentIDs), kept in
/// PlayerPrefs under the table's name; DataController.SaveGameData writes them out.
/// </summary>
public abstract class PayDataManager<T> : IManager where T : PayDataConfig
{
    protected List<T> m_list = new List<T>();
    private readonly string m_name;

    protected PayDataManager(string name)
    {
        m_name = name;
        FileUtil.loadConfig(name, ref m_list, null);
    }

    public List<IPayData> IData
    {
        get { return m_list.ConvertAll<IPayData>(data => data); }
    }

    // The pick a new player has: none.
    protected virtual int defaultCurrentID
    {
        get { return 0; }
    }

    public int ICurrentID
    {
        get { return PlayerUtils.GetInt(m_name + "_current", defaultCurrentID); }
        set { PlayerUtils.Save(m_name + "_current", value); }
    }

    public List<int> ICurrentIDs
    {
        get
        {
            string ids = PlayerPrefs.GetString(m_name + "_currents", "");
            return ids.Length == 0 ? new List<int>() : new List<string>(ids.Split(',')).ConvertAll(int.Parse);
        }
        set { PlayerPrefs.SetString(m_name + "_currents", string.Join(",", value)); }
    }
}
