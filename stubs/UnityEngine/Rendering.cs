// Stand-in for Unity's rendering types (Screen, Camera, Canvas, CanvasGroup, renderers, Material, Shader, textures,
// Sprite, RenderTexture, RenderSettings, RectTransformUtility, text and keyboard enums):
// state holders; nothing is drawn.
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
        AutoRotation = 5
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
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static bool autorotateToLandscapeLeft = true;
        public static bool autorotateToLandscapeRight = true;
        public static bool autorotateToPortrait = true;
        public static bool autorotateToPortraitUpsideDown = true;
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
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
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        RenderTexture mTargetTexture;

        public RenderTexture targetTexture { get { return mTargetTexture; } set { mTargetTexture = value; } }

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

        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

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
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        Material[] mSharedMaterials = new Material[] { null };
        // Instance id of the renderer whose own copies the materials are (a clone makes its own).
        int mInstancedFor;

        public Material sharedMaterial
        {
            get { return mSharedMaterials.Length > 0 ? mSharedMaterials[0] : null; }
            set
            {
                if (mSharedMaterials.Length == 0)
                    mSharedMaterials = new Material[1];
                mSharedMaterials[0] = value;
                mInstancedFor = 0;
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

        void Instance()
        {
            if (mInstancedFor == GetInstanceID())
                return;
            for (int i = 0; i < mSharedMaterials.Length; i++)
            {
                Material m = mSharedMaterials[i];
                mSharedMaterials[i] = m != null ? new Material(m) : new Material((Shader)null);
            }
            mInstancedFor = GetInstanceID();
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Shader : Object
    {
        public Shader()
        {
        }
    }

    public class Material : Object
    {
        public Shader shader;

        Dictionary<string, Color> mColors = new Dictionary<string, Color>();
        Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
        int mOwnerId;

        public Material()
        {
            mOwnerId = GetInstanceID();
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            mOwnerId = GetInstanceID();
        }

        public Material(Material source)
        {
            mOwnerId = GetInstanceID();
            if (source == null)
                return;
            name = source.name;
            shader = source.shader;
            mColors = new Dictionary<string, Color>(source.mColors);
            mTextures = new Dictionary<string, Texture>(source.mTextures);
        }

        // A clone (Instantiate) shares the property tables at first; it takes its own copies on first use.
        void Own()
        {
            if (mOwnerId == GetInstanceID())
                return;
            mColors = new Dictionary<string, Color>(mColors);
            mTextures = new Dictionary<string, Texture>(mTextures);
            mOwnerId = GetInstanceID();
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value)
        {
            Own();
            mColors[name] = value;
        }

        public Color GetColor(string name)
        {
            Own();
            Color c;
            return mColors.TryGetValue(name, out c) ? c : Color.white;
        }
    }

    // Blank art asset (no pixels).
    public class Texture : Object
    {
        public int width;
        public int height;

        public Texture()
        {
        }
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        Default = 7
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTextureFormat format;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public bool Create()
        {
            return true;
        }

        public void Release()
        {
        }
    }

    // Blank art asset.
    public class Sprite : Object
    {
        public Sprite()
        {
        }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = Color.gray;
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

    public enum TouchScreenKeyboardType
    {
        Default = 0,
        ASCIICapable = 1,
        NumbersAndPunctuation = 2,
        URL = 3,
        NumberPad = 4,
        PhonePad = 5,
        NamePhonePad = 6,
        EmailAddress = 7
    }

    public static class RectTransformUtility
    {
        // World point -> screen point through the camera (null camera: screen space overlay, 1:1).
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
                return new Vector2(worldPoint.x, worldPoint.y);
            Vector3 p = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(p.x, p.y);
        }

        // Plain maths: the rect's world position and scale make the plane; rotation is ignored.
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
    }
}
