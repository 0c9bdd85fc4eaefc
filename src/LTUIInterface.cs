using UnityEngine;

/// <summary>
/// The run as the in-run buttons and windows see it: pausing it (time stands still) while a window is open, resuming
/// it, and whether it is going on.
/// </summary>
public class LTUIInterface
{
    public static readonly LTUIInterface instance = new LTUIInterface();

    /// <summary>
    /// Pauses a run that is going on; false when there is none.
    /// </summary>
    public bool PauseGame()
    {
        if (!IsGameRunState())
            return false;
        Master.GameState = GameState.Pause;
        Time.timeScale = 0f;
        return true;
    }

    public void ResumeGame()
    {
        if (Master.GameState != GameState.Pause)
            return;
        Master.GameState = GameState.Running;
        Time.timeScale = 1f;
    }

    public bool IsGameRunState()
    {
        return Master.GameState == GameState.Running;
    }
}
