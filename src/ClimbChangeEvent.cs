/*
 * Event recording whether a given character control is climbing.
 */
using UnityEngine;

public class ClimbChangeEvent :GameEvent
{
    public const string Name = "CLIMB_CHANGE_EVT";
    public bool isClimb;
    public CharacterControl characterCtrl;
    /// <summary>
    /// The base receives a literal string that must stay identical to Name.
    /// </summary>
    public ClimbChangeEvent(bool _isClimb, CharacterControl characterCtrl) : base("CLIMB_CHANGE_EVT")
    {
        isClimb = _isClimb;
        this.characterCtrl = characterCtrl;
    }
}
