/*
 * Logs this object's local position as an error each time it is enabled.
 */
using UnityEngine;

public class PositionTest : MonoBehaviour {

	public void OnEnable()
    {
        Debug.LogError("localposition: " + transform.localPosition);
    }
}
