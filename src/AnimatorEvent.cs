/*
 * Carries an animator event type and an optional integer parameter, zero by default, under the
 * identifier string held in Name.
 */
using Hello.Framework;

public class AnimatorEvent : GameEvent
{
    public const string Name = "Player_Animator_Evt";

    public AnimatorEventType eventType;

    public int param = 0;

	public AnimatorEvent(AnimatorEventType type, int _param = 0): base("Player_Animator_Evt")
	{
		this.eventType = type;
		this.param = _param;
	}
}
