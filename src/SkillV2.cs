using System;
using SkillType = TypeSkill;

/// <summary>
/// A skill of the skill table ("skillCfg"): its name, the item that shows it, what it does (its kind, 001's TypeSkill) for how long,
/// and its cooldown.
/// </summary>
[Serializable]
public class SkillV2
{
    public int skillId;
    public string skillName;
    public int itemId;
    public SkillType skillType;
    public float duration;
    public float cdTime;

    public Item Iitem
    {
        get { return ItemManager.instance.GetItem(itemId); }
    }
}
