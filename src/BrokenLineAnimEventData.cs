using System;

/// <summary>
/// The saved step of an obstacle's broken-line path (BrokenLineAnimEvent), its type kept as an int.
/// </summary>
[Serializable]
public class BrokenLineAnimEventData
{
    public int type;
    public string animName;
    public float animSpeed;
    public bool loop;
    public float moveSpeed;
    public bool isExpend;
}
