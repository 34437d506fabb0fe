/*
 * Keeps one shared instance of a system whose per-frame update calls a countdown step, and formats
 * second counts as minutes and seconds text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EggsCountdownTime : SystemBase
{
    private int Egg_Time;               //砸蛋剩余时间
    private int Egg_RecoverTime;        //砸蛋恢复每颗蛋的时间间隔
    int Activity_Index;                 //活动Id

    public EggsCountdownTime()
    {
    }

    private static EggsCountdownTime mInstance = null;

    public static EggsCountdownTime Instance
    {
        get
        {
            // The lock makes the null check and the creation one step, so threads reading this at
            // once get the same instance.
            lock (_lock)
            {
                if (mInstance == null)
                {
                    mInstance = new EggsCountdownTime();
                }
            }
            return EggsCountdownTime.mInstance;
        }
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        EggTimeCount();
    }


    public int EggTimeCount()
    {
        return 0;

    }

    public string filer_time(int seconds)
    {
        // For example, 125 seconds gives min 2 and sec 5, which formats as "02:05"; minutes above
        // 99 print with more digits.
        int min = seconds / 60;
        int sec = seconds % 60;

        return min.ToString("D2") + ":" + sec.ToString("D2");
    }

    private static System.Object _lock = new System.Object();
}
