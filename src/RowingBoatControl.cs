using UnityEngine;

/// <summary>
/// The rowing boat of the opening cut-scene: how fast it is rowed.
/// </summary>
public class RowingBoatControl : MonoBehaviour
{
    public float Speed_Move = 15f;
}
