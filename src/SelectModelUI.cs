using UnityEngine;

/// <summary>
/// The mode-select screen, where the role screen closes to.
/// </summary>
public class SelectModelUI : MonoBehaviour
{
    public const string c_name = "SelectModelUI";

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
    }
}
