/// <summary>
/// Hands out the build settings of a track surface type.
/// </summary>
public class TrackMaterialFactory
{
    static TrackMaterialFactory instance;
    public static TrackMaterialFactory Instance { get { return instance ?? (instance = new TrackMaterialFactory()); } }

    // Interpolation steps between two waypoints: a road needs only its waypoints, water is finer for its waves.
    const int RoadResolution = 1;
    const int WaterResolution = 2;

    public TrackMaterial GetMaterial(TrackMaterialType type)
    {
        return new TrackMaterial(type == TrackMaterialType.WATER ? WaterResolution : RoadResolution);
    }
}
