/// <summary>
/// The pets ("petCfg") and the player's current pet.
/// </summary>
public class PetManager : PayDataManager<PetAttribute>
{
    public static readonly PetManager instance = new PetManager();

    private PetManager() : base("petCfg")
    {
    }
}
