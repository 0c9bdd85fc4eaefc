using UnityEngine;

/// <summary>
/// The game's log: hands each message to Unity's console.
/// </summary>
public static class HowinLog
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void Warning(object message)
    {
        Debug.LogWarning(message);
    }

    public static void Error(object message)
    {
        Debug.LogError(message);
    }
}
