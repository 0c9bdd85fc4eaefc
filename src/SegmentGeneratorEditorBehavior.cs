using UnityEngine;

/// <summary>
/// Marks the object that holds a road's segment generator; RoadModelGenerator builds the road from it.
/// </summary>
public class SegmentGeneratorEditorBehavior : MonoBehaviour
{
    public Segment segmentGenerator;
}
