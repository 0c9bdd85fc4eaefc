/*
 * Carries a SpecialGameType and an optional integer parameter, zero by default; the class is
 * visible only inside its assembly.
 */
using Hello.Framework;

internal class SpecialGameEvent : GameEvent
{
    public const string Name = "SPECIAL_GAME_EVT";

    public SpecialGameType eventType;

    public int param = 0;

	public SpecialGameEvent(SpecialGameType type, int _param = 0) : base("SPECIAL_GAME_EVT")
	{
		eventType = type;
		param = _param;
	}
}
