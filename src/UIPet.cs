using UnityEngine;

/// <summary>
/// The pet screen.
/// </summary>
public class UIPet : MonoBehaviour
{
    public const string c_name = "UIPet";

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
    }
}
