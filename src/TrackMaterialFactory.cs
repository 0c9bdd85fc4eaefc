using System.Collections.Generic;

/// <summary>
/// Hands out the track surfaces' build settings, one per surface type.
/// </summary>
public class TrackMaterialFactory
{
    static TrackMaterialFactory instance;
    public static TrackMaterialFactory Instance { get { return instance ?? (instance = new TrackMaterialFactory()); } }

    // Interpolation steps between two waypoints: a road needs only its waypoints, water is finer for its waves.
    const int RoadResolution = 1;
    const int WaterResolution = 2;

    readonly Dictionary<TrackMaterialType, TrackMaterial> materials = new Dictionary<TrackMaterialType, TrackMaterial>();

    public TrackMaterial GetMaterial(TrackMaterialType type)
    {
        TrackMaterial material;
        if (!materials.TryGetValue(type, out material))
        {
            material = new TrackMaterial(type, type == TrackMaterialType.WATER ? WaterResolution : RoadResolution);
            materials[type] = material;
        }
        return material;
    }
}
