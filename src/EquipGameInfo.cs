using System;

/// <summary>
/// A piece of equipment a model wears in a game: its equipment id (0 is the first; its model is "Equipment/Equipment_1").
/// </summary>
[Serializable]
public class EquipGameInfo
{
    public int equipId;
}
