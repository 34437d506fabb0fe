/*
 * Keeps a single persistent object holding inspector debug switches and exposes them as static
 * flags that read false when no instance exists or the master debugMode switch is off.
 */
using UnityEngine;

public class HelperRoot : MonoBehaviour
{
    [Header("调试模式")]
    public bool debugMode = false;

    [Header("调试模式——跳过战斗新手引导")]
    public bool debugSkipBattleAGuide = false;

    [Header("调试模式——显示游戏FPS")]
    public bool debugFPS = false;

    public static bool DebugMode
    {
        get { return Instance != null && Instance.debugMode; }
    }

    public static bool DebugSkipGuide
    {
        get { return Instance != null && Instance.debugMode && Instance.debugSkipBattleAGuide; }
    }

    public static bool DebugFPS
    {
        get { return Instance != null && Instance.debugMode && Instance.debugFPS; }
    }

    private static HelperRoot _instance;

    public static HelperRoot Instance
    {
        get
        {
            if (_instance == null)
            {
                // Lazily searches the scene if Awake has not registered an instance yet, so this
                // can still return null.
                _instance = FindObjectOfType<HelperRoot>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        lock (this)
        {
            // The first instance to wake is kept across scene loads; any later duplicate destroys
            // its whole GameObject immediately.
            if (null == _instance)
            {
                _instance = this;
                DontDestroyOnLoad(this.gameObject);
            }
            else
            {
                DestroyImmediate(this.gameObject);
            }
        }

    }

}
