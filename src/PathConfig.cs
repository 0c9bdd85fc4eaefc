using System.IO;
using UnityEngine;

/// <summary>
/// Where the files the game writes live: a folder a ConfigType under Application.persistentDataPath, one JSON file a name.
/// </summary>
public static class PathConfig
{
    public static string getFilePath(ConfigType type, string fileName, bool createFolder)
    {
        string folder = Path.Combine(Application.persistentDataPath, type.ToString().ToLowerInvariant());
        if (createFolder)
        {
            Directory.CreateDirectory(folder);
        }
        return Path.Combine(folder, fileName + ".json");
    }
}
