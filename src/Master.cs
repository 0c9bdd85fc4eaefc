/// <summary>
/// The game's state, which the run's actors (enemies, bosses, fish, skills) check before they act.
/// </summary>
public static class Master
{
    public static GameState GameState;
}
