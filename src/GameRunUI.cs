using UnityEngine;

/// <summary>
/// The screen shown during a run, with its parts.
/// </summary>
public class GameRunUI : MonoBehaviour
{
    public static GameRunUI instance;

    // The river fish part.
    public GameRunFishUI m_fishUI;

    void Awake()
    {
        instance = this;
    }
}
