using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skills' part of the run screen: the button of the current pet's skill (s_skillPet; the first pet's when none is
/// chosen), and the banner that shows a skill being used.
/// </summary>
public class GameRunSkillUI : MonoBehaviour
{
    public static SkillV2 s_skillPet;

    public GameRunSkilPetButton m_petButton;
    public GameObject m_objectShow;
    public Image m_imageSkill;
    public Text m_textSkill;
    public float m_showTime = 2f;

    public void init()
    {
        PetAttribute pet = PetManager.instance.getPetAttributeByItemID(PetManager.instance.ICurrentID) ?? (PetAttribute)PetManager.instance.IData[0];
        s_skillPet = SkillConfigManager.getSkill(pet.m_Config.m_SkillId);
        m_petButton.init(pet.itemID);
        m_objectShow.SetActive(false);
    }

    public void showSkill(string spriteName, string skillName)
    {
        GameHelper.SetSpriteCustom(m_imageSkill, spriteName);
        m_textSkill.text = skillName;
        m_objectShow.SetActive(true);
        CancelInvoke("HideSkill");
        Invoke("HideSkill", m_showTime);
    }

    void HideSkill()
    {
        m_objectShow.SetActive(false);
    }
}
