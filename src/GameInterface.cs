/*
 * Boots the game through a single persistent MonoBehaviour and forwards Unity's lifecycle
 * callbacks to SystemManager. Awake keeps the first instance, seeds RandomHelper, initializes
 * SystemManager, keeps the object across scene loads and calls InitUMeng; any later copy is
 * destroyed at once. Update, FixedUpdate and LateUpdate pass their frame times on, and quit and
 * unload events go the same way. The static debug properties read the inspector switches through
 * Instance.
 */
using UnityEngine;
using System;
using DG.Tweening;
using Object = UnityEngine.Object;
using UnityEngine.UI;
/// 初始化执行游戏脚本

public class GameInterface : MonoBehaviour
{
    [Header("调试模式")]
    public bool debugMode;
    [Header("调试模式——跳过战斗新手引导")]
    public bool debugSkipBattleAGuide;
    [Header("调试模式——打开角色动作调试")]
    public bool debugActionRole;
    [Header("调试模式——武器调试")]
    public bool debugWeapon;
    [Header("调试模式——显示游戏FPS")]
    public bool debugFPS;



    //单例
    private static GameInterface mInstance = null;
    public static GameInterface Instance
    {
        get
        {
            return mInstance;
        }

    }

    /// <summary>
    /// These debug properties return false before Awake has stored an instance. Each specific
    /// switch counts only while debugMode is also on.
    /// </summary>
    public static bool DebugMode
    {
        get
        {
            return ((Instance != null) && Instance.debugMode);
        }
    }

    public static bool DebugSkipGuide
    {
        get
        {
            // Reading this property has a side effect: in debug mode with the skip switch off, it
            // resets the RStrengthen_Teach pass entry to 0 and writes the pass data back.
            if (Instance != null && Instance.debugMode && Instance.debugSkipBattleAGuide == false)
            {
                {
                    PassDataHandle passdata = DataCenter.Instance.PassData;
                    passdata.PassInfo[(int)PassInfo.RStrengthen_Teach] = 0;
                    DataCenter.Instance.PassData = passdata;
                }
            }
            return ((Instance != null) && Instance.debugMode && Instance.debugSkipBattleAGuide);
        }
    }
    public static bool DebugFPS
    {
        get
        {
            return ((Instance != null) && Instance.debugMode && Instance.debugFPS);
        }
    }

    public static bool DeBugRoleAction
    {
        get
        {
            return ((Instance != null) && Instance.debugActionRole && Instance.debugMode);
        }
    }
    public static bool DeBugRoledebugWeapon
    {
        get
        {
            return ((Instance != null) && Instance.debugWeapon && Instance.debugMode);
        }
    }
    
    void Awake()
    {
        lock (this)
        {
            // Initialization runs only for the first instance to wake, so SystemManager is
            // initialized once.
            if (null == mInstance)
            {
                mInstance = this;
                RandomHelper.InitRandom();
                SystemManager.Instance.Initialize();
                DontDestroyOnLoad(this.gameObject);

                //初始化
                SystemCaller.Instance.InitUMeng();
            }
            else
            {
                // A later copy, for example one placed in a scene loaded afterwards, is removed so
                // that only the kept instance forwards callbacks.
                DestroyImmediate(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Calls the delegate with table, which is null by default, and runs the returned enumerator on
    /// this object. Because the kept instance persists across scene loads, the coroutine is not
    /// stopped by a scene change.
    /// </summary>
    public void DoCoroutine(MonoCoroutine coroutine, ParamTable table = null)
    {
        this.StartCoroutine(coroutine(table));
    }

    void Update()
    {
        float fElapsedTime = Time.deltaTime;

        SystemManager.Instance.Update(fElapsedTime);

        // The phone's back key asks to quit.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SystemCaller.Instance.QuitGame();
        }
    }

    void FixedUpdate()
    {
        // Uses the fixed physics step rather than the frame delta, so SystemManager.FixedUpdate
        // receives a constant interval.
        float fElapsedTime = Time.fixedDeltaTime;
        SystemManager.Instance.FixedUpdate(fElapsedTime);
    }

    void LateUpdate()
    {
        float fElapsedTime = Time.deltaTime;

        SystemManager.Instance.LateUpdate(fElapsedTime);
    }

    /// <summary>
    /// 应用退出
    /// </summary>
    void OnApplicationQuit()
    {
        SystemManager.Instance.Destroy();
    }

    public void OnLevelGoingUnload()
    {
        SystemManager.Instance.OnLevelGoingUnload();
    }


    /// <summary>
    /// Duplicates removed in Awake also reach this; only the kept instance stops the timer.
    /// </summary>
    void OnDestroy()
    {
        if (mInstance == this)
            TimeTool.Instance.AutoStop();
    }
}
