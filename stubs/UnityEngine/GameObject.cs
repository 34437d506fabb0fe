// Stands in for UnityEngine.GameObject: components, active state, tag/layer, lookups, SendMessage,
// and the stand-in's placeholder behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsPlaceholder;
        internal bool m_IsAsset;
        internal bool m_DontDestroyOnLoad;
        internal int m_FillDepth;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false, false)
        {
            if (components != null)
            {
                foreach (Type t in components)
                {
                    AddComponent(t);
                }
            }
        }

        internal GameObject(string name, bool placeholder, bool asset)
        {
            base.name = name;
            m_IsPlaceholder = placeholder;
            m_IsAsset = asset;
            if (placeholder)
            {
                m_Transform = new RectTransform();
            }
            else
            {
                m_Transform = new Transform();
            }
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineLoop.RegisterGameObject(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public int layer { get; set; }

        public string tag
        {
            get { return m_Tag; }
            // Any string is stored here and null becomes Untagged, while Unity throws when the tag
            // is not defined in the tag manager.
            set { m_Tag = value ?? "Untagged"; }
        }

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        // Asset (prefab) objects are never active in the hierarchy.
        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed)
                {
                    return false;
                }
                return ActiveIgnoringAsset && !IsAssetObject;
            }
        }

        internal bool ActiveIgnoringAsset
        {
            get
            {
                Transform t = m_Transform;
                while (!ReferenceEquals(t, null))
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                    t = t.m_Parent;
                }
                return true;
            }
        }

        internal bool IsAssetObject
        {
            get { return m_Transform.root.m_GameObject.m_IsAsset; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            bool isActive = activeInHierarchy;
            if (wasActive && !isActive)
            {
                EngineLoop.DeactivateHierarchy(this);
            }
            else if (!wasActive && isActive)
            {
                EngineLoop.ActivateHierarchy(this);
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return EngineLoop.AddComponent(this, componentType);
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            // Here a placeholder object that lacks the type gets it added when Placeholders allows
            // it, while Unity's GetComponent never adds a component and simply returns null.
            if (ReferenceEquals(c, null) && m_IsPlaceholder && Placeholders.CanAdd(type))
            {
                c = AddComponent(type);
            }
            return c;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components.ToArray())
            {
                if (!c.m_Destroyed && c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            // For a placeholder, inactive children are searched even when includeInactive is
            // false, and a missing component may be added; Unity does neither.
            Component found = FindInChildren(m_Transform, type, includeInactive || m_IsPlaceholder);
            if (ReferenceEquals(found, null) && m_IsPlaceholder && Placeholders.CanAdd(type))
            {
                found = AddComponent(type);
            }
            return found;
        }

        static Component FindInChildren(Transform t, Type type, bool includeInactive)
        {
            GameObject go = t.m_GameObject;
            if (!includeInactive && !go.ActiveIgnoringAsset)
            {
                return null;
            }
            Component c = go.FindComponent(type);
            if (!ReferenceEquals(c, null))
            {
                return c;
            }
            foreach (Transform child in t.m_Children.ToArray())
            {
                c = FindInChildren(child, type, includeInactive);
                if (!ReferenceEquals(c, null))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(m_Transform, typeof(T), includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren<T>(Transform t, Type type, bool includeInactive, List<T> list)
        {
            GameObject go = t.m_GameObject;
            if (!includeInactive && !go.m_ActiveSelf)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    list.Add((T)(object)c);
                }
            }
            foreach (Transform child in t.m_Children.ToArray())
            {
                CollectInChildren(child, type, includeInactive, list);
            }
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        /// <summary>
        /// No active check is made on the way up, whereas Unity's GetComponentInParent without
        /// includeInactive returns only components on active GameObjects.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            Transform t = m_Transform;
            while (!ReferenceEquals(t, null))
            {
                Component c = t.m_GameObject.FindComponent(type);
                if (!ReferenceEquals(c, null))
                {
                    return c;
                }
                t = t.m_Parent;
            }
            return null;
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = Messages.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // ---- scene lookups ----

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in EngineLoop.SceneObjects())
                {
                    if (go.name == name && go.activeInHierarchy)
                    {
                        return go;
                    }
                }
                return null;
            }
            bool rooted = name.StartsWith("/");
            string path = name.Trim('/');
            string[] parts = path.Split('/');
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (go.name != parts[0] || (rooted && !ReferenceEquals(go.m_Transform.m_Parent, null)))
                {
                    continue;
                }
                Transform t = go.m_Transform.FindExisting(parts, 1);
                if (!ReferenceEquals(t, null) && t.m_GameObject.activeInHierarchy)
                {
                    return t.m_GameObject;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An unknown tag simply finds nothing here, while Unity throws when the tag is not
            // defined in the tag manager.
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (go.m_Tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
