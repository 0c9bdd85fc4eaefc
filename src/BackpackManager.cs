/// <summary>
/// The backpacks ("backpackCfg") and the player's current backpack.
/// </summary>
public class BackpackManager : PayDataManager<BackpackConfig>
{
    public static readonly BackpackManager instance = new BackpackManager();

    private BackpackManager() : base("backpackCfg")
    {
    }
}
