// Stands in for UnityEngine.Transform and RectTransform: parent/child hierarchy, local and world
// position/rotation/scale, path lookups, sibling order. RectTransform values are held state.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = new Vector3(0f, 0f, 0f);
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);

        internal Transform()
        {
        }

        // ---- local ----

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        // ---- world ----

        public Vector3 position
        {
            get
            {
                if (ReferenceEquals(m_Parent, null))
                {
                    return m_LocalPosition;
                }
                return m_Parent.TransformPoint(m_LocalPosition);
            }
            set
            {
                if (ReferenceEquals(m_Parent, null))
                {
                    m_LocalPosition = value;
                }
                else
                {
                    m_LocalPosition = m_Parent.InverseTransformPoint(value);
                }
            }
        }

        public Quaternion rotation
        {
            get
            {
                if (ReferenceEquals(m_Parent, null))
                {
                    return m_LocalRotation;
                }
                return m_Parent.rotation * m_LocalRotation;
            }
            set
            {
                if (ReferenceEquals(m_Parent, null))
                {
                    m_LocalRotation = value;
                }
                else
                {
                    m_LocalRotation = Quaternion.Inverse(m_Parent.rotation) * value;
                }
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (ReferenceEquals(m_Parent, null))
                {
                    return m_LocalScale;
                }
                return Mul(m_Parent.lossyScale, m_LocalScale);
            }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0f, 0f, 1f); }
            set { rotation = Quaternion.LookRotation(value); }
        }

        static Vector3 Mul(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        static float SafeDiv(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = m_LocalPosition + m_LocalRotation * Mul(m_LocalScale, position);
            if (ReferenceEquals(m_Parent, null))
            {
                return p;
            }
            return m_Parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 p = ReferenceEquals(m_Parent, null) ? position : m_Parent.InverseTransformPoint(position);
            Vector3 q = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return new Vector3(SafeDiv(q.x, m_LocalScale.x), SafeDiv(q.y, m_LocalScale.y), SafeDiv(q.z, m_LocalScale.z));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.World)
            {
                position = position + translation;
            }
            else
            {
                position = position + TransformDirection(translation);
            }
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z), Space.Self);
        }

        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers, Space.Self);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            if (relativeTo == Space.Self)
            {
                m_LocalRotation = m_LocalRotation * q;
            }
            else
            {
                Quaternion r = rotation;
                rotation = r * (Quaternion.Inverse(r) * q * r);
            }
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, new Vector3(0f, 1f, 0f));
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.x == 0f && dir.y == 0f && dir.z == 0f)
            {
                return;
            }
            rotation = Quaternion.LookRotation(dir, worldUp);
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (!ReferenceEquals(t.m_Parent, null))
                {
                    t = t.m_Parent;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent))
            {
                return;
            }
            // A transform cannot become a child of itself or of its own children.
            for (Transform t = parent; !ReferenceEquals(t, null); t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    return;
                }
            }
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            GameObject go = m_GameObject;
            bool wasActive = go.activeInHierarchy;
            if (!ReferenceEquals(m_Parent, null))
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = parent;
            if (!ReferenceEquals(parent, null))
            {
                parent.m_Children.Add(this);
            }
            EngineLoop.MoveToRootEnd(go);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = ReferenceEquals(m_Parent, null) ? new Vector3(1f, 1f, 1f) : m_Parent.lossyScale;
                m_LocalScale = new Vector3(SafeDiv(ws.x, ps.x), SafeDiv(ws.y, ps.y), SafeDiv(ws.z, ps.z));
            }
            bool isActive = go.activeInHierarchy;
            if (wasActive && !isActive)
            {
                EngineLoop.DeactivateHierarchy(go);
            }
            else if (!wasActive && isActive)
            {
                EngineLoop.ActivateHierarchy(go);
            }
        }

        public Transform GetChild(int index)
        {
            if (index >= m_Children.Count && index >= 0 && m_GameObject.m_IsPlaceholder)
            {
                while (m_Children.Count <= index)
                {
                    Placeholders.MakeChild(this, m_GameObject.name + "_child" + m_Children.Count);
                }
            }
            if (index < 0 || index >= m_Children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return m_Children[index];
        }

        public Transform Find(string n)
        {
            if (n == null)
            {
                return null;
            }
            string[] parts = n.Split('/');
            if (m_GameObject.m_IsPlaceholder)
            {
                Transform t = this;
                foreach (string part in parts)
                {
                    if (part.Length == 0)
                    {
                        continue;
                    }
                    Transform next = t.FindDirect(part);
                    if (ReferenceEquals(next, null))
                    {
                        next = Placeholders.MakeChild(t, part);
                    }
                    t = next;
                }
                return t;
            }
            return FindExisting(parts, 0);
        }

        public Transform FindChild(string n)
        {
            return Find(n);
        }

        internal Transform FindDirect(string n)
        {
            foreach (Transform c in m_Children)
            {
                if (!c.m_Destroyed && c.m_GameObject.name == n)
                {
                    return c;
                }
            }
            return null;
        }

        internal Transform FindExisting(string[] parts, int start)
        {
            Transform t = this;
            for (int i = start; i < parts.Length; i++)
            {
                if (parts[i].Length == 0)
                {
                    continue;
                }
                t = t.FindDirect(parts[i]);
                if (ReferenceEquals(t, null))
                {
                    return null;
                }
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }

        public void SetSiblingIndex(int index)
        {
            if (ReferenceEquals(m_Parent, null))
            {
                return;
            }
            List<Transform> list = m_Parent.m_Children;
            list.Remove(this);
            if (index < 0)
            {
                index = 0;
            }
            if (index > list.Count)
            {
                index = list.Count;
            }
            list.Insert(index, this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        // Copies the local values of another transform (used when a Transform becomes a RectTransform).
        internal virtual void CopyFrom(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalRotation = other.m_LocalRotation;
            m_LocalScale = other.m_LocalScale;
        }
    }

    public sealed class RectTransform : Transform
    {
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        internal Vector2 m_SizeDelta = new Vector2(100f, 100f);

        // The anchored position is held as the local position.
        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        // Width and height come from sizeDelta.
        public Rect rect
        {
            get
            {
                float w = m_SizeDelta.x;
                float h = m_SizeDelta.y;
                return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
            }
        }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            RectTransform rt = other as RectTransform;
            if (!ReferenceEquals(rt, null))
            {
                m_Pivot = rt.m_Pivot;
                m_SizeDelta = rt.m_SizeDelta;
            }
        }
    }

    public class UnityException : Exception
    {
        public UnityException()
        {
        }

        public UnityException(string message) : base(message)
        {
        }
    }
}
