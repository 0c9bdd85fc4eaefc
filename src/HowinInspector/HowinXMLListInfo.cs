namespace HowinInspector
{
    /// <summary>
    /// A list of records as HowinXMLLoader keeps it in an XML file.
    /// </summary>
    public class HowinXMLListInfo<T>
    {
        public T[] Items;
    }
}
