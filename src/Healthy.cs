using UnityEngine;

/// <summary>
/// The health display of the opening cut-scene's boat (a scene part the cut-scene keeps).
/// </summary>
public class Healthy : MonoBehaviour
{
}
