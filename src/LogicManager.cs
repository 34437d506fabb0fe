/*
 * Singleton system that owns a list of global LogicBase objects and forwards its lifecycle to
 * them. Per-frame update, level-unload and level-loaded events go to each entry in insertion
 * order. On destroy, each entry is destroyed and the list is emptied. Entries join and leave only
 * through AddLogic and RemoveLogic.
 */
using System;
using System.Collections.Generic;

public class LogicManager : SystemBase
{
    static object mLock = new object();
    static LogicManager mInstance = null;
    /// <summary>
    /// Order of entries is the order of their Update and level callbacks.
    /// </summary>
    List<LogicBase> mGlobalLogicList;

    public LogicManager()
        : base()
    {
        mGlobalLogicList = new List<LogicBase>();
    }

    public static LogicManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new LogicManager();
                }
                return mInstance;
            }
        }
    }

    protected override void OnInit()
    {
        base.OnInit();
        CreateLogicInstance();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ClearLogic();
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        // Count is read each pass, so a logic added during an Update call is also updated in the
        // same frame.
        for (int i = 0; i < mGlobalLogicList.Count; i++)
        {
            mGlobalLogicList[i].Update(deltaTime);
        }
    }

    protected override void OnSystemLevelGoingUnload()
    {
        base.OnSystemLevelGoingUnload();
        for (int i = 0; i < mGlobalLogicList.Count; i++)
        {
            mGlobalLogicList[i].OnLevelGoingUnload();
        }
    }

    protected override void OnSystemLevelWasLoaded(int levelId)
    {
        base.OnSystemLevelWasLoaded(levelId);
        for (int i = 0; i < mGlobalLogicList.Count; i++)
        {
            mGlobalLogicList[i].OnLevelWasLoaded(levelId);
        }
    }

    void CreateLogicInstance()
    {

    }

    /// <summary>
    /// Destroys every entry first, then empties the list, so no destroyed logic stays registered.
    /// </summary>
    void ClearLogic()
    {
        for (int i = 0; i < mGlobalLogicList.Count; i++)
        {
            mGlobalLogicList[i].Destroy();
        }
        mGlobalLogicList.Clear();
    }

    public void AddLogic(LogicBase lb)
    {
        // Duplicates are ignored, so one object never receives a callback twice per event.
        if (!mGlobalLogicList.Contains(lb))
        {
            mGlobalLogicList.Add(lb);
        }
    }

    public void RemoveLogic(LogicBase lb)
    {
        // Removing an object that is not registered does nothing.
        if (mGlobalLogicList.Contains(lb))
        {
            mGlobalLogicList.Remove(lb);
        }
    }
}
