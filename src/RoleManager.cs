/// <summary>
/// The roles ("roleCfg") and the player's current role, the first shown one for a new player.
/// </summary>
public class RoleManager : PayDataManager<RoleAttr>
{
    public static readonly RoleManager instance = new RoleManager();

    private RoleManager() : base("roleCfg")
    {
    }

    protected override int defaultCurrentID
    {
        get { return getRoleAttrsByItemIDByIndex(1).itemID; }
    }

    /// <summary>
    /// The role shown at that place of the role screen (from 1), or null.
    /// </summary>
    public RoleAttr getRoleAttrsByItemIDByIndex(int showIndex)
    {
        return m_list.Find(role => role.showIndex == showIndex);
    }

    public int getRoleCount()
    {
        return m_list.Count;
    }

    public RoleAttr getRoleAttr(int itemId)
    {
        return m_list.Find(role => role.itemID == itemId);
    }
}
