using UnityEngine;

/// <summary>
/// The seven-day reward panel, shown over the role screen when it opens.
/// </summary>
public class SevenDayRewardUI : MonoBehaviour
{
    public const string c_name = "SevenDayRewardUI";

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
    }
}
