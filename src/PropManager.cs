/*
 * Keeps a list of IProp listeners and hands each DLPropTotalInfo to them in registration order.
 * While a broadcast runs, removals are queued in mPendingDelList, and EndNotify applies them
 * afterward so the loop's indexes stay valid. Registration is not queued: a listener added during
 * a broadcast is appended, and because the loop re-reads Count it also receives the current event.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 道具管理
/// </summary>
public class PropManager : MonoSingleton<PropManager> 
{
    public PropManager()
	{}

    List<IProp> mNotifyList = new List<IProp>();

    /// <summary>
    /// 是否锁定通知，通知过程中不能修改list元素
    /// </summary>
    private bool mLockNotify = false;
    /// <summary>
    /// Listeners asked to unregister while mLockNotify is set; duplicates are skipped.
    /// </summary>
    private List<IProp> mPendingDelList = new List<IProp>();

    public void RegisterNotify(IProp notify)
    {
        if (!mNotifyList.Contains(notify))
        {
            mNotifyList.Add(notify);
        }
    }

    /// <summary>
    /// Outside a broadcast the listener is removed at once. During one it is only queued, so it
    /// still receives the rest of the current event.
    /// </summary>
    public void UnRegisterNotify(IProp notify)
    {
        if (!this.mLockNotify)
        {
            if(mNotifyList.Contains(notify))
            {
                mNotifyList.Remove(notify);
            }
            return;
        }
        if(!mPendingDelList.Contains(notify))
        {
            mPendingDelList.Add(notify);
        }
    }

    private void BeginNotify()
    {
        mLockNotify = true;
    }

    private void EndNotify()
    {
        mLockNotify = false;
        if (mPendingDelList.Count > 0)
        {
            for (int i = 0; i < mPendingDelList.Count; i++)
            {
                if(this.mNotifyList.Contains(mPendingDelList[i]))
                {
                    this.mNotifyList.Remove(mPendingDelList[i]);
                }
            }
            mPendingDelList.Clear();
        }
    }

    private void NotifyPropDetail(DLPropTotalInfo val)
    {
        BeginNotify();
        for (int i = 0; i < mNotifyList.Count; i++)
        {
            mNotifyList[i].PropDetailInfo(val);
        }
        EndNotify();
    }

    public void PropDetailItem(DLPropTotalInfo val)
    {
        // A boss-appear event first resets the shared boss HP to the current pass's configured
        // bossHP, so listeners see a full bar. Every event type is then broadcast the same way.
        if (val.EventType == DLGameInfo.BossAppear)
        {
            GameData.Instance.BossMaxHp = ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].bossHP;
            GameData.Instance.BossCurHp = GameData.Instance.BossMaxHp;
            this.NotifyPropDetail(val);
        }
        else
            this.NotifyPropDetail(val);
    }
}
