using UnityEngine;

/// <summary>
/// A face's animation state: the eyes blink while PlayID is 1 (HumanFace).
/// </summary>
public class HumanFaceAnim : MonoBehaviour
{
    public int PlayID = 1;
}
