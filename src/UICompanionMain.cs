/*
 * Shows the companion screen through GameHelper, finding the panel by its name c_name.
 */
using UnityEngine;

/// <summary>
/// The companion screen.
/// </summary>
public class UICompanionMain : MonoBehaviour
{
    public const string c_name = "UICompanionMain";

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
    }
}
