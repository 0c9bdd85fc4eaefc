using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's saved settings, one value a key of G_DataType, kept across runs in PlayerPrefs; an unset key reads as 0 or "".
/// 角色金币 is the coin item's count (ItemManager).
/// </summary>
public static class GameDataManager
{
    static string Key(G_DataType type)
    {
        return "G_DataType." + type;
    }

    // The flag the callers pass (false in every call) changes nothing here.
    public static string getValstr(G_DataType type, bool flag = false)
    {
        return PlayerPrefs.GetString(Key(type), "");
    }

    public static int getVali(G_DataType type, bool flag = false)
    {
        if (type == G_DataType.角色金币)
            return ItemManager.instance.GetItem(ItemIDCustom.Coin).Count;
        int value;
        return int.TryParse(getValstr(type), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    public static void setVal(G_DataType type, string value)
    {
        PlayerPrefs.SetString(Key(type), value);
    }

    public static void setVal(G_DataType type, int value)
    {
        setVal(type, value.ToString(CultureInfo.InvariantCulture));
    }

    public static void addVal(G_DataType type, int value)
    {
        if (type == G_DataType.角色金币)
            ItemManager.instance.AddItem(ItemIDCustom.Coin, value);
        else
            setVal(type, getVali(type) + value);
    }
}
