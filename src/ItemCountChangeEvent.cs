/// <summary>
/// The player's count of an item changed.
/// </summary>
public class ItemCountChangeEvent : GameEvent
{
    public const string Name = "ItemCountChangeEvent";
    public int itemId;

    public ItemCountChangeEvent(int itemId) : base(Name)
    {
        this.itemId = itemId;
    }
}
