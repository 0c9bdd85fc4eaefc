/*
 * Event holding the character control for a scoff.
 */
using UnityEngine;

public class CharacterScoffEvent : GameEvent {

    public const string Name = "CHARACTER_SCOFF_EVT";
    public CharacterControl characterCtrl;
   
	/// <summary>
	/// The base receives a literal identical to Name, so the two must stay equal.
	/// </summary>
	public CharacterScoffEvent(CharacterControl _characterCtrl) : base("CHARACTER_SCOFF_EVT")
    {
        characterCtrl = _characterCtrl;
    }
}
