using System;

/// <summary>
/// A step of an obstacle's broken-line path: the clip it plays there and how fast it moves on. Its record is
/// BrokenLineAnimEventData.
/// </summary>
[Serializable]
public class BrokenLineAnimEvent
{
    public BrokenLineType type;
    public string animName;
    public float animSpeed;
    public bool loop;
    public float moveSpeed;
    public bool isExpend;
}
