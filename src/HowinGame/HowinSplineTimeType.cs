namespace HowinGame
{
    /// <summary>
    /// How a spline's points are timed (HowinSplineLogic): each point is reached at its own time.
    /// </summary>
    public enum HowinSplineTimeType
    {
        curDot,
    }
}
