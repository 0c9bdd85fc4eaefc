using UnityEngine;

/// <summary>
/// A person's animation state as the face reads it: AnimID 1 opens the mouth, 2 shuts it (HumanFace).
/// </summary>
public class Animations : MonoBehaviour
{
    public int AnimID;
}
