/// <summary>
/// The shape of a track's cross-section.
/// </summary>
public enum TrackPointGeneratorType
{
    STRAIGHT,
}
