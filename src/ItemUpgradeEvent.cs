/// <summary>
/// An item of the player's reached a new level.
/// </summary>
public class ItemUpgradeEvent : GameEvent
{
    public const string Name = "ItemUpgradeEvent";
    public int itemId;

    public ItemUpgradeEvent(int itemId) : base(Name)
    {
        this.itemId = itemId;
    }
}
