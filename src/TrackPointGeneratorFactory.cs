/// <summary>
/// Hands out the cross-section generator of a shape (straight, the one shape there is).
/// </summary>
public static class TrackPointGeneratorFactory
{
    public static TrackPointGenerator GetGenerator(TrackPointGeneratorType type)
    {
        return new TrackPointGenerator();
    }
}
