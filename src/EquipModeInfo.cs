using System;

/// <summary>
/// The equipment a character model wears in a game (equip_Game), one entry a piece.
/// </summary>
[Serializable]
public class EquipModeInfo
{
    public EquipGameInfo[] equip_Game = { new EquipGameInfo() };
}
