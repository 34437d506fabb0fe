using System;
using System.Collections.Generic;

/// <summary>
/// Tells watchers when a kind of game data changes: panels Watch a ClassType, the data setters call
/// Notify with the new data. Watching twice with the same handler registers it once; handlers may
/// watch or unwatch while being notified.
/// </summary>
public class BindingWatcher : SingletonNoMono<BindingWatcher>
{
    private Dictionary<BindingDataBase.ClassType, List<Action<object>>> mWatchers = new Dictionary<BindingDataBase.ClassType, List<Action<object>>>();

    public void Watch(BindingDataBase.ClassType type, Action<object> handler)
    {
        if (handler == null)
        {
            return;
        }
        List<Action<object>> list;
        if (!mWatchers.TryGetValue(type, out list))
        {
            list = new List<Action<object>>();
            mWatchers.Add(type, list);
        }
        if (!list.Contains(handler))
        {
            list.Add(handler);
        }
    }

    public void UnWatch(BindingDataBase.ClassType type, Action<object> handler)
    {
        List<Action<object>> list;
        if (handler != null && mWatchers.TryGetValue(type, out list))
        {
            list.Remove(handler);
        }
    }

    public void Notify(BindingDataBase.ClassType type, object data)
    {
        List<Action<object>> list;
        if (!mWatchers.TryGetValue(type, out list) || list.Count == 0)
        {
            return;
        }
        Action<object>[] handlers = list.ToArray();
        for (int i = 0; i < handlers.Length; i++)
        {
            // A handler unwatched by an earlier one in this pass is skipped.
            if (list.Contains(handlers[i]))
            {
                handlers[i](data);
            }
        }
    }
}
