/*
 * Event carrying a target track id and the character control it concerns, with Name passed to the
 * GameEvent base constructor.
 */
using UnityEngine;

public class CharacterChangeTrackEvent : GameEvent {
    public const string Name = "CHARACTER_CHNAGE_TRACK_EVT";
    public int targetTrackId;
    public CharacterControl characterCtrl;
    public CharacterChangeTrackEvent(int targetTrackId,CharacterControl characterCtrl) : base(CharacterChangeTrackEvent.Name)
    {
        this.targetTrackId = targetTrackId;
        this.characterCtrl = characterCtrl;
    }
}
