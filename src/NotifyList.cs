using System.Collections.Generic;

/// <summary>
/// A listener list that can be walked while listeners add or remove themselves: between BeginNotify
/// and EndNotify, AddListener and RemoveListener are queued and applied at EndNotify, so Count and
/// the indexer stay stable during the walk. Adding a listener already present does nothing.
/// </summary>
public class NotifyList<T>
{
    private List<T> mList = new List<T>();
    private List<KeyValuePair<T, bool>> mPending = new List<KeyValuePair<T, bool>>();
    private int mNotifyDepth = 0;

    public int Count
    {
        get { return mList.Count; }
    }

    public T this[int index]
    {
        get { return mList[index]; }
    }

    public void AddListener(T listener)
    {
        if (mNotifyDepth > 0)
        {
            mPending.Add(new KeyValuePair<T, bool>(listener, true));
            return;
        }
        if (!mList.Contains(listener))
        {
            mList.Add(listener);
        }
    }

    public void RemoveListener(T listener)
    {
        if (mNotifyDepth > 0)
        {
            mPending.Add(new KeyValuePair<T, bool>(listener, false));
            return;
        }
        mList.Remove(listener);
    }

    public void BeginNotify()
    {
        mNotifyDepth++;
    }

    public void EndNotify()
    {
        if (mNotifyDepth > 0)
        {
            mNotifyDepth--;
        }
        if (mNotifyDepth > 0)
        {
            return;
        }
        List<KeyValuePair<T, bool>> pending = new List<KeyValuePair<T, bool>>(mPending);
        mPending.Clear();
        for (int i = 0; i < pending.Count; i++)
        {
            if (pending[i].Value)
            {
                AddListener(pending[i].Key);
            }
            else
            {
                RemoveListener(pending[i].Key);
            }
        }
    }
}
