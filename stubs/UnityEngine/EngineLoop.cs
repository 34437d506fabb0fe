// Stands in for Unity's player loop (driven by the host, one frame at a time, on game time),
// and for UnityEngine.Time and UnityEngine.Application.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public static class Time
    {
        internal static float s_DeltaTime;
        internal static float s_UnscaledDeltaTime;
        internal static float s_Time;
        internal static float s_UnscaledTime;
        internal static float s_FixedTime;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;
        static float s_TimeScale = 1f;
        static float s_FixedDeltaTime = 0.02f;

        public static float deltaTime
        {
            get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_UnscaledDeltaTime; }
        }

        public static float time
        {
            get { return s_InFixedStep ? s_FixedTime : s_Time; }
        }

        public static float unscaledTime
        {
            get { return s_UnscaledTime; }
        }

        // Game time since the start, unscaled (not the wall clock).
        public static float realtimeSinceStartup
        {
            get { return s_UnscaledTime; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value > 0.0001f ? value : 0.0001f; }
        }

        public static int frameCount
        {
            get { return s_FrameCount; }
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // Always Android in this stub, whatever the host runs on, while Unity reports the
            // platform the player actually runs on.
            get { return RuntimePlatform.Android; }
        }

        public static string dataPath
        {
            // Empty until EngineLoop.Configure sets it, as is persistentDataPath, whereas Unity
            // gives the game's real data and save folders.
            get { return EngineLoop.s_DataPath; }
        }

        public static string persistentDataPath
        {
            get { return EngineLoop.s_PersistentDataPath; }
        }

        public static string loadedLevelName
        {
            get { return SceneManagement.SceneManager.s_ActiveName; }
        }

        public static void Quit()
        {
            // Unity shuts the player down (and ignores the call in the Editor). Here only a flag
            // is set, so the loop keeps running. At the end of the frame in progress, or of the
            // next one, Frame sends OnApplicationQuit once to each live behaviour, after its
            // destroy pass.
            EngineLoop.QuitRequested = true;
        }
    }

    /// <summary>
    /// The stand-in's player loop. The host configures the folders and calls Frame(dt) once a frame.
    /// </summary>
    public static class EngineLoop
    {
        internal static string s_DataPath = "";
        internal static string s_PersistentDataPath = "";
        internal static string s_ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        // Root objects (scene roots and asset roots), in order.
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        // Awoken, live behaviours, in Awake order.
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_DelayedDestroy = new List<KeyValuePair<Object, float>>();
        static float s_FixedAccumulator;
        static bool s_QuitSent;

        public static bool QuitRequested { get; set; }

        public static string ResourcesFolder
        {
            get { return s_ResourcesFolder; }
        }

        public static void Configure(string dataPath, string persistentDataPath, string resourcesFolder = null, string firstSceneName = null)
        {
            s_DataPath = dataPath ?? "";
            s_PersistentDataPath = persistentDataPath ?? "";
            s_ResourcesFolder = resourcesFolder ?? Path.Combine(AppContext.BaseDirectory, "Resources");
            // The player makes sure the save folder exists.
            if (s_PersistentDataPath.Length > 0)
            {
                Directory.CreateDirectory(s_PersistentDataPath);
            }
            if (!string.IsNullOrEmpty(firstSceneName))
            {
                SceneManagement.SceneManager.s_ActiveName = firstSceneName;
            }
        }

        /// <summary>The active scene's root objects, DontDestroyOnLoad ones included.</summary>
        public static IEnumerable<GameObject> SceneRoots()
        {
            foreach (GameObject go in s_Roots.ToArray())
            {
                if (!go.m_IsAsset && !go.m_Destroyed)
                {
                    yield return go;
                }
            }
        }

        /// <summary>Runs one frame of deltaTime seconds (unscaled; Time.timeScale applies).</summary>
        public static void Frame(float deltaTime)
        {
            if (deltaTime < 0f)
            {
                deltaTime = 0f;
            }
            Time.s_FrameCount++;
            Time.s_UnscaledDeltaTime = deltaTime;
            Time.s_UnscaledTime += deltaTime;
            float scaled = deltaTime * Time.timeScale;
            Time.s_DeltaTime = scaled;
            Time.s_Time += scaled;

            SceneManagement.SceneManager.ProcessPendingLoads();
            RunStarts();

            // Fixed steps.
            s_FixedAccumulator += scaled;
            float step = Time.fixedDeltaTime;
            // Unlike Unity, which caps a frame's time with Time.maximumDeltaTime, this loop runs
            // every step owed, with the remainder carried over. For example, Frame(0.05f) at
            // timeScale 1 and fixedDeltaTime 0.02 runs FixedUpdate twice and carries 0.01 into the
            // next frame.
            while (s_FixedAccumulator >= step)
            {
                s_FixedAccumulator -= step;
                Time.s_FixedTime += step;
                Time.s_InFixedStep = true;
                try
                {
                    RunMessage("FixedUpdate");
                }
                finally
                {
                    Time.s_InFixedStep = false;
                }
            }

            Input.BeginFrame();
            RunStarts();
            RunMessage("Update");
            Coroutines.Resume(Coroutines.Phase.Update);
            Invokes.Run();
            RunMessage("LateUpdate");
            Coroutines.Resume(Coroutines.Phase.EndOfFrame);
            ProcessDestroys();
            if (QuitRequested && !s_QuitSent)
            {
                s_QuitSent = true;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (!mb.m_Destroyed)
                    {
                        Messages.Call(mb, "OnApplicationQuit");
                    }
                }
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Started && mb.isActiveAndEnabled)
                {
                    mb.m_Started = true;
                    System.Collections.IEnumerator e = Messages.Call(mb, "Start") as System.Collections.IEnumerator;
                    if (e != null && mb.isActiveAndEnabled)
                    {
                        Coroutines.Start(mb, e, null);
                    }
                }
            }
        }

        static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started && mb.isActiveAndEnabled && Messages.Has(mb.GetType(), message))
                {
                    Messages.Call(mb, message);
                }
            }
        }

        // ---- objects ----

        internal static void RegisterGameObject(GameObject go)
        {
            s_Roots.Add(go);
        }

        internal static void MoveToRootEnd(GameObject go)
        {
            s_Roots.Remove(go);
            if (ReferenceEquals(go.m_Transform.m_Parent, null) && !go.m_Destroyed)
            {
                s_Roots.Add(go);
            }
        }

        /// <summary>Every live scene object (not assets), roots in order, depth first.</summary>
        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (root.m_IsAsset || root.m_Destroyed)
                {
                    continue;
                }
                foreach (GameObject go in Hierarchy(root))
                {
                    yield return go;
                }
            }
        }

        internal static List<GameObject> Hierarchy(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            AddHierarchy(root.m_Transform, list);
            return list;
        }

        static void AddHierarchy(Transform t, List<GameObject> list)
        {
            list.Add(t.m_GameObject);
            foreach (Transform c in t.m_Children)
            {
                AddHierarchy(c, list);
            }
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            // Active scene objects only, as Unity.
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
            {
                Debug.LogError("AddComponent: cannot add " + type);
                return null;
            }
            if (go.m_Destroyed)
            {
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(go.m_Transform is RectTransform))
                {
                    MakeRectTransform(go);
                }
                return go.m_Transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type rt = req.m_Type0;
                if (rt != null && rt != type && ReferenceEquals(go.FindComponent(rt), null) && !rt.IsAbstract)
                {
                    AddComponent(go, rt);
                }
            }
            Component comp;
            try
            {
                comp = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                comp.m_GameObject = go;
                System.Reflection.ConstructorInfo ctor = type.GetConstructor(
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                    null, Type.EmptyTypes, null);
                if (ctor == null)
                {
                    Debug.LogError("AddComponent: " + type + " has no parameterless constructor");
                    return null;
                }
                ctor.Invoke(comp, null);
                comp.m_GameObject = go;
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            go.m_Components.Add(comp);
            if (go.m_IsPlaceholder && go.m_FillDepth < 2)
            {
                Placeholders.FillFields(comp);
            }
            MonoBehaviour mb = comp as MonoBehaviour;
            if (!ReferenceEquals(mb, null) && go.activeInHierarchy)
            {
                DoAwake(mb);
                if (mb.m_Enabled && !mb.m_Destroyed && go.activeInHierarchy && !mb.m_OnEnableCalled)
                {
                    DoOnEnable(mb);
                }
            }
            return comp;
        }

        static void MakeRectTransform(GameObject go)
        {
            Transform old = go.m_Transform;
            RectTransform rt = new RectTransform();
            rt.CopyFrom(old);
            rt.m_GameObject = go;
            rt.m_Parent = old.m_Parent;
            if (!ReferenceEquals(old.m_Parent, null))
            {
                int i = old.m_Parent.m_Children.IndexOf(old);
                old.m_Parent.m_Children[i] = rt;
            }
            foreach (Transform c in old.m_Children)
            {
                c.m_Parent = rt;
                rt.m_Children.Add(c);
            }
            old.m_Children.Clear();
            int ci = go.m_Components.IndexOf(old);
            go.m_Components[ci] = rt;
            go.m_Transform = rt;
            old.m_Destroyed = true;
        }

        internal static void DoAwake(MonoBehaviour mb)
        {
            if (mb.m_Awoken)
            {
                return;
            }
            mb.m_Awoken = true;
            s_Behaviours.Add(mb);
            Messages.Call(mb, "Awake");
        }

        internal static void DoOnEnable(MonoBehaviour mb)
        {
            mb.m_OnEnableCalled = true;
            Messages.Call(mb, "OnEnable");
        }

        internal static void DoOnDisable(MonoBehaviour mb)
        {
            mb.m_OnEnableCalled = false;
            Messages.Call(mb, "OnDisable");
        }

        internal static void ActivateHierarchy(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (ReferenceEquals(mb, null) || mb.m_Destroyed)
                {
                    continue;
                }
                if (!go.activeInHierarchy)
                {
                    return;
                }
                DoAwake(mb);
                if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && go.activeInHierarchy)
                {
                    DoOnEnable(mb);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    ActivateHierarchy(child.m_GameObject);
                }
            }
        }

        internal static void DeactivateHierarchy(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go))
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (ReferenceEquals(mb, null))
                    {
                        continue;
                    }
                    if (mb.m_OnEnableCalled)
                    {
                        DoOnDisable(mb);
                    }
                    Coroutines.StopAll(mb);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (ReferenceEquals(mb, null) || mb.m_Destroyed || !mb.m_Awoken || !mb.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.m_Enabled && !mb.m_OnEnableCalled)
            {
                DoOnEnable(mb);
            }
            else if (!mb.m_Enabled && mb.m_OnEnableCalled)
            {
                DoOnDisable(mb);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f)
            {
                s_DelayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.s_Time + t));
                return;
            }
            if (!s_PendingDestroy.Contains(obj))
            {
                s_PendingDestroy.Add(obj);
            }
        }

        static void ProcessDestroys()
        {
            for (int i = 0; i < s_DelayedDestroy.Count; i++)
            {
                if (s_DelayedDestroy[i].Value <= Time.s_Time)
                {
                    ScheduleDestroy(s_DelayedDestroy[i].Key, 0f);
                    s_DelayedDestroy.RemoveAt(i);
                    i--;
                }
            }
            // Destroys requested from OnDestroy/OnDisable run in the same pass.
            int guard = 0;
            while (s_PendingDestroy.Count > 0 && guard < 100)
            {
                guard++;
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (!ReferenceEquals(go, null))
            {
                DestroyGameObject(go);
                return;
            }
            Component comp = obj as Component;
            if (!ReferenceEquals(comp, null))
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                }
                DestroyComponent(comp);
                if (!ReferenceEquals(comp.m_GameObject, null))
                {
                    comp.m_GameObject.m_Components.Remove(comp);
                }
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DestroyComponent(Component comp)
        {
            MonoBehaviour mb = comp as MonoBehaviour;
            if (!ReferenceEquals(mb, null))
            {
                if (mb.m_OnEnableCalled)
                {
                    DoOnDisable(mb);
                }
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
                if (mb.m_Awoken)
                {
                    Messages.Call(mb, "OnDestroy");
                }
                s_Behaviours.Remove(mb);
            }
            comp.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            List<GameObject> all = Hierarchy(go);
            // OnDisable for the whole hierarchy first, then OnDestroy.
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (!ReferenceEquals(mb, null) && mb.m_OnEnableCalled)
                    {
                        DoOnDisable(mb);
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (!c.m_Destroyed)
                    {
                        DestroyComponent(c);
                    }
                }
                g.m_Destroyed = true;
            }
            Transform t = go.m_Transform;
            if (!ReferenceEquals(t.m_Parent, null))
            {
                t.m_Parent.m_Children.Remove(t);
            }
            s_Roots.Remove(go);
        }

        /// <summary>Destroys every scene root not kept by DontDestroyOnLoad (scene change).</summary>
        internal static void UnloadSceneObjects()
        {
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (!root.m_IsAsset && !root.m_DontDestroyOnLoad && !root.m_Destroyed)
                {
                    DestroyNow(root);
                }
            }
        }
    }
}
