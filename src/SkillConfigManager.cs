using System.Collections.Generic;

/// <summary>
/// The skill table ("skillCfg"), loaded on first use.
/// </summary>
public static class SkillConfigManager
{
    const string c_skillTable = "skillCfg";
    static List<SkillV2> s_skills;

    /// <summary>
    /// Null for an id the table does not hold.
    /// </summary>
    public static SkillV2 getSkill(int skillId)
    {
        if (s_skills == null)
        {
            s_skills = new List<SkillV2>();
            FileUtil.loadConfig(c_skillTable, ref s_skills, null);
        }
        return s_skills.Find(s => s.skillId == skillId);
    }
}
