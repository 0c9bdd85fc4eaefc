/// <summary>
/// The pet skill used (UsePetSkillEvent). No value is named by the game yet.
/// </summary>
public enum SkillType
{
}
