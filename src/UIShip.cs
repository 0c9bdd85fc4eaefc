using UnityEngine;

/// <summary>
/// The ship screen.
/// </summary>
public class UIShip : MonoBehaviour
{
    public const string c_name = "UIShip";

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
    }
}
