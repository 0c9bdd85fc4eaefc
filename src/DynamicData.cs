/// <summary>
/// What the current run has done so far.
/// </summary>
public static class DynamicData
{
    public static float RunDistance;
    public static float RunTime;
}
