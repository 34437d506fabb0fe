using UnityEngine;

/// <summary>
/// Singleton MonoBehaviour: the first read of Instance makes a GameObject named after T, adds T to
/// it and keeps it across scene loads. If that object is destroyed, the next read makes a new one.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T mInstance = null;
    private static bool mCreating = false;

    public static T Instance
    {
        get
        {
            if (mInstance == null && !mCreating)
            {
                mCreating = true;
                try
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    mInstance = go.AddComponent<T>();
                }
                finally
                {
                    mCreating = false;
                }
            }
            return mInstance;
        }
    }
}
