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

    // Several values, in one line.
    public static void Log(params object[] messages)
    {
        Debug.Log(string.Join(" ", messages));
    }

    public static void Warning(object message)
    {
        Debug.LogWarning(message);
    }

    public static void Error(object message)
    {
        Debug.LogError(message);
    }

    public static void Error(params object[] messages)
    {
        Debug.LogError(string.Join(" ", messages));
    }
}
