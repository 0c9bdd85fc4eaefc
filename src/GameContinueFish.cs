/// <summary>
/// The answer of the fish chase's continue prompt (GameFishContinueUI): go on with the chase, or give it up.
/// </summary>
public class GameContinueFish : GameEvent
{
    public const string Name = "GameContinueFish";

    public bool isContinue;

    public GameContinueFish(bool isContinue) : base(Name)
    {
        this.isContinue = isContinue;
    }
}
