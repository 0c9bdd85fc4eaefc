using System.Collections.Generic;
using Hello.Framework;

/// <summary>
/// Routes events by name: each listener added under an event's name is called with (sender, evt) when it is dispatched.
/// </summary>
public static class GameEventDispatcher
{
    private static readonly Dictionary<string, List<GameEventListener>> listeners = new Dictionary<string, List<GameEventListener>>();

    public static void addListener(string eventName, GameEventListener listener)
    {
        List<GameEventListener> list;
        if (!listeners.TryGetValue(eventName, out list))
        {
            list = new List<GameEventListener>();
            listeners[eventName] = list;
        }
        if (!list.Contains(listener))
        {
            list.Add(listener);
        }
    }

    public static void removeListener(string eventName, GameEventListener listener)
    {
        List<GameEventListener> list;
        if (listeners.TryGetValue(eventName, out list))
        {
            list.Remove(listener);
        }
    }

    public static void dispatcherEvent(object sender, GameEvent evt)
    {
        List<GameEventListener> list;
        if (!listeners.TryGetValue(evt.name, out list))
        {
            return;
        }
        // A listener may remove itself while the event is delivered.
        foreach (GameEventListener listener in list.ToArray())
        {
            listener(sender, evt);
        }
    }
}
