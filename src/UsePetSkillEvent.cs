/*
 * Carries a pet skill type and an optional duration as a game event.
 */
using Hello.Framework;
using SkillType = TypeSkill;

/// <summary>
/// duration defaults to 0.
/// </summary>
public class UsePetSkillEvent : GameEvent
{
    public const string Name = "USE_PET_SKILL_EVT";

    public SkillType skillType;

    public float duration;

	/// <summary>
	/// The base constructor gets the same string as Name.
	/// </summary>
	public UsePetSkillEvent(SkillType skillType, float duration = 0f) : base("USE_PET_SKILL_EVT")
	{
		this.skillType = skillType;
		this.duration = duration;
	}
}
