using System;

/// <summary>
/// A saved decoration plan: the decorations placed along a road piece.
/// </summary>
[Serializable]
public class BuildGroupData
{
    public BuildData[] builds = new BuildData[0];
}
