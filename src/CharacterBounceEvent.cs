/*
 * Carries the data for a bounce: start and target positions, horizontal speed and gravity, plus
 * the character control and camera recorder involved.
 */
using Hello.Framework;
using UnityEngine;

public class CharacterBounceEvent : GameEvent
{
    public const string Name = "CHARACTER_BOUNCE_EVT";

    public Vector3 target;

    public Vector3 startPos;

    public float gravity;

    public float speedX;

    public CharacterControl playerControl;

    public CameraParameterRecorder recorder;

	/// <summary>
	/// The parameters take speedX before gravity, the reverse of the field order, so callers must
	/// follow the constructor's order.
	/// </summary>
	public CharacterBounceEvent(Vector3 target, Vector3 startPos, float speedX, float gravity, CharacterControl playerControl, CameraParameterRecorder recorder) : base("CHARACTER_BOUNCE_EVT")
	{
		this.target = target;
		this.startPos = startPos;
		this.speedX = speedX;
		this.gravity = gravity;
		this.playerControl = playerControl;
		this.recorder = recorder;
	}
}
