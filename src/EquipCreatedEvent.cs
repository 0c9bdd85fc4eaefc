/// <summary>
/// Game event under the constant Name, carrying the isRide flag.
/// </summary>
public class EquipCreatedEvent : GameEvent
{
    public const string Name = "EquipCreatedEvent";
    public bool isRide;

    public EquipCreatedEvent(bool isRide) : base(Name)
    {
        this.isRide = isRide;
    }
}
