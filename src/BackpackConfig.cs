using System;

/// <summary>
/// A backpack of the backpack table.
/// </summary>
[Serializable]
public class BackpackConfig : PayDataConfig
{
}
