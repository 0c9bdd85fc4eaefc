using UnityEngine;

/// <summary>
/// The backpack screen.
/// </summary>
public class UIBackpack : MonoBehaviour
{
    public const string c_name = "UIBackpack";

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
    }
}
