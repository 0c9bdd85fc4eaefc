using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// The game's JSON tables and files, read and written through LitJson. A table ships under Assets/Resources/Config; a copy
/// written under the PRIVATE folder (PathConfig) replaces it, and each listener that loaded the table is told its name once.
/// </summary>
public static class FileUtil
{
    const string RESOURCES_FOLDER = "Config/";
    static Dictionary<string, List<CallBack_Void_S>> s_listeners = new Dictionary<string, List<CallBack_Void_S>>();

    public static bool HasCfg(string name)
    {
        return File.Exists(PathConfig.getFilePath(ConfigType.PRIVATE, name, false)) || Resources.Load<TextAsset>(RESOURCES_FOLDER + name) != null;
    }

    /// <summary>
    /// Fills data from the named file: the replaced copy if there is one, else the shipped table (never for isPrivate data).
    /// onUpdated, if given, is told when the table is replaced. Returns true when there is an error (no file, or bad JSON);
    /// data is then left as it was.
    /// </summary>
    public static bool loadConfig<T>(string name, ref T data, CallBack_Void_S onUpdated, bool isPrivate = false)
    {
        if (onUpdated != null)
        {
            List<CallBack_Void_S> list;
            if (!s_listeners.TryGetValue(name, out list))
            {
                s_listeners[name] = list = new List<CallBack_Void_S>();
            }
            if (!list.Contains(onUpdated))
            {
                list.Add(onUpdated);
            }
        }
        string json = null;
        string path = PathConfig.getFilePath(ConfigType.PRIVATE, name, false);
        if (File.Exists(path))
        {
            json = File.ReadAllText(path);
        }
        else if (!isPrivate)
        {
            TextAsset asset = Resources.Load<TextAsset>(RESOURCES_FOLDER + name);
            json = asset != null ? asset.text : null;
        }
        if (json == null)
        {
            return true;
        }
        try
        {
            data = JsonMapper.ToObject<T>(json);
            return false;
        }
        catch (JsonException e)
        {
            Debug.LogError("FileUtil: " + name + ": " + e.Message);
            return true;
        }
    }

    /// <summary>
    /// Writes data as the named file under the PRIVATE folder. A table written so (not isPrivate data) is replaced, and
    /// its listeners are told.
    /// </summary>
    public static void writeConfigToFile<T>(string name, T data, bool isPrivate = false)
    {
        LTool.SerializeInfo(data, PathConfig.getFilePath(ConfigType.PRIVATE, name, true), false);
        List<CallBack_Void_S> list;
        if (!isPrivate && s_listeners.TryGetValue(name, out list))
        {
            foreach (CallBack_Void_S listener in list.ToArray())
            {
                listener(name);
            }
        }
    }
}
