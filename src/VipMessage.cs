using System;

/// <summary>
/// A VIP offer: the role it comes with and the level that role is raised to.
/// </summary>
[Serializable]
public class VipMessage
{
    public int bindItemId;
    public int bindItemLevel;
}
