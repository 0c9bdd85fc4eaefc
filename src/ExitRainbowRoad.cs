/*
 * Exits the rainbow road whenever any collider enters, with no tag check.
 */
using UnityEngine;

public class ExitRainbowRoad : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        RainbowManger.instance.ExitRainbowRoad();
    }
}
