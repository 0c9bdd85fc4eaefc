using System;

/// <summary>
/// Inspector attribute: the field is not shown.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class HowinInspectorHideAttribute : Attribute
{
}
