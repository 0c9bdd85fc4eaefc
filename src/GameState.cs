/// <summary>
/// Where the game is (Master.GameState): no run, a run going on, a run paused, or a level whose end was reached.
/// </summary>
public enum GameState
{
    None,
    Running,
    Pause,
    LevelComplete,
}
