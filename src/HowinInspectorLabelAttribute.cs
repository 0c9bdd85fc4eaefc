using System;

/// <summary>
/// Inspector attribute: shows the field under the given label.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class HowinInspectorLabelAttribute : Attribute
{
    public readonly string label;

    public HowinInspectorLabelAttribute(string label)
    {
        this.label = label;
    }
}
