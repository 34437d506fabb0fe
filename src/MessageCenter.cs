using System;
using System.Collections.Generic;

/// <summary>
/// Named messages: Register a handler for a name, Run(name, data) calls every handler of that name
/// with the data. Registering the same handler twice keeps one.
/// </summary>
public class MessageCenter : SingletonNoMono<MessageCenter>
{
    private Dictionary<string, List<Action<object>>> mHandlers = new Dictionary<string, List<Action<object>>>();

    public void Register(string name, Action<object> handler)
    {
        if (name == null || handler == null)
        {
            return;
        }
        List<Action<object>> list;
        if (!mHandlers.TryGetValue(name, out list))
        {
            list = new List<Action<object>>();
            mHandlers.Add(name, list);
        }
        if (!list.Contains(handler))
        {
            list.Add(handler);
        }
    }

    public void Run<T>(string name, T data)
    {
        List<Action<object>> list;
        if (name == null || !mHandlers.TryGetValue(name, out list) || list.Count == 0)
        {
            return;
        }
        Action<object>[] handlers = list.ToArray();
        for (int i = 0; i < handlers.Length; i++)
        {
            if (list.Contains(handlers[i]))
            {
                handlers[i](data);
            }
        }
    }
}
