using UnityEngine;

/// <summary>
/// The line the first place's road runs along in the opening cut-scene (a scene part the cut-scene keeps).
/// </summary>
public class RoadLine : MonoBehaviour
{
}
