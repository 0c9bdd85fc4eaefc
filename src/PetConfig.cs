using System;

/// <summary>
/// A pet's settings in the pet table: the skill it gives in a run.
/// </summary>
[Serializable]
public class PetConfig
{
    public int m_SkillId;
}
