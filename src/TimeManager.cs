/*
 * Lazily creates one shared instance; the lock keeps two first calls on different threads from
 * each making their own. Pausing sets the time scale to 0, and resuming always sets it to 1, not
 * to any earlier scale.
 */
using UnityEngine;

/// <summary>
/// Pauses and resumes game time through Time.timeScale.
/// </summary>
public class TimeManager : SystemBase
{
    private static object mLock = new object();
    private static TimeManager mInstance = null;

    public static TimeManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new TimeManager();
                }
                return mInstance;
            }
        }
    }

    public void GamePause()
    {
        Time.timeScale = 0f;
    }

    public void GameResume()
    {
        Time.timeScale = 1f;
    }
}
