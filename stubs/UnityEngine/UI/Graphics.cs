// Stand-in for Unity's UI graphics (UnityEngine.UI: Graphic, MaskableGraphic, Image, RawImage, Text, CanvasRenderer,
// Mask, RectMask2D, BaseMeshEffect, Shadow, Outline, VertexHelper, UIVertex): state holders; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class CanvasRenderer : Component
    {
        float mAlpha = 1f;
        Color mColor = Color.white;

        public bool cull;

        public void SetAlpha(float alpha) { mAlpha = alpha; }
        public float GetAlpha() { return mAlpha; }
        public void SetColor(Color color) { mColor = color; }
        public Color GetColor() { return mColor; }
        public void Clear() { }
    }

    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;

        public RectOffset()
        {
        }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector2 uv0;
        public Vector2 uv1;
        public Vector2 uv2;
        public Vector2 uv3;

        public static UIVertex simpleVert
        {
            get
            {
                UIVertex v = new UIVertex();
                v.normal = Vector3.back;
                v.tangent = new Vector4(1f, 0f, 0f, -1f);
                v.color = new Color32(255, 255, 255, 255);
                return v;
            }
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public bool raycastTarget = true;
        public Material material;

        // Counts of the dirty calls (nothing is rebuilt).
        public int verticesDirtyCount;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                CanvasRenderer cr = GetComponent<CanvasRenderer>();
                if (cr == null)
                    cr = gameObject.AddComponent<CanvasRenderer>();
                return cr;
            }
        }

        public virtual Texture mainTexture { get { return null; } }

        public virtual void SetAllDirty()
        {
            SetVerticesDirty();
        }

        public virtual void SetVerticesDirty()
        {
            verticesDirtyCount++;
        }

        public virtual void SetMaterialDirty()
        {
        }

        public virtual void SetLayoutDirty()
        {
        }

        public virtual void SetNativeSize()
        {
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            canvasRenderer.SetAlpha(alpha);
        }

        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            canvasRenderer.SetColor(targetColor);
        }
    }

    public class MaskableGraphic : Graphic
    {
        public bool maskable = true;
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

        public enum OriginHorizontal { Left = 0, Right = 1 }
        public enum OriginVertical { Bottom = 0, Top = 1 }

        [SerializeField] Sprite m_Sprite;
        Sprite m_OverrideSprite;
        float m_FillAmount = 1f;

        public Type type;
        public FillMethod fillMethod = FillMethod.Radial360;
        public int fillOrigin;
        public bool fillClockwise = true;
        public bool fillCenter = true;
        public bool preserveAspect;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                m_Sprite = value;
                SetAllDirty();
            }
        }

        // Reads give the override sprite when one is set, else the sprite.
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set
            {
                m_OverrideSprite = value;
                SetAllDirty();
            }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        public override Texture mainTexture { get { return overrideSprite != null ? overrideSprite.texture : null; } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

        public override Texture mainTexture { get { return texture; } }
    }

    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";

        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
        public TextAnchor alignment = TextAnchor.UpperLeft;
        public bool supportRichText = true;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize = 10;
        public int resizeTextMaxSize = 40;
        public float lineSpacing = 1f;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;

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

        // Rough size: one em per character.
        public float preferredWidth { get { return m_Text.Length * fontSize; } }
        public float preferredHeight { get { return (m_Text.Split('\n').Length) * fontSize * lineSpacing; } }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Mask : MonoBehaviour
    {
        public bool showMaskGraphic = true;
    }

    [RequireComponent(typeof(RectTransform))]
    public class RectMask2D : MonoBehaviour
    {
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

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance = new Vector2(1f, -1f);
        public bool useGraphicAlpha = true;

        public override void ModifyMesh(VertexHelper vh)
        {
        }
    }

    public class Outline : Shadow
    {
    }

    // A plain vertex/index store: quads and triangles as the UI mesh builder keeps them.
    public class VertexHelper : System.IDisposable
    {
        List<UIVertex> mVerts = new List<UIVertex>();
        List<int> mIndices = new List<int>();

        public VertexHelper()
        {
        }

        public VertexHelper(Mesh m)
        {
            if (m == null)
                return;
            for (int i = 0; i < m.vertices.Length; i++)
            {
                UIVertex v = UIVertex.simpleVert;
                v.position = m.vertices[i];
                if (i < m.colors.Length) v.color = m.colors[i];
                if (i < m.uv.Length) v.uv0 = m.uv[i];
                mVerts.Add(v);
            }
            mIndices.AddRange(m.triangles);
        }

        public int currentVertCount { get { return mVerts.Count; } }
        public int currentIndexCount { get { return mIndices.Count; } }

        public void Clear()
        {
            mVerts.Clear();
            mIndices.Clear();
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex = mVerts[i];
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            mVerts[i] = vertex;
        }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            UIVertex v = UIVertex.simpleVert;
            v.position = position;
            v.color = color;
            v.uv0 = uv0;
            mVerts.Add(v);
        }

        public void AddVert(UIVertex v)
        {
            mVerts.Add(v);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            mIndices.Add(idx0);
            mIndices.Add(idx1);
            mIndices.Add(idx2);
        }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = mVerts.Count;
            for (int i = 0; i < 4; i++)
                mVerts.Add(verts[i]);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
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

        public void AddUIVertexStream(List<UIVertex> verts, List<int> indices)
        {
            int start = mVerts.Count;
            mVerts.AddRange(verts);
            foreach (int i in indices)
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

        public void FillMesh(Mesh mesh)
        {
            Vector3[] positions = new Vector3[mVerts.Count];
            Color[] colors = new Color[mVerts.Count];
            Vector2[] uvs = new Vector2[mVerts.Count];
            for (int i = 0; i < mVerts.Count; i++)
            {
                positions[i] = mVerts[i].position;
                colors[i] = mVerts[i].color;
                uvs[i] = mVerts[i].uv0;
            }
            mesh.vertices = positions;
            mesh.colors = colors;
            mesh.uv = uvs;
            mesh.triangles = mIndices.ToArray();
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
