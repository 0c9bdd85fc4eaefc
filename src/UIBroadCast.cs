using UnityEngine;

/// <summary>
/// The broadcast bar that the menus show above their panels.
/// </summary>
public class UIBroadCast : MonoBehaviour
{
    public const string c_name = "UIBroadCast";
    public static UIBroadCast instance;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int depth)
    {
        UIManager.instance.ShowPanel(c_name, depth);
    }

    public static void Hide()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
    }

    /// <summary>
    /// Puts the bar above the panels shown before.
    /// </summary>
    public void setToTop()
    {
        transform.SetAsLastSibling();
    }
}
