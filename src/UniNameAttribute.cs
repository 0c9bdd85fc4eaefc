using System;

/// <summary>
/// Level-data attribute: the field's display name for the level editor and serializer; `enable` says whether it is edited.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class UniNameAttribute : Attribute
{
    public readonly string name;
    public readonly bool isShow;
    public bool enable = true;

    public UniNameAttribute(string name, bool isShow = true)
    {
        this.name = name;
        this.isShow = isShow;
    }
}
