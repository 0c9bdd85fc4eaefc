/*
 * Drives a run-time skill button for one pet, found by item ID. Clicking it passes game-state,
 * hidden-skill and cooldown checks, then either fires the shared pet skill in
 * GameRunSkillUI.s_skillPet or, if the pet isn't owned, pauses and opens the upgrade dialog.
 * Upgrading that pet's item clears the cooldown and refreshes the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameRunSkilPetButton : GameRunSkillButton
{

    private PetAttribute m_petAttri;
    public override void init(int itemID)
    {
        m_petAttri = PetManager.instance.getPetAttributeByItemID(itemID);
        m_time = 0;
        Refresh();
    }

    public override bool isGet()
    {
        return m_petAttri.isGet();
    }

    protected override void RefreshIcon()
    {
        if (m_imageIcon == null)
            return;

        SkillV2 skillItem = SkillConfigManager.getSkill(m_petAttri.m_Config.m_SkillId);
        GameHelper.SetSpriteCustom(m_imageIcon, skillItem.Iitem.spriteName);
    }

    protected override void RefreshProgressCD()
    {
        if (GameRunSkillUI.s_skillPet != null)
        {
            // m_time is set to cdTime when the skill fires, so a fresh cooldown shows full; with
            // cdTime 10 and m_time 4 the fill is 0.4.
            m_imageCD.fillAmount = m_time / GameRunSkillUI.s_skillPet.cdTime;
        }
        else
        {
            m_imageCD.fillAmount = 0;
        }
    }

    public override void OnClickSkill()
    {
        if (!LTUIInterface.instance.IsGameRunState())
            return;
        if (GameDataManager.getVali(G_DataType.PET_SKILL_HIDE, false) == 1)//隐藏技能
        {
            UIManager.instance.ShowAlertTip("技能暂时不可用!");
            return;
        }
        if (m_time > 0)//cd
        {
            UIManager.instance.ShowAlertTip("技能正在恢复中！");
            return;
        }
        if (m_petAttri.isGet())
        {
            if (useSkill(GameRunSkillUI.s_skillPet))
            {
                GameRunUI.instance.m_skillUI.showSkill(m_petAttri.Iitem.spriteName, GameRunSkillUI.s_skillPet.skillName);
                // The cooldown starts only when useSkill reports success.
                m_time = GameRunSkillUI.s_skillPet.cdTime;
            }
            else
            {
                UIManager.instance.ShowAlertTip("技能暂时不可用!");
            }
        }
        else if (LTUIInterface.instance.PauseGame())
        {
            bool entrance_mission=false;
            UICompanionUpgrade.Show(m_petAttri,entrance_mission, delegate()
            {
                LTUIInterface.instance.ResumeGame();
                if (m_petAttri.isGet())
                {
                    OnClickSkill();
                }
            });
        }
    }

    protected override void onLevelEvent(object sender, GameEvent evt)
    {
        // The cast throws InvalidCastException for any other event type.
        ItemUpgradeEvent itemEvt = (ItemUpgradeEvent)evt;
        if (itemEvt.itemId == m_petAttri.Iitem.itemId)
        {
            m_time = 0;
            Refresh();
        }
    }


}
