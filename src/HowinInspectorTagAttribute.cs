using System;

/// <summary>
/// Inspector attribute: shows the field under the given tag (a group heading).
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class HowinInspectorTagAttribute : Attribute
{
    public readonly string tag;

    public HowinInspectorTagAttribute(string tag)
    {
        this.tag = tag;
    }
}
