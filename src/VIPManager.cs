using System.Collections.Generic;

/// <summary>
/// The VIP offers ("vipCfg").
/// </summary>
public static class VIPManager
{
    /// <summary>
    /// The offer on sale, or null when there is none.
    /// </summary>
    public static VipMessage getBuyMessage()
    {
        List<VipMessage> list = new List<VipMessage>();
        FileUtil.loadConfig("vipCfg", ref list, null);
        return list.Count > 0 ? list[0] : null;
    }
}
