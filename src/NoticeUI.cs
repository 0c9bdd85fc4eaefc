/*
 * Shows a yes-or-no notice from the shared panel pool and keeps one callback at a time. Either
 * button hides the panel first and then passes true or false to that callback.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A yes-or-no notice: its buttons close it and tell the callback the answer.
/// </summary>
public class NoticeUI : MonoBehaviour
{
    public const string c_name = "NoticeUI";
    public static NoticeUI instance;

    public Text m_labelMessage;
    private CallBack_Void_B m_callback;

    void Awake()
    {
        instance = this;
    }

    public static void Show(string message, CallBack_Void_B callback)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.m_labelMessage.text = message;
        // A second Show before an answer replaces the stored callback, so only the last caller
        // hears the answer.
        instance.m_callback = callback;
    }

    public void OnClickOK()
    {
        Close(true);
    }

    public void OnClickCancel()
    {
        Close(false);
    }

    void Close(bool result)
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        if (m_callback != null) m_callback(result);
    }
}
