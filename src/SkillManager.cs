using UnityEngine;

/// <summary>
/// The player's skills, used by the props of the run screen (by skill id): rabbits (1) or skill bullets (2) sent at
/// the enemies about (SkillRabbitManager), rows of music notes laid ahead (3, SkillMusic), and light bullets (4): the
/// gun shoots the skill bullet instead for the skill's duration. Each skill's duration and cooldown go by its item's
/// level (Skill).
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
                Invoke("EndLightEffect", skill.Duration);
                break;
        }
        HowinLog.Log("SkillManager: " + skill.name + " used, again in " + (readyTime[index] - Time.time) + " s");
        return true;
    }

    void EndLightEffect()
    {
        isLightEffect = false;
    }
}
