/*
 * Carries a magnet duration, which is 10 when the argument is omitted.
 */
using Hello.Framework;

public class CharacterUseMagnetEvent : GameEvent
{
    public const string Name = "CHARACTER_US_MANET_EVT";

    public float duration;

	public CharacterUseMagnetEvent(float duration = 10f) : base("CHARACTER_US_MANET_EVT")
	{
		this.duration = duration;
	}
}
