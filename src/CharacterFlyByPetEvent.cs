/*
 * Carries a flight duration, which is 5 when the argument is omitted.
 */
using Hello.Framework;

public class CharacterFlyByPetEvent : GameEvent
{
    public const string Name = "CHARACTER_FLY_BY_PET_EVT";

    public float duration;

	public CharacterFlyByPetEvent(float duration = 5f) : base("CHARACTER_FLY_BY_PET_EVT")
	{
		this.duration = duration;
	}
}
