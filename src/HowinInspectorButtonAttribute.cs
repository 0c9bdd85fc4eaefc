using System;

/// <summary>
/// Inspector attribute: a button with the given label that calls the named method; isRefresh redraws after, index orders buttons.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = true)]
public class HowinInspectorButtonAttribute : Attribute
{
    public readonly string label;
    public readonly string methodName;
    public bool isRefresh;
    public int index;

    public HowinInspectorButtonAttribute(string label, string methodName)
    {
        this.label = label;
        this.methodName = methodName;
    }
}
