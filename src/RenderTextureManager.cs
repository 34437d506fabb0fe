/*
 * Renders objects into textures: each RenderTexObj pairs a new camera with the RenderTexture it
 * targets, and RenderTextureManager, a lazily created singleton, issues increasing ids, tracks
 * what it creates and destroys entries by id or all at once. UI entries are parented under a
 * shared root at (1000,1000,1000), offset along x by id and given transparent-clear defaults. Init
 * must run before any camera property or method of RenderTexObj is used, since they all go through
 * the camera it creates.
 */
using UnityEngine;
using System.Collections.Generic;

public class RenderTexObj {

    private const string RENDER_CAMERA_NAME = "RenderCamera_{0}";

    private uint mId;
    public uint pId
    {
        set { mId = value; }
        get { return mId; }
    }
    private RenderTexture mRenderTexture;
    public RenderTexture pRenderTexture
    {
        set { mRenderTexture = value; }
        get { return mRenderTexture; }
    }
    private Camera mCamera;
    public Camera pCamera
    {
        set { mCamera = value; }
        get { return mCamera; }
    }
    

    /// <summary>
    /// These pass straight through to the camera created in Init and throw if used before it
    /// exists.
    /// </summary>
    public CameraClearFlags pClearFlags
    {
        set { mCamera.clearFlags = value; }
        get { return mCamera.clearFlags; }
    }
    public Color pCameraColor
    {
        set { mCamera.backgroundColor = value; }
        get { return mCamera.backgroundColor; }
    }
    public int pCullingMask
    {
        set { mCamera.cullingMask = value; }
        get { return mCamera.cullingMask; }
    }
    public bool pCameraOrthographic
    {
        set { mCamera.orthographic = value; }
        get { return mCamera.orthographic; }
    }
    public float pCameraOrthographicSize
    {
        set { mCamera.orthographicSize = value; }
        get { return mCamera.orthographicSize; }
    }
    public float pCameraNear
    {
        set { mCamera.nearClipPlane = value; }
        get { return mCamera.nearClipPlane; }
    }
    public float pCameraFar
    {
        set { mCamera.farClipPlane = value; }
        get { return mCamera.farClipPlane; }
    }
    public Vector3 pCameraPosition
    {
        set { mCamera.transform.position = value; }
        get { return mCamera.transform.position; }
    }
    public Vector3 pCameraEulerAngles
    {
        set { mCamera.transform.eulerAngles = value; }
        get { return mCamera.transform.eulerAngles; }
    }


    /// <summary>
    /// Creates the camera first, then an ARGB32 texture with a 24-bit depth buffer; only if the
    /// texture is created on the GPU does the camera target it and the call return true, otherwise
    /// the camera is left without a target.
    /// </summary>
    public bool Init(int texWidth,int texHeight,uint id)
    {
        mId = id;

        string cameraName = string.Format(RENDER_CAMERA_NAME, mId);
        var cameraObj = new GameObject(cameraName);
        mCamera = cameraObj.AddComponent<Camera>();
        mRenderTexture = new RenderTexture(texWidth, texHeight, 24,RenderTextureFormat.ARGB32);

        if (mRenderTexture.Create())
        {
            mRenderTexture.name = "RenderTexture_" + mId;
            mCamera.targetTexture = mRenderTexture;
            return true;
        }
        return false;
    }

    public void SetParent(Transform parent)
    {
        // Parenting with worldPositionStays false makes the local values below relative to the
        // root; id 3 puts the camera 30 units along the root's x axis.
        mCamera.transform.SetParent(parent, false);
        mCamera.transform.localScale = Vector3.one;
        //不同的模型之间要间隔很远，不然他们会在一个相机视野中
        mCamera.transform.localPosition = new Vector3(mId*10, 0, 0);
        mCamera.transform.localRotation = Quaternion.identity;
    }

