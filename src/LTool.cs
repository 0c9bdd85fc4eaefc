using System.IO;
using LitJson;

/// <summary>
/// Small file helpers.
/// </summary>
public static class LTool
{
    /// <summary>
    /// Writes data as JSON to path (the form FileUtil reads), indented when pretty.
    /// </summary>
    public static void SerializeInfo(object data, string path, bool pretty)
    {
        JsonWriter writer = new JsonWriter();
        writer.PrettyPrint = pretty;
        JsonMapper.ToJson(data, writer);
        File.WriteAllText(path, writer.ToString());
    }
}
