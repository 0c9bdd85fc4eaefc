using System.Collections.Generic;

/// <summary>
/// The addition table ("additionCfg"): the property lines that roles, weapons and the rest show by level.
/// </summary>
public class AdditionManager
{
    public static readonly AdditionManager instance = new AdditionManager();

    private List<AdditionItem> m_list = new List<AdditionItem>();

    private AdditionManager()
    {
        FileUtil.loadConfig("additionCfg", ref m_list, null);
    }

    /// <summary>
    /// Null for an id the table does not hold.
    /// </summary>
    public AdditionItem GetAddition(int id)
    {
        return m_list.Find(item => item.id == id);
    }
}
