using UnityEngine;

/// <summary>
/// The map screen, where a game is started from.
/// </summary>
public class UIMapManager : MonoBehaviour
{
    public const string c_name = "UIMap";
    public static UIMapManager instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowMap()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
    }
}
