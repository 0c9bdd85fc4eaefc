using UnityEngine;

/// <summary>
/// A view's back button (a child of the view): closes the view and shows the role screen again, on the current role.
/// </summary>
public class UIBackToMain : MonoBehaviour
{
    public void OnClickBack()
    {
        GameHelper.HidePanelPoor(UIManager.instance, transform.parent.name, false);
        UIMain.Show(false);
    }
}
