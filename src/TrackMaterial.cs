/// <summary>
/// The build settings of a track surface: how many steps the road builder interpolates between two waypoints.
/// </summary>
public class TrackMaterial
{
    public readonly int WAYPOINT_INTERPOLATION_RESOLUTION;

    public TrackMaterial(int resolution)
    {
        WAYPOINT_INTERPOLATION_RESOLUTION = resolution;
    }
}
