using UnityEngine;

/// <summary>
/// The equipment (weapon) screen.
/// </summary>
public class EquipmentUI : MonoBehaviour
{
    public const string c_name = "EquipmentUI";

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
    }
}
