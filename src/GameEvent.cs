/// <summary>
/// The base of the game's events: each carries its name, by which GameEventDispatcher routes it.
/// </summary>
public class GameEvent
{
    public readonly string name;

    public GameEvent(string name)
    {
        this.name = name;
    }
}
