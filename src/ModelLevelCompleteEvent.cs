/*
 * An event with no payload, raised under the string held in Name.
 */
using Hello.Framework;

public class ModelLevelCompleteEvent : GameEvent
{
    public const string Name = "MODEL_LEVEL_COMPLETE_EVT";

	public ModelLevelCompleteEvent() : base("MODEL_LEVEL_COMPLETE_EVT")
	{
	}
}
