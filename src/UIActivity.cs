using UnityEngine;

/// <summary>
/// The activity (multiplayer) screen.
/// </summary>
public class UIActivity : MonoBehaviour
{
    public const string c_name = "UIActivity";

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
    }
}
