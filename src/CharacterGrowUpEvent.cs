/*
 * Carries a single duration value under the string held in Name.
 */
using Hello.Framework;

public class CharacterGrowUpEvent : GameEvent
{
    public const string Name = "CHARACTER_GROW_UP_EVT";

    public float duration;

	public CharacterGrowUpEvent(float duration) : base("CHARACTER_GROW_UP_EVT")
	{
		this.duration = duration;
	}
}
