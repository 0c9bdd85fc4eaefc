/// <summary>
/// The surface of a track chunk.
/// </summary>
public enum TrackMaterialType
{
    ROAD,
    WATER,
}
