/*
 * Shows one bottom navigation button of the main panel. init pulls a state from the given
 * callback, clears the flag, and repaints the sprite, overlays and item icon from that state. The
 * state picks the button sprite and whether the flag or the normal-upgrade overlay is visible.
 * Every state clears the tips and upgrade hints, so any hint must come from setFlags called after
 * init, as RefreshButtonTips does.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainBottomButton : MonoBehaviour
{
    public Image m_spriteItem;

    public Sprite m_spriteNameUnequiped;
    public Sprite m_spriteNameEquiped;
    public Button m_button;
    private UIMainBottomButtonData m_data;
    public GameObject m_objectNormalUpgrade;
    public Animator m_animator;
    public GameObject m_objectTips;
    public GameObject m_objectFlag;
    public GameObject m_objectUpgrade;

    public void init(Callback_UIMainBottomButtonDta_V callback)
    {
        // The callback runs only here, so the button keeps showing the state from this init until
        // init runs again.
        this.m_data = callback();
        this.m_objectFlag.SetActive(false);
        this.Refresh();
    }

    public void setFlags(DealReason type)
    {
        // Shows at most one hint. UPGRADE turns on the upgrade marker, EQUIP the animated tips
        // marker, and any other value hides both.
        switch (type)
        {
            case DealReason.UPGRADE:
                this.m_objectTips.SetActive(false);
                this.m_objectUpgrade.SetActive(true);
                break;
            case DealReason.EQUIP:
                this.m_objectTips.SetActive(true);
                // Restarts the current state of the hint animation from the beginning.
                this.m_animator.Play(0, -1, 0f);
                this.m_objectUpgrade.SetActive(false);
                break;
            default:
                this.m_objectUpgrade.SetActive(false);
                this.m_objectTips.SetActive(false);
                break;
        }
    }

    public UIMainBottomButtonData getData()
    {
        return m_data;
    }

    private void Refresh()
    {
        // Only Equiped uses the equipped sprite and shows the flag. Upgrade, and any state not
        // listed (such as Normal), shows the normal-upgrade overlay.
        switch (this.m_data.type)
        {
            case UIMainBottomButtonType.Equiped:
                GameHelper.SetSpriteCustom(this.m_button, this.m_spriteNameEquiped);
                this.m_objectNormalUpgrade.SetActive(false);
                this.m_objectTips.SetActive(false);
                this.m_objectFlag.SetActive(true);
                this.m_objectUpgrade.SetActive(false);
                break;
            case UIMainBottomButtonType.Unequiped:
                GameHelper.SetSpriteCustom(this.m_button, this.m_spriteNameUnequiped);
                this.m_objectTips.SetActive(false);
                this.m_objectNormalUpgrade.SetActive(false);
                this.m_objectUpgrade.SetActive(false);
                this.m_objectFlag.SetActive(false);
                break;
            case UIMainBottomButtonType.Upgrade:
                GameHelper.SetSpriteCustom(this.m_button, this.m_spriteNameUnequiped);
                this.m_objectTips.SetActive(false);
                this.m_objectFlag.SetActive(false);
                this.m_objectNormalUpgrade.SetActive(true);
                this.m_objectUpgrade.SetActive(false);
                break;
            default:
                GameHelper.SetSpriteCustom(this.m_button, this.m_spriteNameUnequiped);
                this.m_objectFlag.SetActive(false);
                this.m_objectNormalUpgrade.SetActive(true);
                this.m_objectTips.SetActive(false);
                this.m_objectUpgrade.SetActive(false);
                break;
        }

        this.RefreshInfo();
    }

    private void RefreshInfo()
    {
        // A null item hides the icon, as in the Equiped and Unequiped states built by the main
        // panel. Companion entries use their head icon, and any other item uses its Iitem sprite.
        if (this.m_data.item == null)
        {
            this.m_spriteItem.gameObject.SetActive(false);
        }
        else
        {
            this.m_spriteItem.gameObject.SetActive(true);

            CompanionConfig companion = this.m_data.item as CompanionConfig;
            if (companion != null)
            {
                GameHelper.SetSpriteCustom(this.m_spriteItem, companion.headIcon);
            }
            else
            {
                GameHelper.SetSpriteCustom(this.m_spriteItem, this.m_data.item.Iitem.spriteName);
            }
        }
    }
}
