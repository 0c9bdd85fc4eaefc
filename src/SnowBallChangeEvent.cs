/*
 * Carries the snowball on/off flag, a scale size, a roll speed and the CharacterControl affected;
 * the only constructor always overwrites the field defaults of 2 and 1.
 */
using Hello.Framework;

public class SnowBallChangeEvent : GameEvent
{
    public const string Name = "SNOW_CHANGE_EVT";

    public bool isSnowBall;

	public CharacterControl characterCtrl;

    public float scaleSize = 2f;

    public float rollSpeed = 1f;

	public SnowBallChangeEvent(bool _isSnowBall, float _scaleSize, float _rollSpeed, CharacterControl characterCtrl) : base("SNOW_CHANGE_EVT")
	{
		isSnowBall = _isSnowBall;
		scaleSize = _scaleSize;
        rollSpeed = _rollSpeed;
		this.characterCtrl = characterCtrl;
	}
}
