// Stand-in for Unity's rendering types (Camera, Canvas, CanvasGroup, renderers, Material, Shader, textures,
// Sprite, Mesh, Font, RenderTexture, RenderSettings, Screen): state holders; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
        Landscape = 3
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    // A portrait phone screen of 720x1280.
    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
        public static float dpi = 320f;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static bool autorotateToLandscapeLeft = true;
        public static bool autorotateToLandscapeRight = true;
        public static bool autorotateToPortrait = true;
        public static bool autorotateToPortraitUpsideDown = true;
        public static bool fullScreen = true;
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        RenderTexture mTargetTexture;

        public RenderTexture targetTexture { get { return mTargetTexture; } set { mTargetTexture = value; } }
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public bool allowHDR;
        public bool allowMSAA;

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera")
                        return c;
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (c != null && c.enabled && c.gameObject.activeInHierarchy)
                        list.Add(c);
                }
                return list.ToArray();
            }
        }

        public static int allCamerasCount { get { return allCameras.Length; } }

        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

        public void Render()
        {
        }

        // Plain pinhole projection from the camera's transform (no lens, no clipping).
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfH;
            float halfW;
            if (orthographic)
            {
                halfH = orthographicSize;
                halfW = halfH * aspect;
                return new Vector3(local.x / halfW * 0.5f + 0.5f, local.y / halfH * 0.5f + 0.5f, local.z);
            }
            float z = local.z == 0f ? 1e-5f : local.z;
            halfH = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            halfW = halfH * aspect;
            return new Vector3(local.x / halfW * 0.5f + 0.5f, local.y / halfH * 0.5f + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfH;
            if (orthographic)
                halfH = orthographicSize;
            else
                halfH = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
            float halfW = halfH * aspect;
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * halfW, (position.y - 0.5f) * 2f * halfH, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public bool overrideSorting;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        public int sortingOrder;
        Camera mWorldCamera;

        public Camera worldCamera { get { return mWorldCamera; } set { mWorldCamera = value; } }
        public float planeDistance = 100f;
        public float scaleFactor = 1f;
        public bool pixelPerfect;

        public bool isRootCanvas
        {
            get
            {
                Transform p = transform.parent;
                while (p != null)
                {
                    if (p.GetComponent<Canvas>() != null)
                        return false;
                    p = p.parent;
                }
                return true;
            }
        }

        public static void ForceUpdateCanvases()
        {
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        public int sortingOrder;
        public bool receiveShadows = true;
        public Bounds bounds;

        Material[] mSharedMaterials = new Material[] { null };
        bool mInstanced;

        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        public Material sharedMaterial
        {
            get { return mSharedMaterials.Length > 0 ? mSharedMaterials[0] : null; }
            set
            {
                if (mSharedMaterials.Length == 0)
                    mSharedMaterials = new Material[1];
                mSharedMaterials[0] = value;
                mInstanced = false;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])mSharedMaterials.Clone(); }
            set
            {
                mSharedMaterials = value == null ? new Material[0] : (Material[])value.Clone();
                mInstanced = false;
            }
        }

        // As in Unity: reading material gives this renderer its own copy.
        public Material material
        {
            get
            {
                Instance();
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return sharedMaterials;
            }
            set { sharedMaterials = value; }
        }

        void Instance()
        {
            if (mInstanced)
                return;
            for (int i = 0; i < mSharedMaterials.Length; i++)
            {
                Material m = mSharedMaterials[i];
                mSharedMaterials[i] = m != null ? new Material(m) : new Material((Shader)null);
            }
            mInstanced = true;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform rootBone;
        public Transform[] bones = new Transform[0];
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
    }

    public class LineRenderer : Renderer
    {
        public int positionCount;
        public float startWidth = 1f;
        public float endWidth = 1f;
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        public bool useWorldSpace = true;

        Dictionary<int, Vector3> mPositions = new Dictionary<int, Vector3>();

        public void SetPosition(int index, Vector3 position)
        {
            mPositions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            Vector3 p;
            return mPositions.TryGetValue(index, out p) ? p : Vector3.zero;
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        public float startWidth = 1f;
        public float endWidth = 1f;
        public bool emitting = true;

        public void Clear()
        {
        }
    }

    public class Shader : Object
    {
        public int renderQueue = 2000;

        public Shader()
        {
        }

        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }

        public static int PropertyToID(string name)
        {
            return name == null ? 0 : name.GetHashCode();
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public int renderQueue = -1;

        Dictionary<string, Color> mColors = new Dictionary<string, Color>();
        Dictionary<string, float> mFloats = new Dictionary<string, float>();
        Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
        Dictionary<string, Vector4> mVectors = new Dictionary<string, Vector4>();

        public Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            if (source == null)
                return;
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            mColors = new Dictionary<string, Color>(source.mColors);
            mFloats = new Dictionary<string, float>(source.mFloats);
            mTextures = new Dictionary<string, Texture>(source.mTextures);
            mVectors = new Dictionary<string, Vector4>(source.mVectors);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public bool HasProperty(string name)
        {
            return mColors.ContainsKey(name) || mFloats.ContainsKey(name) || mTextures.ContainsKey(name) || mVectors.ContainsKey(name);
        }

        public void SetColor(string name, Color value) { mColors[name] = value; }

        public Color GetColor(string name)
        {
            Color c;
            return mColors.TryGetValue(name, out c) ? c : Color.white;
        }

        public void SetFloat(string name, float value) { mFloats[name] = value; }

        public float GetFloat(string name)
        {
            float f;
            return mFloats.TryGetValue(name, out f) ? f : 0f;
        }

        public void SetInt(string name, int value) { mFloats[name] = value; }
        public int GetInt(string name) { return (int)GetFloat(name); }

        public void SetTexture(string name, Texture value) { mTextures[name] = value; }

        public Texture GetTexture(string name)
        {
            Texture t;
            return mTextures.TryGetValue(name, out t) ? t : null;
        }

        public void SetVector(string name, Vector4 value) { mVectors[name] = value; }

        public Vector4 GetVector(string name)
        {
            Vector4 v;
            return mVectors.TryGetValue(name, out v) ? v : Vector4.zero;
        }
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    // Blank art asset (no pixels).
    public class Texture : Object
    {
        public int width;
        public int height;
        public TextureWrapMode wrapMode;
        public FilterMode filterMode = FilterMode.Bilinear;

        public Texture()
        {
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public void Apply()
        {
        }
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        RGB565 = 4,
        ARGB4444 = 5,
        Default = 7
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTextureFormat format;
        public int antiAliasing = 1;
        bool mCreated;

        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
            : this(width, height, depth, RenderTextureFormat.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public bool Create()
        {
            mCreated = true;
            return true;
        }

        public void Release()
        {
            mCreated = false;
        }

        public bool IsCreated()
        {
            return mCreated;
        }
    }

    // Blank art asset.
    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public float pixelsPerUnit = 100f;

        public Sprite()
        {
        }

        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            s.pivot = pivot;
            return s;
        }
    }

    // Blank art asset.
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public Bounds bounds;

        public Mesh()
        {
        }

        public int vertexCount { get { return vertices.Length; } }

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
            colors = new Color[0];
        }

        public void RecalculateBounds()
        {
        }

        public void RecalculateNormals()
        {
        }
    }

    // Blank art asset.
    public class Font : Object
    {
        public int fontSize;

        public Font()
        {
        }
    }

    public enum FogMode
    {
        Linear = 1,
        Exponential = 2,
        ExponentialSquared = 3
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = Color.gray;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static float fogDensity = 0.01f;
        public static float fogStartDistance;
        public static float fogEndDistance = 300f;
        public static Color ambientLight = Color.gray;
        public static Material skybox;
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0,
        ASCIICapable = 1,
        NumbersAndPunctuation = 2,
        URL = 3,
        NumberPad = 4,
        PhonePad = 5,
        NamePhonePad = 6,
        EmailAddress = 7,
        Social = 8,
        Search = 9
    }

    public static class RectTransformUtility
    {
        // Screen point -> world point on the camera (null camera: screen space overlay, 1:1).
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
                return new Vector2(worldPoint.x, worldPoint.y);
            Vector3 p = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(p.x, p.y);
        }

        // Plain maths: the rect's world position and scale are taken as the plane; rotation is ignored.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world;
            if (cam == null)
                world = new Vector3(screenPoint.x, screenPoint.y, 0f);
            else
                world = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, Mathf.Abs(rect.position.z - cam.transform.position.z)));
            Vector3 scale = rect.lossyScale;
            Vector3 d = world - rect.position;
            localPoint = new Vector2(scale.x == 0f ? 0f : d.x / scale.x, scale.y == 0f ? 0f : d.y / scale.y);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local))
                return false;
            return rect.rect.Contains(local);
        }
    }
}
