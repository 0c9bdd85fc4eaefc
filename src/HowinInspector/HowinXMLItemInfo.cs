namespace HowinInspector
{
    /// <summary>
    /// A record of a list kept as an XML file (HowinXMLListInfo, through HowinXMLLoader).
    /// </summary>
    public class HowinXMLItemInfo
    {
    }
}
