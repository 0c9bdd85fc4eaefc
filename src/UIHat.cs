using UnityEngine;

/// <summary>
/// The hat screen.
/// </summary>
public class UIHat : MonoBehaviour
{
    public const string c_name = "UIHat";

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
    }
}
