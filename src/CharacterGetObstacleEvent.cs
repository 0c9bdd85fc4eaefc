/*
 * Event bundling an untyped obstacle object, a character control, an int type and a track id, with
 * Name passed to the GameEvent base.
 */
using UnityEngine;

public class CharacterGetObstacleEvent : GameEvent {
    public const string Name = "CHARACTER_GET_OBSTACLE_EVT";
    public object obstacleComp;
    public CharacterControl playerControl;
    public int type;
    public int trackId;
    /// <summary>
    /// When trackId is omitted, it defaults to 0.
    /// </summary>
    public CharacterGetObstacleEvent(object obstacleComp, CharacterControl playerControl, int type, int trackId = 0) : base(CharacterGetObstacleEvent.Name)
    {
        this.obstacleComp = obstacleComp;
        this.playerControl = playerControl;
        this.type = type;
        this.trackId = trackId;
    }

}
