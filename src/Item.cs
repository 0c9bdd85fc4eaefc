using System;

/// <summary>
/// One kind of item the player can hold: its row in the item table (id, name, sprite, tag, description) and the player's
/// count and level (a row's Count and Level are what a new player holds).
/// </summary>
[Serializable]
public class Item
{
    public int itemId;
    public string name;
    public string spriteName;
    public string tag;
    public string description;

    // A count of 0 or less means the player does not hold it.
    public int Count { get; set; }
    public int Level { get; set; }
}
