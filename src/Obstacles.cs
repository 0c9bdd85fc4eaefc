using UnityEngine;

/// <summary>
/// The obstacle and decoration plans of a road piece (each an inactive child until one is chosen).
/// </summary>
public class Obstacles : MonoBehaviour
{
    public GameObject[] obstacle;
    public GameObject[] build;

    /// <summary>
    /// The piece has been left behind: its plans are hidden and the piece goes back to AssetManager for reuse.
    /// </summary>
    public void OnDisableObstacle()
    {
        foreach (GameObject plan in obstacle)
            plan.SetActive(false);
        foreach (GameObject plan in build)
            plan.SetActive(false);
        AssetManager.instance.addObject(gameObject, true);
    }
}
