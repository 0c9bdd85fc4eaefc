/// <summary>
/// The companions ("companionCfg") and the player's current companions (several at once: ICurrentIDs).
/// </summary>
public class CompanionManager : PayDataManager<CompanionConfig>
{
    public static readonly CompanionManager instance = new CompanionManager();

    private CompanionManager() : base("companionCfg")
    {
    }
}
