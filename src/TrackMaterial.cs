/// <summary>
/// The build settings of a track surface: how many steps the road builder interpolates between two waypoints.
/// </summary>
public class TrackMaterial
{
    public readonly TrackMaterialType type;
    public readonly int WAYPOINT_INTERPOLATION_RESOLUTION;

    public TrackMaterial(TrackMaterialType type, int resolution)
    {
        this.type = type;
        WAYPOINT_INTERPOLATION_RESOLUTION = resolution;
    }
}