    public void SetCameraDefaultParam()
    {
        mCamera.clearFlags = CameraClearFlags.SolidColor;
        mCamera.backgroundColor = new Color(0, 0, 0, 0);
        // Clearing to alpha 0 leaves unrendered pixels transparent, and the mask 1 << 12 renders
        // layer 12 alone.
        mCamera.cullingMask = 1 << 12;
    }

    public void Destroy()
    {
        if (null != mCamera)
        {
            // Object.Destroy takes effect at the end of the frame, so the camera is disabled now
            // to stop it rendering until then.
            mCamera.enabled = false;
            Object.Destroy(mCamera.gameObject);
            mCamera = null;
        }
        if (null != mRenderTexture)
        {
            // Release frees the GPU texture before the texture object itself is destroyed; nulling
            // both fields makes a second Destroy call do nothing.
            mRenderTexture.Release();
            Object.Destroy(mRenderTexture);
            mRenderTexture = null;
        }
    }

}


public class RenderTextureManager : SystemBase{

    const string RENDERTEXTURE_ROOT = "RenderTextureRoot";

    private static object mLock = new object();
    private static RenderTextureManager mInstance=null;
    public static RenderTextureManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new RenderTextureManager();
                }
                return mInstance;
            }
        }
    }

    /// <summary>
    /// Pre-incremented on each creation, so ids start at 1 and are not reused while this manager
    /// lives.
    /// </summary>
    private uint mIdCount=0;
    private List<RenderTexObj> mRenderTexObjList=new List<RenderTexObj>();

    private GameObject mRenderTextureRoot;
    public GameObject pRenderTextureRoot
    {
        set { mRenderTextureRoot = value; }
        get{return mRenderTextureRoot;}
    }

    protected override void OnSystemInit()
    {
        base.OnSystemInit();

        if (null == mRenderTextureRoot)
        {
            mRenderTextureRoot = new GameObject(RENDERTEXTURE_ROOT);
            // The root sits far from the scene origin, keeping render cameras away from ordinary
            // content, and DontDestroyOnLoad keeps it across scene loads.
            mRenderTextureRoot.transform.position = new Vector3(1000, 1000, 1000);
            UnityEngine.Object.DontDestroyOnLoad(mRenderTextureRoot);
        }
    }

    public RenderTexObj CreateRenderTexObjectForUI(int width,int height)
    {

        var renderTexObj = new RenderTexObj();

        renderTexObj.Init(width, height, ++mIdCount);

        // Creates the root here, at the same position, when OnSystemInit has not already done so.
        if (null == mRenderTextureRoot)
        {
            mRenderTextureRoot = new GameObject(RENDERTEXTURE_ROOT);
            mRenderTextureRoot.transform.position = new Vector3(1000, 1000, 1000);
        }
        renderTexObj.SetParent(mRenderTextureRoot.transform);
        renderTexObj.SetCameraDefaultParam();

        mRenderTexObjList.Add(renderTexObj);

        return renderTexObj;
    }

    /// <summary>
    /// Unlike the UI variant, leaves the camera unparented where it was created and with the
    /// camera's default settings.
    /// </summary>
    public RenderTexObj CreateRenderTexObject(int width, int height)
    {
        var renderTexObj = new RenderTexObj();

        renderTexObj.Init(width, height, ++mIdCount);
        
        mRenderTexObjList.Add(renderTexObj);

        return renderTexObj;
    }

    public void DestroyRenderObj(uint id)
    {
        // Destroys the matching entry's camera and texture and removes it from the list; an id
        // that is not tracked changes nothing.
        for (int i = 0; i < mRenderTexObjList.Count;i++)
        {
            if (mRenderTexObjList[i].pId == id)
            {
                mRenderTexObjList[i].Destroy();
                mRenderTexObjList.RemoveAt(i);
            }
        }
    }

    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();
        // Destroys each tracked entry's camera and texture, then empties the list.
        for (int i = 0; i < mRenderTexObjList.Count;i++ )
        {
            mRenderTexObjList[i].Destroy();
        }
        mRenderTexObjList.Clear();
    }

}
