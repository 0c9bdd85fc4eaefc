using UnityEngine;

/// <summary>
/// The river fish part of the run screen, shown while the run is on the river.
/// </summary>
public class GameRunFishUI : MonoBehaviour
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
