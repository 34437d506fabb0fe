/*
 * Gives lazy access to one instance of a SystemBase subsystem whose init and per-frame update
 * hooks only forward to the base class.
 */
using UnityEngine;

/// <summary>
/// 负责断点式教学
/// </summary>
public class DLGuideManager: SystemBase
{
    //线程锁
    private static object mLock = new object(); 
    //单件实例 
    private static DLGuideManager mInstance = null;
    
    public DLGuideManager() 
    { 
    }
    public static DLGuideManager Instance 
    { 
        get 
        { 
            //锁定线程 
            lock (mLock)    
            { 
                if (mInstance == null)
                    mInstance = new DLGuideManager(); 
                return mInstance; 
            } 
        } 
    }
    protected override void OnInit()
    {
        base.OnInit();
    }
    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
    }
}
