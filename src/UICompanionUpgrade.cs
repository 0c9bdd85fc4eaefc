using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pet's window: its icon, name and level, a button that buys it (an unlock, or its next level once owned) and a
/// close button that hides the window and calls back.
/// </summary>
public class UICompanionUpgrade : MonoBehaviour
{
    public const string c_name = "UICompanionUpgrade";
    public static UICompanionUpgrade instance;

    public Image m_imageItem;
    public Text m_labelName;
    public Text m_labelLevel;
    private PetAttribute m_pet;
    private CallBack_Void m_onClose;

    void Awake()
    {
        instance = this;
    }

    // entranceMission (opened from a mission's entrance) changes nothing here: the one caller passes false.
    public static void Show(PetAttribute pet, bool entranceMission, CallBack_Void onClose)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.m_pet = pet;
        instance.m_onClose = onClose;
        GameHelper.SetSpriteCustom(instance.m_imageItem, pet.Iitem.spriteName);
        instance.m_labelName.text = pet.Iitem.name;
        instance.Refresh();
    }

    void Refresh()
    {
        m_labelLevel.text = m_pet.isGet() ? "Lv." + GameHelper.getLevel(m_pet) : "未拥有";
    }

    public void OnClickBuy()
    {
        GameHelper.dealPay(m_pet, m_pet.isGet() ? DealReason.Upgrade : DealReason.Unlock, PayPosCustom.宠物界面, delegate (bool result)
        {
            Refresh();
        });
    }

    public void OnClickClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        if (m_onClose != null)
            m_onClose();
    }
}
