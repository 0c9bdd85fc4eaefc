using UILib;
using UnityEngine;

/// <summary>
/// The model view of the role screen: the role's model with the current pet's beside it, and the upgrade effect.
/// </summary>
public class UIModelShow : MonoBehaviour
{
    public const string c_name = "UIModelShow";
    public static UIModelShow instance;

    public UIModelHelper m_role;
    public UIModelHelper m_pet;
    public ParticleSystem m_effectUpgrade;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
    }

    public static void Hide()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
    }

    public void init(Item role, Item pet = null)
    {
        m_role.init(role, true);
        m_pet.init(pet, false);
    }

    public void PlayRoleUpgradeEffect()
    {
        m_effectUpgrade.Play();
    }

    public void playUpgradeAnimation()
    {
        m_role.PlayAnimation("upgrade");
    }
}
