using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The window that sells an item where it was offered: its icon and name, a button that buys it (an unlock, or the next
/// level of one owned) and a close button. Closing calls onClose, which hides the window; a purchase hides the window
/// and calls onClose1.
/// </summary>
public class UIStrenthen : MonoBehaviour
{
    public const string c_name = "UIStrenthen";
    public static UIStrenthen instance;

    public Image m_imageItem;
    public Text m_labelName;
    private PayPosCustom m_pos;
    private IPayData m_payData;
    private CallBack_Void m_onClose;
    private CallBack_Void m_onClose1;

    void Awake()
    {
        instance = this;
    }

    public static void Show(PayPosCustom pos, IPayData payData, CallBack_Void onClose, CallBack_Void onClose1)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.m_pos = pos;
        instance.m_payData = payData;
        instance.m_onClose = onClose;
        instance.m_onClose1 = onClose1;
        GameHelper.SetSpriteCustom(instance.m_imageItem, payData.Iitem.spriteName);
        instance.m_labelName.text = payData.Iitem.name;
    }

    public static void Hide()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
    }

    public void OnClickBuy()
    {
        GameHelper.dealPay(m_payData, m_payData.isGet() ? DealReason.Upgrade : DealReason.Unlock, m_pos, delegate (bool result)
        {
            if (!result)
                return;
            Hide();
            m_onClose1();
        });
    }

    public void OnClickClose()
    {
        m_onClose();
    }
}
