/// <summary>
/// The game's debug log of button presses.
/// </summary>
public static class DebugLog
{
    public static void SendButtonLog(ButtonID id, string extra)
    {
        HowinLog.Log("button log: " + id + " " + extra);
    }
}
