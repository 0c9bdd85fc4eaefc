using UnityEngine;

/// <summary>
/// The game camera that follows the player.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow Instance;

    public Camera cam;

    void Awake()
    {
        Instance = this;
    }
}
