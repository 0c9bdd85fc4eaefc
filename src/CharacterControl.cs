using UnityEngine;

/// <summary>
/// A runner on the road: the character the gameplay events are about.
/// </summary>
public class CharacterControl : MonoBehaviour
{
    // The lane: -1, 0 or 1.
    public int trackId;

    // The way the character was last swiped to turn.
    public TurnDir turnInput;

    // The character rides a boat (the river).
    public bool isRide;
}
