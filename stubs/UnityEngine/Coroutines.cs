// Stands in for Unity's coroutine scheduler, Invoke, script messages found by
// reflection, and the yield instructions (WaitForSeconds, WaitForEndOfFrame, AsyncOperation, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal object m_Wait;
        internal int m_WaitFrame;
        internal float m_WaitUntil;
        internal Coroutines.Phase m_Phase;
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_Until = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        /// <summary>
        /// This counts from Time.unscaledTime, which stays the same within a frame. Unity's own
        /// instruction counts from Time.realtimeSinceStartup, which also moves while a frame runs.
        /// </summary>
        public override bool keepWaiting
        {
            get
            {
                if (m_Until < 0f)
                {
                    m_Until = Time.unscaledTime + waitTime;
                }
                if (Time.unscaledTime < m_Until)
                {
                    return true;
                }
                m_Until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public float progress
        {
            get { return m_Progress; }
        }

        internal void Complete()
        {
            m_Progress = 1f;
            m_IsDone = true;
        }
    }

    /// <summary>The coroutine scheduler of the player loop.</summary>
    internal static class Coroutines
    {
        internal enum Phase
        {
            Update,
            EndOfFrame,
            WaitCoroutine
        }

        static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (ReferenceEquals(owner, null) || owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
            {
                string n = ReferenceEquals(owner, null) ? "null" : owner.name;
                Debug.LogError("Coroutine couldn't be started because the the game object '" + n + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.m_Owner = owner;
            c.m_MethodName = methodName;
            c.m_Stack.Push(routine);
            s_Running.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                SetWait(c, y);
                return;
            }
        }

        static void SetWait(Coroutine c, object y)
        {
            c.m_Wait = y;
            c.m_WaitFrame = Time.s_FrameCount;
            c.m_Phase = Phase.Update;
            if (y is WaitForSeconds)
            {
                c.m_WaitUntil = Time.s_Time + ((WaitForSeconds)y).m_Seconds;
            }
            else if (y is WaitForEndOfFrame)
            {
                c.m_Phase = Phase.EndOfFrame;
            }
            else if (y is Coroutine)
            {
                Coroutine inner = (Coroutine)y;
                if (!inner.m_Done)
                {
                    c.m_Phase = Phase.WaitCoroutine;
                    inner.m_Waiters.Add(c);
                }
            }
        }

        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Running.Remove(c);
            Coroutine[] waiters = c.m_Waiters.ToArray();
            c.m_Waiters.Clear();
            foreach (Coroutine w in waiters)
            {
                if (!w.m_Done && w.m_Phase == Phase.WaitCoroutine && ReferenceEquals(w.m_Wait, c))
                {
                    w.m_Wait = null;
                    w.m_Phase = Phase.Update;
                    Advance(w);
                }
            }
        }

        static bool Ready(Coroutine c, Phase phase)
        {
            if (c.m_Phase != phase)
            {
                return false;
            }
            object y = c.m_Wait;
            switch (phase)
            {
                case Phase.EndOfFrame:
                    return true;
                case Phase.Update:
                    if (Time.s_FrameCount <= c.m_WaitFrame)
                    {
                        return false;
                    }
                    if (y is WaitForSeconds)
                    {
                        return Time.s_Time >= c.m_WaitUntil;
                    }
                    if (y is AsyncOperation)
                    {
                        return ((AsyncOperation)y).isDone;
                    }
                    return true;
            }
            return false;
        }

        internal static void Resume(Phase phase)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Done)
                {
                    continue;
                }
                if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy)
                {
                    Stop(c);
                    continue;
                }
                if (Ready(c, phase))
                {
                    Advance(c);
                }
            }
        }

        static void Stop(Coroutine c)
        {
            c.m_Done = true;
            s_Running.Remove(c);
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (ReferenceEquals(c.m_Owner, owner) && c.m_MethodName == methodName)
                {
                    Stop(c);
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (ReferenceEquals(c.m_Owner, owner))
                {
                    Stop(c);
                }
            }
        }
    }

    /// <summary>Invoke on scaled time.</summary>
    internal static class Invokes
    {
        sealed class Entry
        {
            internal MonoBehaviour m_Target;
            internal string m_Method;
            internal float m_Time;
            internal bool m_Cancelled;
        }

        static readonly List<Entry> s_Entries = new List<Entry>();

        internal static void Add(MonoBehaviour target, string methodName, float time)
        {
            Entry e = new Entry();
            e.m_Target = target;
            e.m_Method = methodName;
            e.m_Time = Time.s_Time + time;
            s_Entries.Add(e);
        }

        internal static void Cancel(MonoBehaviour target, string methodName)
        {
            foreach (Entry e in s_Entries.ToArray())
            {
                if (ReferenceEquals(e.m_Target, target) && (methodName == null || e.m_Method == methodName))
                {
                    e.m_Cancelled = true;
                    s_Entries.Remove(e);
                }
            }
        }

        internal static void Run()
        {
            foreach (Entry e in s_Entries.ToArray())
            {
                if (e.m_Cancelled || e.m_Time > Time.s_Time)
                {
                    continue;
                }
                if (e.m_Target.m_Destroyed)
                {
                    s_Entries.Remove(e);
                    continue;
                }
                s_Entries.Remove(e);
                if (!Messages.Has(e.m_Target.GetType(), e.m_Method))
                {
                    Debug.LogError("Trying to Invoke method: " + e.m_Target.GetType().Name + "." + e.m_Method + " couldn't be called.");
                    continue;
                }
                Messages.Call(e.m_Target, e.m_Method);
            }
        }
    }

    /// <summary>Finds and calls script messages by reflection (public or not, inherited included).</summary>
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // The parameterless method of that name, most derived first.
        static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> map;
            if (!s_Cache.TryGetValue(type, out map))
            {
                map = new Dictionary<string, MethodInfo>();
                s_Cache[type] = map;
            }
            MethodInfo m;
            if (map.TryGetValue(name, out m))
            {
                return m;
            }
            m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                m = t.GetMethod(name, Flags, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    break;
                }
            }
            map[name] = m;
            return m;
        }

        internal static bool Has(Type type, string name)
        {
            return Find(type, name) != null;
        }

        internal static object Call(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
            {
                return null;
            }
            return Invoke(m, target, null);
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // A method taking one parameter that accepts value (or none), most derived first.
        static MethodInfo FindWithArg(Type type, string name, object value, out bool takesArg)
        {
            takesArg = false;
            MethodInfo none = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1)
                    {
                        Type pt = ps[0].ParameterType;
                        if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value))
                        {
                            takesArg = true;
                            return m;
                        }
                    }
                    else if (ps.Length == 0 && none == null)
                    {
                        none = m;
                    }
                }
                if (none != null)
                {
                    return none;
                }
            }
            return none;
        }

        /// <summary>SendMessage to every script on the object; true when one had the method.</summary>
        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (ReferenceEquals(mb, null) || mb.m_Destroyed)
                {
                    continue;
                }
                bool takesArg;
                MethodInfo m = FindWithArg(mb.GetType(), name, value, out takesArg);
                if (m == null)
                {
                    continue;
                }
                received = true;
                Invoke(m, mb, takesArg ? new object[] { value } : null);
            }
            return received;
        }

        internal static IEnumerator CallForEnumerator(MonoBehaviour target, string name, object value)
        {
            bool takesArg;
            MethodInfo m = FindWithArg(target.GetType(), name, value, out takesArg);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                return null;
            }
            return Invoke(m, target, takesArg ? new object[] { value } : null) as IEnumerator;
        }
    }
}
