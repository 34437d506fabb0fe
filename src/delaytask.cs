/*
 * Runs callbacks later on one hidden MonoBehaviour that hosts coroutines for static callers.
 * Instance creates a "_DelayTask" GameObject on first access and keeps it across scene loads, and
 * every static helper starts its coroutine on it. Play waits a random number of frames, Wait waits
 * seconds or until a predicate turns false, and Run starts any enumerator. A null action is
 * skipped after the wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DelayTask : MonoBehaviour {


    static DelayTask _Instance;
    public static DelayTask Instance
    {
        get
        {
            // Unity's null check is also true for a destroyed component, so a new host object is
            // made in that case.
            if (_Instance == null)
            {
                GameObject go = new GameObject("_DelayTask");
                _Instance = go.AddComponent<DelayTask>();
                GameObject.DontDestroyOnLoad(go);
            }
            return _Instance;
        }
        set
        {
            _Instance = value;
        }
    }
    /// <summary>
    /// 随机延时1到max-1帧
    /// </summary>
    /// <param name="action"></param>
    public static void Play(Action action, int max =3)
    {
        DelayTask.Run(Instance.StartPlay( action, max));
    }
    System.Collections.IEnumerator StartPlay( Action action, int max)
    {
        // The integer Range excludes max, so the default max of 3 gives a delay of 1 or 2 frames.
        int delay = UnityEngine.Random.Range(1, max);
        for (int i = 0; i < delay; i++)
        {
            yield return null;
        }
        if (action != null)
            action();

    }
    public static Coroutine Run(IEnumerator coroutine)
    {
        return Instance.StartCoroutine(coroutine);
    }
    
    public static Coroutine Wait(float time, Action action)
    {
        return Instance.StartCoroutine(Instance.WaitAndRun(time, action));
    }

    /// <summary>
    /// Returns a Coroutine the caller can yield on to wait about one frame.
    /// </summary>
    public static Coroutine WaitOneFrame() 
    {
        return Instance.StartCoroutine(Instance.WaitOne());
    }

    System.Collections.IEnumerator WaitOne() {
        yield return 0;
    }

    System.Collections.IEnumerator WaitAndRun(float time, Action action)
    {
        yield return new WaitForSeconds(time);

        if (action != null)
            action();

    }

    #region 有等待序列

    /// <summary>
    /// Collects success and error handlers, dropping nulls in Add; Run and Error call them in the
    /// order added.
    /// </summary>
    public class CmdCallback
    {
        public List<Action> OnDataSetted = new List<Action>();
        public List<Action> OnError = new List<Action>();

        public void Add(Action onDataSetted, Action onError)
        {
            if (onDataSetted != null)
                OnDataSetted.Add(onDataSetted);
            if (onError != null)
                OnError.Add(onError);
        }

        public void Run()
        {
            foreach (var handle in OnDataSetted)
                handle();
        }

        public void Error()
        {
            foreach (var handle in OnError)
                handle();
        }

    }

    public static Dictionary<string, CmdCallback> RunningCoroutine = new Dictionary<string, CmdCallback>();

    
    /// <summary>
    /// Yields while the key stays in RunningCoroutine, then one extra frame.
    /// </summary>
    static IEnumerator WaitCoroutine(string key)
    {
        while (RunningCoroutine.ContainsKey(key))
        {
            yield return 0;
        }
        yield return 0;
    }
    #endregion

    #region 表达式
    public static Coroutine Wait(Func<bool> time, Action action)
    {
        return Instance.StartCoroutine(WaitCoroutine(time, action));
    }

    /// <summary>
    /// Waits while the predicate returns true; with a null predicate nothing yields, so the action
    /// runs inside the StartCoroutine call.
    /// </summary>
    static IEnumerator WaitCoroutine(Func<bool> time, Action action)
    {
        if (time != null)
            while (time())
            {
                yield return 0;
            }

        if (action != null)
            action();

    }

    #endregion
}
