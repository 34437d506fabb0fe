// Stand-in for Unity's UI graphics (UnityEngine.UI: Graphic, MaskableGraphic, Image, RawImage, Text, BaseMeshEffect,
// VertexHelper; UnityEngine.UIVertex): state holders; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual void SetVerticesDirty()
        {
        }

        public virtual void SetNativeSize()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        public enum FillMethod
        {
            Horizontal = 0,
            Vertical = 1,
            Radial90 = 2,
            Radial180 = 3,
            Radial360 = 4
        }

        Sprite m_Sprite;
        Sprite m_OverrideSprite;
        float m_FillAmount = 1f;

        public Type type;
        public FillMethod fillMethod = FillMethod.Radial360;
        public int fillOrigin;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                m_Sprite = value;
                SetVerticesDirty();
            }
        }

        // Reads give the override sprite when one is set, else the sprite.
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set
            {
                m_OverrideSprite = value;
                SetVerticesDirty();
            }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";
        public int fontSize = 14;
        public TextAnchor alignment = TextAnchor.UpperLeft;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (m_Text == v)
                    return;
                m_Text = v;
                SetVerticesDirty();
            }
        }
    }

    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper verts);
    }

    public abstract class BaseMeshEffect : MonoBehaviour, IMeshModifier
    {
        protected BaseMeshEffect()
        {
        }

        public Graphic graphic { get { return GetComponent<Graphic>(); } }

        public bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }

    // A plain vertex/index store, as the UI mesh builder keeps it.
    public class VertexHelper
    {
        List<UIVertex> mVerts = new List<UIVertex>();
        List<int> mIndices = new List<int>();

        public void Clear()
        {
            mVerts.Clear();
            mIndices.Clear();
        }

        // A flat triangle list: every three vertices make one triangle.
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            if (verts == null)
                return;
            int start = mVerts.Count;
            mVerts.AddRange(verts);
            for (int i = 0; i < verts.Count; i++)
                mIndices.Add(start + i);
        }

        // The triangles as a flat list, one vertex per index.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            if (stream == null)
                return;
            stream.Clear();
            foreach (int i in mIndices)
                stream.Add(mVerts[i]);
        }
    }
}
