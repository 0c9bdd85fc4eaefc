using System;

/// <summary>
/// A role of the role table: its place on the role screen (showIndex, from 1) and its grade sprite.
/// </summary>
[Serializable]
public class RoleAttr : PayDataConfig
{
    public int showIndex;
    public string gradeSpriteName;
}
