/*
 * Gives lazy, lock-guarded access to one instance and two helpers that lift a button above other
 * UI and restore it. PopUpButton reuses or adds a Canvas that overrides sorting, and PopDownButton
 * turns that override off.
 */
using UnityEngine;

/// <summary>
/// 负责新手指引
/// </summary>
public class TDGuideManager: SystemBase
{
    //线程锁
    private static object mLock = new object(); 
    //单件实例 
    private static TDGuideManager mInstance = null;
    
    public TDGuideManager() 
    { 
    }
    public static TDGuideManager Instance 
    { 
        get 
        { 
            //锁定线程 
            lock (mLock)    
            { 
                if (mInstance == null)
                    mInstance = new TDGuideManager(); 
                return mInstance; 
            } 
        } 
    }
    //弹出按钮并实现高亮
    public void PopUpButton(UIButton btn)
    {
        Canvas can = btn.gameObject.GetComponent<Canvas>();
        if (can == null)
            can = btn.gameObject.AddComponent<Canvas>();
        can.overrideSorting = true;
        can.sortingLayerName = "Default";
        // Order 100 on the Default layer draws the button over canvases sorted lower there.
        can.sortingOrder = 100;

        // The nested Canvas needs its own GraphicRaycaster, or clicks on the lifted button are not
        // detected.
        btn.gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster>();
    } 
    public void PopDownButton(GameObject btn)
    {
        Canvas can = btn.GetComponent<Canvas>();
        // Only the override is cleared; the Canvas stays, so a later PopUpButton reuses it.
        if (can != null)
            can.overrideSorting = false;

    }  

}
