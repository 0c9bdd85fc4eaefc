using UnityEngine;

/// <summary>
/// The rainbow road: a stretch the player runs on (isRainbowRoad) until it leaves it (ExitRainbowRoad triggers).
/// </summary>
public class RainbowManger : MonoBehaviour
{
    public static RainbowManger instance;

    public bool isRainbowRoad;

    void Awake()
    {
        instance = this;
    }

    public void ExitRainbowRoad()
    {
        isRainbowRoad = false;
        HowinLog.Log("RainbowManger: the player leaves the rainbow road");
    }
}
