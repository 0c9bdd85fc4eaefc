using System.Collections.Generic;

/// <summary>
/// Hands out the cross-section generators, one per shape.
/// </summary>
public static class TrackPointGeneratorFactory
{
    static readonly Dictionary<TrackPointGeneratorType, TrackPointGenerator> generators = new Dictionary<TrackPointGeneratorType, TrackPointGenerator>();

    public static TrackPointGenerator GetGenerator(TrackPointGeneratorType type)
    {
        TrackPointGenerator generator;
        if (!generators.TryGetValue(type, out generator))
        {
            generator = new TrackPointGenerator(type);
            generators[type] = generator;
        }
        return generator;
    }
}
