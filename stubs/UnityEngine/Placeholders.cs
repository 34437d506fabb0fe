// Stand-in only (no Unity counterpart): the placeholders that stand for missing art, and
// Instantiate's deep clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>True when a lookup on a placeholder may add a component of this type.</summary>
        internal static bool CanAdd(Type type)
        {
            return type != null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
                && !type.ContainsGenericParameters && type != typeof(Component) && type != typeof(Behaviour)
                && type != typeof(MonoBehaviour) && !typeof(Transform).IsAssignableFrom(type);
        }

        /// <summary>A blank, active placeholder child.</summary>
        internal static Transform MakeChild(Transform parent, string name)
        {
            GameObject parentGo = parent.m_GameObject;
            GameObject go = new GameObject(name, true, false);
            go.m_FillDepth = parentGo.m_FillDepth;
            go.layer = parentGo.layer;
            go.m_Transform.SetParent(parent, false);
            return go.m_Transform;
        }

        /// <summary>A blank instance of an asset type (Sprite, Material, AudioClip, ...).</summary>
        internal static Object MakeBlank(Type type, string name)
        {
            if (type == null || type.IsAbstract || type.IsInterface || !typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            if (type == typeof(GameObject))
            {
                return new GameObject(name, true, false);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                return null;
            }
            try
            {
                Object o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
                return o;
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (f.Name.IndexOf('<') >= 0)
            {
                return false;
            }
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        // The game's (not the stand-in's) serialized fields of a component, inherited ones included.
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            Assembly stubs = typeof(Object).Assembly;
            for (Type t = type; t != null && t.Assembly != stubs; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (IsSerialized(f))
                    {
                        yield return f;
                    }
                }
            }
        }

        /// <summary>Gives a component on a placeholder blank values for its null serialized fields.</summary>
        internal static void FillFields(Component comp)
        {
            GameObject go = comp.m_GameObject;
            foreach (FieldInfo f in SerializedFields(comp.GetType()))
            {
                Type ft = f.FieldType;
                if (ft.IsValueType)
                {
                    continue;
                }
                object current;
                try
                {
                    current = f.GetValue(comp);
                }
                catch (Exception)
                {
                    continue;
                }
                if (current != null)
                {
                    continue;
                }
                object value = BlankValue(ft, f.Name, go);
                if (value != null)
                {
                    f.SetValue(comp, value);
                }
            }
        }

        static object BlankValue(Type ft, string fieldName, GameObject owner)
        {
            if (ft == typeof(string))
            {
                return "";
            }
            if (ft.IsArray)
            {
                return Array.CreateInstance(ft.GetElementType(), 0);
            }
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(ft);
            }
            if (ft.IsInterface || ft.IsAbstract)
            {
                return null;
            }
            if (ft == typeof(GameObject))
            {
                return FieldChild(owner, fieldName).m_GameObject;
            }
            if (typeof(Transform).IsAssignableFrom(ft))
            {
                return FieldChild(owner, fieldName);
            }
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (!CanAdd(ft))
                {
                    return null;
                }
                Transform child = FieldChild(owner, fieldName);
                return child.m_GameObject.GetComponent(ft);
            }
            if (typeof(Object).IsAssignableFrom(ft))
            {
                return MakeBlank(ft, fieldName);
            }
            if (typeof(Delegate).IsAssignableFrom(ft) || ft.IsGenericTypeDefinition)
            {
                return null;
            }
            if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false))
            {
                try
                {
                    return Activator.CreateInstance(ft, true);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return null;
        }

        static Transform FieldChild(GameObject owner, string fieldName)
        {
            Transform child = MakeChild(owner.m_Transform, fieldName);
            child.m_GameObject.m_FillDepth = owner.m_FillDepth + 1;
            return child;
        }
    }

    /// <summary>Instantiate: a deep clone of a hierarchy, with references inside it remapped.</summary>
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, bool setPose, Vector3 pos, Quaternion rot)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (ReferenceEquals(srcGo, null) && !ReferenceEquals(srcComp, null))
            {
                srcGo = srcComp.m_GameObject;
            }
            if (ReferenceEquals(srcGo, null))
            {
                return CloneAsset(original);
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            Transform srcT = srcGo.m_Transform;
            GameObject clone = CloneTree(srcT, map, pairs);
            clone.name = srcGo.name + "(Clone)";
            Transform ct = clone.m_Transform;

            // Placement: parent first (inactive targets stay asleep), then the pose.
            Vector3 wp = srcT.position;
            Quaternion wr = srcT.rotation;
            if (!ReferenceEquals(parent, null))
            {
                ct.m_Parent = parent;
                parent.m_Children.Add(ct);
                EngineLoop.MoveToRootEnd(clone);
            }
            if (setPose)
            {
                ct.position = pos;
                ct.rotation = rot;
            }
            else if (ReferenceEquals(parent, null) || worldStays)
            {
                ct.position = wp;
                ct.rotation = wr;
            }

            // Copy the fields now that every clone exists, then wake the clones.
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, map);
            }
            if (clone.activeInHierarchy)
            {
                EngineLoop.ActivateHierarchy(clone);
            }
            if (!ReferenceEquals(srcComp, null))
            {
                Object mapped;
                return map.TryGetValue(srcComp, out mapped) ? mapped : null;
            }
            return clone;
        }

        static GameObject CloneTree(Transform src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject sg = src.m_GameObject;
            GameObject g = new GameObject(sg.name, sg.m_IsPlaceholder, false);
            // Built inactive so that no script wakes before the whole tree and its fields are there.
            g.m_ActiveSelf = sg.m_ActiveSelf;
            g.tag = sg.tag;
            g.layer = sg.layer;
            g.m_FillDepth = sg.m_FillDepth;
            g.hideFlags = sg.hideFlags;
            if (src is RectTransform && !(g.m_Transform is RectTransform))
            {
                EngineLoop.AddComponent(g, typeof(RectTransform));
            }
            g.m_Transform.CopyFrom(src);
            map[sg] = g;
            map[src] = g.m_Transform;
            foreach (Component c in sg.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component nc = CreateBare(c.GetType(), g);
                if (ReferenceEquals(nc, null))
                {
                    continue;
                }
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in src.m_Children)
            {
                GameObject cg = CloneTree(child, map, pairs);
                cg.m_Transform.m_Parent = g.m_Transform;
                g.m_Transform.m_Children.Add(cg.m_Transform);
                EngineLoop.MoveToRootEnd(cg);
            }
            return g;
        }

        // A component made without messages or placeholder filling (Instantiate copies the fields).
        static Component CreateBare(Type type, GameObject go)
        {
            try
            {
                Component comp = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                comp.m_GameObject = go;
                ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor == null)
                {
                    return null;
                }
                ctor.Invoke(comp, null);
                comp.m_GameObject = go;
                go.m_Components.Add(comp);
                return comp;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            Behaviour sb = src as Behaviour;
            if (!ReferenceEquals(sb, null))
            {
                ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            }
            Assembly stubs = typeof(Object).Assembly;
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == stubs;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsStatic || f.IsLiteral)
                    {
                        continue;
                    }
                    // Game scripts: serialized fields only (the rest keep their initial values);
                    // stand-in components: all their state.
                    if (!engineType && !Placeholders.IsSerialized(f))
                    {
                        continue;
                    }
                    f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, !engineType));
                }
            }
        }

        static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, bool deep)
        {
            if (v == null)
            {
                return null;
            }
            Object o = v as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type vt = v.GetType();
            if (vt.IsValueType || v is string || v is Delegate)
            {
                return v;
            }
            if (v is Events.UnityEventBase)
            {
                // Listeners added by code are not cloned (as Unity).
                try
                {
                    return Activator.CreateInstance(vt, true);
                }
                catch (Exception)
                {
                    return v;
                }
            }
            if (vt.IsArray)
            {
                Array a = (Array)v;
                Array na = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    na.SetValue(CopyValue(a.GetValue(i), vt.GetElementType(), map, deep), i);
                }
                return na;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v;
                IList nl = (IList)Activator.CreateInstance(vt);
                Type et = vt.GetGenericArguments()[0];
                foreach (object e in src)
                {
                    nl.Add(CopyValue(e, et, map, deep));
                }
                return nl;
            }
            if (deep && vt.IsClass && vt.IsDefined(typeof(SerializableAttribute), false))
            {
                MethodInfo mc = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
                return mc.Invoke(v, null);
            }
            return v;
        }

        static Object CloneAsset(Object original)
        {
            MethodInfo mc = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            Object copy = (Object)mc.Invoke(original, null);
            copy.NewIdentity();
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
