using UnityEngine;

/// <summary>
/// The model of one track chunk. The mesh is art, so it keeps the chunk and its cross-section frames: for each
/// interpolated waypoint the generator's edge points, in the model's space.
/// </summary>
public class TrackChunkBehavior : MonoBehaviour
{
    public TrackChunk chunk;
    public TrackPointGenerator generator;
    public Material material;
    public Vector3[] frames;
    // The camera the water surface's waves face, set on water chunks.
    public Camera waveCamera;

    public void Init(TrackChunk chunk, TrackPointGenerator generator, Material material, GameObject model)
    {
        this.chunk = chunk;
        this.generator = generator;
        this.material = material;
        int perPoint = generator.GeneratePoints(Vector3.zero, Quaternion.identity, Ground.RoadWidth).Length;
        frames = new Vector3[chunk.interpolatedWaypoints.Length * perPoint];
        for (int i = 0; i < chunk.interpolatedWaypoints.Length; i++)
        {
            TrackWaypoint waypoint = chunk.interpolatedWaypoints[i];
            generator.GeneratePoints(waypoint.position, waypoint.rotation, Ground.RoadWidth).CopyTo(frames, i * perPoint);
        }
    }

    public void AddGroundWave(Camera camera)
    {
        waveCamera = camera;
    }
}
