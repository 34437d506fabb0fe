// Stands in for UnityEngine.Events: UnityEvent and UnityAction with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        // Each listener runs; one that throws is reported and the rest still run.
        internal static void Run(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public UnityEvent()
        {
        }

        /// <summary>
        /// Unlike Unity's UnityEvent, this one has no AddListener and no persistent calls, so
        /// Invoke here always walks an empty list.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in m_Calls.ToArray())
            {
                Run(delegate { call(); });
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public UnityEvent()
        {
        }

        public void AddListener(UnityAction<T0> call)
        {
            m_Calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_Calls.ToArray())
            {
                Run(delegate { call(arg0); });
            }
        }
    }
}
