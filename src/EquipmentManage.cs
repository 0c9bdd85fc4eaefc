/// <summary>
/// The weapons ("equipmentCfg") and the player's current weapon.
/// </summary>
public class EquipmentManage : PayDataManager<EquipmentConfig>
{
    public static readonly EquipmentManage instance = new EquipmentManage();

    private EquipmentManage() : base("equipmentCfg")
    {
    }
}
