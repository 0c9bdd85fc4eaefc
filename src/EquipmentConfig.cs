using System;

/// <summary>
/// A weapon of the equipment table.
/// </summary>
[Serializable]
public class EquipmentConfig : PayDataConfig
{
}
