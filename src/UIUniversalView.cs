using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A prompt with a title, a message, an item's icon and an OK and a cancel button; the buttons tell the callback the
/// answer, and the caller closes it (Hide).
/// </summary>
public class UIUniversalView : MonoBehaviour
{
    public const string c_name = "UIUniversalView";
    public static UIUniversalView instance;

    public Text m_labelTitle;
    public Text m_labelMessage;
    public Image m_imageIcon;
    public Text m_labelOK;
    public Text m_labelCancel;
    private CallBack_Void_B m_callback;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A null label keeps the button's own.
    /// </summary>
    public static void Show(string title, string message, string spriteName, string okLabel, string cancelLabel, CallBack_Void_B callback)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.m_labelTitle.text = title;
        instance.m_labelMessage.text = message;
        GameHelper.SetSpriteCustom(instance.m_imageIcon, spriteName);
        if (okLabel != null) instance.m_labelOK.text = okLabel;
        if (cancelLabel != null) instance.m_labelCancel.text = cancelLabel;
        instance.m_callback = callback;
    }

    public static void Hide()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
    }

    public void OnClickOK()
    {
        m_callback(true);
    }

    public void OnClickCancel()
    {
        m_callback(false);
    }
}
