/// <summary>
/// The pets ("petCfg") and the player's current pet.
/// </summary>
public class PetManager : PayDataManager<PetAttribute>
{
    public static readonly PetManager instance = new PetManager();

    private PetManager() : base("petCfg")
    {
    }

    /// <summary>
    /// Null for an item the table does not hold.
    /// </summary>
    public PetAttribute getPetAttributeByItemID(int itemID)
    {
        return m_list.Find(pet => pet.itemID == itemID);
    }
}
