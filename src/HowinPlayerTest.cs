using UnityEngine;

/// <summary>
/// Holds a time value and an Animator; Update does nothing.
/// </summary>
public class HowinPlayerTest : MonoBehaviour {

    public float timeCurr;
    public Animator anim;
	
	// Update is called once per frame
	void Update () {
	}
}
