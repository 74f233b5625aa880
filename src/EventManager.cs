using System.Collections.Generic;

public enum CustomEventType
{
    OnShowPaoPao,
    OnShowCloud,
}

/// <summary>
/// Listeners by event type; SendEvent calls each listener of the type with the parameters.
/// </summary>
public static class EventManager
{
    public delegate void EventHandler(params object[] objs);

    static readonly Dictionary<CustomEventType, List<EventHandler>> listeners = new Dictionary<CustomEventType, List<EventHandler>>();

    public static void AddEventListener(CustomEventType type, EventHandler handler)
    {
        List<EventHandler> list;
        if (!listeners.TryGetValue(type, out list))
        {
            list = new List<EventHandler>();
            listeners.Add(type, list);
        }
        list.Add(handler);
    }

    public static void RemoveEventListener(CustomEventType type, EventHandler handler)
    {
        List<EventHandler> list;
        if (listeners.TryGetValue(type, out list))
        {
            list.Remove(handler);
        }
    }

    public static void SendEvent(CustomEventType type, params object[] objs)
    {
        List<EventHandler> list;
        if (!listeners.TryGetValue(type, out list))
            return;
        // A copy, because a listener may add or remove listeners while it runs.
        foreach (EventHandler handler in list.ToArray())
        {
            handler(objs);
        }
    }
}
