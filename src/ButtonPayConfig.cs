using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pay button: its icon, the price of its pay config (coins, diamonds, cash or fragments, as PayLogicManager tries
/// them) and, for an upgrade, the levels left. While its condition holds it can be pressed; otherwise it shows its max
/// icon, or hides when it has none.
/// </summary>
public class ButtonPayConfig : MonoBehaviour
{
    public Button m_button;
    public Image m_imageIcon;
    public Text m_labelPrice;
    public Text m_labelLevels;

    /// <summary>
    /// payConfigId null (or type None) shows no price.
    /// </summary>
    public void init(int? payConfigId, CallBack_Bool_V condition, string iconName, string maxIconName, TypeButtonPay type, int levels = 0)
    {
        bool isAvailable = condition();
        gameObject.SetActive(isAvailable || maxIconName != null);
        m_button.interactable = isAvailable;
        GameHelper.SetSpriteCustom(m_imageIcon, isAvailable ? iconName : maxIconName);

        PayConfigItem payConfig = payConfigId.HasValue && type != TypeButtonPay.None ? PayConfigManager.getPayConfig(payConfigId.Value) : null;
        m_labelPrice.gameObject.SetActive(isAvailable && payConfig != null);
        if (payConfig != null)
        {
            m_labelPrice.text = payConfig.priceInCoin > 0 ? payConfig.priceInCoin + ItemManager.instance.GetItem(ItemIDCustom.Coin).name
                : payConfig.priceInDiamond > 0 ? payConfig.priceInDiamond + ItemManager.instance.GetItem(ItemIDCustom.Diamond).name
                : payConfig.priceInMoney > 0 ? payConfig.priceInMoney + "元"
                : payConfig.priceInFragment > 0 ? payConfig.priceInFragment + ItemManager.instance.GetItem(payConfig.buyInFragmentId).name
                : "免费";
        }
        if (m_labelLevels != null)
        {
            m_labelLevels.text = levels > 0 ? levels.ToString() : "";
        }
    }
}
