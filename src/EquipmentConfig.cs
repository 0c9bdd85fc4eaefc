using System;

/// <summary>
/// A weapon of the equipment table: the gun's bullet ("Bullet/Bullet_<bulletType>") and how many a spread's pellets or a
/// chain's hops are; its first property is the attack it adds by level. Bought or raised, it is the player's weapon.
/// </summary>
[Serializable]
public class EquipmentConfig : PayDataConfig
{
    public int bulletType = 1;
    public int bulletCount = 3;

    public override void dealSuccess(DealReason reason, int toLevel)
    {
        base.dealSuccess(reason, toLevel);
        EquipmentManage.instance.ICurrentID = itemID;
        PlayerControl.Instance.SetEquipment(this);
    }
}
