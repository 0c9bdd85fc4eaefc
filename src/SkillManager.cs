using UnityEngine;

/// <summary>
/// The player's skills, used by the props of the run screen (by skill id): rabbits (1) or skill bullets (2) sent at
/// the enemies about (SkillRabbitManager), rows of music notes laid ahead (3, SkillMusic), and light bullets (4): the
/// gun shoots the skill bullet instead for the skill's duration. Each skill's duration and cooldown go by its item's
/// level (Skill). The pet's skill (UsePetSkillEvent) plays the effect of its kind: the rabbits or the light bullets.
/// </summary>
public class SkillManager : MonoBehaviour
{
    public static SkillManager Instance;

    public bool isLightEffect;
    public GameObject bulletEffect;
    public GameObject rabbitEffect;
    public GameObject musicEffect;
    public SkillRabbitManager rabbitManager;
    public Skill[] skills = new Skill[0];

    // When each skill may be used again.
    float[] readyTime;

    void Awake()
    {
        Instance = this;
        readyTime = new float[skills.Length];
        GameEventDispatcher.addListener(UsePetSkillEvent.Name, OnUsePetSkill);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener(UsePetSkillEvent.Name, OnUsePetSkill);
    }

    /// <summary>
    /// Uses the skill in a run going on, unless it is cooling down; true if it was used.
    /// </summary>
    public bool UseSkill(int skillID)
    {
        int index = System.Array.FindIndex(skills, s => s.skillID == skillID);
        if (index < 0 || Master.GameState != GameState.Running || Time.time < readyTime[index])
            return false;
        Skill skill = skills[index];
        readyTime[index] = Time.time + skill.GetCDTime(skill.SkillItem.Level);
        Play(skillID, skill.Duration);
        HowinLog.Log("SkillManager: " + skill.name + " used, again in " + (readyTime[index] - Time.time) + " s");
        return true;
    }

    // The skill's effect; the light bullets last the duration.
    void Play(int skillID, float duration)
    {
        switch (skillID)
        {
            case 1:
            case 2:
                rabbitManager.Init(skillID - 1);
                rabbitManager.Distance = PlayerControl.Instance.equipProperty.attackDistance;
                rabbitManager.gameObject.SetActive(true);
                break;
            case 3:
                Instantiate(musicEffect, PlayerControl.Instance.trans.position, PlayerControl.Instance.trans.rotation).SetActive(true);
                break;
            case 4:
                isLightEffect = true;
                CancelInvoke("EndLightEffect");
                Invoke("EndLightEffect", duration);
                break;
        }
    }

    void OnUsePetSkill(object sender, GameEvent evt)
    {
        UsePetSkillEvent use = (UsePetSkillEvent)evt;
        if (use.skillType != TypeSkill.小兔子 && use.skillType != TypeSkill.动感光波)
            return;
        Play(use.skillType == TypeSkill.小兔子 ? 1 : 4, use.duration);
        HowinLog.Log("SkillManager: the pet's skill plays " + use.skillType + " for " + use.duration + " s");
    }

    void EndLightEffect()
    {
        isLightEffect = false;
    }
}
