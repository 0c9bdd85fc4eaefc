using UnityEngine;

/// <summary>
/// The player's runner.
/// </summary>
public class PlayerControl : CharacterControl
{
    public static PlayerControl Instance;

    public Transform trans;

    // The character whose lane the road re-derives.
    public CharacterControl character;

    // The lane width: the one road width of the game.
    public float roadWidth { get { return Ground.RoadWidth; } }

    void Awake()
    {
        Instance = this;
        trans = transform;
    }
}
