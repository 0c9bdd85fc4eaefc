using System;

/// <summary>
/// A pet of the pet table.
/// </summary>
[Serializable]
public class PetAttribute : PayDataConfig
{
    public PetConfig m_Config = new PetConfig();
}
