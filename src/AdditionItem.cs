using System;

/// <summary>
/// A row of the addition table: what a property gives at one level, as "name:text".
/// </summary>
[Serializable]
public class AdditionItem
{
    public int id;
    public string desc;

    // The name ([0]) and the text ([1]).
    public string[] descList
    {
        get { return desc.Split(':'); }
    }
}
