/*
 * Builds the sky and cloud backdrop around the main camera from an environment config unit.
 * SetData must supply the config before OnInit, which parents a background panel to the camera,
 * applies fog and the sky material, and then adds two cloud planes when the state is GSGame or a
 * camera-attached effect otherwise. OnUpdate keeps unparented clouds following the camera,
 * DetachNode stops that following, and OnDestroy releases each loaded object and material.
 */
using UnityEngine;

/// <summary>
/// 环境背景天空盒
/// </summary>
public class EnvironmentBackground : ObjectBase
{
    //天空盒预设路径
    private const string PANNEL_PATH = "Prefabs/GameScene/Environment/Background/EnvironmentBackGround";
    private const string CLOUD_PATH = "Prefabs/GameScene/Environment/EnviromentPrefabs/Cloud/";
    private const string CLOUD_PATH_2 = "Prefabs/GameScene/Environment/EnviromentPrefabs/Cloud/";
    private const string EFFECT_PATH = "Prefabs/DLEffects/10017";
    /// <summary>
    /// The sky panel sits this far in front of the camera, and its scale is computed by
    /// Misc.GetCameraPerspectiveSize for a depth of 300 (280 + 20).
    /// </summary>
    private const float SKY_DISTANCE = 280f;
    private const float CLOUD_DISTANCE = 10f;

    //当前场景预设
    protected ResGameObject mBackgroundRoot;
    protected ResMaterial mSkyMaterial;

    //云朵预设
    protected ResGameObject mCloud;
    protected ResMaterial mCloudMaterial;

    protected ResGameObject mCloud2;
    protected ResMaterial mCloudMaterial2;
    //摄像机node
    protected Camera mParentNode;

    //配置
    protected EnvironmentBackgroundCfgUnit mCfgUnit;

    private Vector3 SKY_POS_OFFSET = new Vector3(0f, 0f, SKY_DISTANCE);

    protected override void OnInit()
    {
        base.OnInit();

        // The root is loaded before the camera check, so with no main camera it stays loaded and
        // unparented; OnDestroy still releases it.
        mBackgroundRoot = ObjectLoader.LoadGameObject(PANNEL_PATH, true);

        MainCameraObject cam = CameraManager.Instance.pMainCamera;
        if (cam == null)
        {
            Logger.Error("Missing Main Camera Object");
            // Returning here leaves mParentNode null, so OnUpdate does nothing afterwards.
            return;
        }

        mParentNode = cam.pCamera;
        // mCfgUnit is read without a null check, so SetData must have been called first.
        RenderSettings.fog = mCfgUnit.pUseFog;
        RenderSettings.fogColor = mCfgUnit.pfogColor;
        // 初始化天空背景
        if (mBackgroundRoot != null)
        {
            mBackgroundRoot.pGameObject.transform.parent = mParentNode.transform;
            mBackgroundRoot.pGameObject.transform.localPosition = SKY_POS_OFFSET;
            mBackgroundRoot.pGameObject.transform.localRotation = Quaternion.identity;
            mBackgroundRoot.pGameObject.transform.localScale = Misc.GetCameraPerspectiveSize(CameraManager.Instance.pMainCamera.pCamera, 1f, SKY_DISTANCE + 20f, Screen.width, Screen.height);
            mSkyMaterial = ObjectLoader.LoadMaterial(mCfgUnit.pResPath);
            if (mSkyMaterial != null)
            {
                MeshRenderer mr = mBackgroundRoot.pGameObject.GetComponent<MeshRenderer>();
                if (null != mr)
                {
                    mr.sharedMaterial = mSkyMaterial.pMaterial;
                }
            }
        }

        // 初始化背景的偷关卡云朵		
        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame)
        {
            // In GSGame both clouds reuse the background panel prefab, laid flat by the 90 degree
            // x rotation and scaled 530 by 530; only their materials come from the current pass's
            // cloud ids.
            mCloud = ObjectLoader.LoadGameObject(PANNEL_PATH, true);
            if (mCloud != null)
            {
                // The first cloud has no parent, so it is placed in world space 39.1 below and
                // CLOUD_DISTANCE ahead of the camera, and OnUpdate repeats this placement every
                // frame.
                mCloud.pGameObject.transform.position = mParentNode.transform.position + new Vector3(0f, -39.1f, CLOUD_DISTANCE);
                mCloud.pGameObject.transform.eulerAngles = new Vector3(90f, 0f, 0f);
                mCloud.pGameObject.transform.localScale = new Vector3(530f, 530f, 0f);
                mCloudMaterial = ObjectLoader.LoadMaterial(CLOUD_PATH + ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].cloudIDOne);
                if (mCloudMaterial != null)
                {
                    MeshRenderer mrCloud = mCloud.pGameObject.GetComponent<MeshRenderer>();
                    if (null != mrCloud)
                    {
                        mrCloud.sharedMaterial = mCloudMaterial.pMaterial;
                    }
                }
            }

            mCloud2 = ObjectLoader.LoadGameObject(PANNEL_PATH, true);
            if (mCloud2 != null)
            {
                // The second cloud follows only the camera's z, keeping x 0 and y -39.1: with the
                // camera at (3, 5, 100) it sits at (0, -39.1, 110) while the first sits at (3,
                // -34.1, 110).
                mCloud2.pGameObject.transform.position = new Vector3(0f, -39.1f, mParentNode.transform.position.z + CLOUD_DISTANCE);
                mCloud2.pGameObject.transform.eulerAngles = new Vector3(90f, 0f, 0f);
                mCloud2.pGameObject.transform.localScale = new Vector3(530f, 530f, 0f);
                mCloudMaterial2 = ObjectLoader.LoadMaterial(CLOUD_PATH_2 + ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].cloudIDTwo);
                if (mCloudMaterial2 != null)
                {
                    MeshRenderer mrCloud2 = mCloud2.pGameObject.GetComponent<MeshRenderer>();
                    if (null != mrCloud2)
                    {
                        mrCloud2.sharedMaterial = mCloudMaterial2.pMaterial;
                    }
                }
            }
        }
        else
        {
            // Outside GSGame only the effect prefab is loaded, as mCloud, and parented 270 units
            // ahead of the camera (10 + 260), so OnUpdate leaves it alone.
            mCloud = ObjectLoader.LoadGameObject(EFFECT_PATH, true);
            if (mCloud != null)
            {
                mCloud.pGameObject.transform.parent = mParentNode.transform;
                mCloud.pGameObject.transform.localPosition = new Vector3(0f, 0f, CLOUD_DISTANCE + 260f);
                mCloud.pGameObject.transform.localRotation = Quaternion.identity;
                mCloud.pGameObject.transform.localScale = Vector3.one;

            }

        }

    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);

        if (null == mParentNode)
        {
            return;
        }

        // The parent test skips a cloud attached to the camera, since that one already moves with
        // it.
        if (mCloud != null && mCloud.pGameObject.transform.parent != mParentNode.transform)
        {

            mCloud.pGameObject.transform.position = mParentNode.transform.position + new Vector3(0f, -39.1f, CLOUD_DISTANCE);
        }
        if (mCloud2 != null)        
        {

            mCloud2.pGameObject.transform.position = new Vector3(0f, -39.1f, mParentNode.transform.position.z + CLOUD_DISTANCE);
        }

    }

    public void SetData(EnvironmentBackgroundCfgUnit ebcu)
    {
        mCfgUnit = ebcu;
    }

    /// <summary>
    /// Clearing the camera reference makes OnUpdate return early, freezing the clouds where they
    /// are; objects parented to the camera stay parented.
    /// </summary>
    public void DetachNode()
    {
        mParentNode = null;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Each material and object is destroyed only if it was loaded, then all six references are
        // nulled so a repeated call skips them.
        if (mSkyMaterial != null)
        {
            mSkyMaterial.Destroy();
        }

        if (mBackgroundRoot != null)
        {
            mBackgroundRoot.Destroy();
        }

        if (mCloudMaterial != null)
        {
            mCloudMaterial.Destroy();
        }

        if (mCloud != null)
        {
            mCloud.Destroy();
        }

        if (mCloudMaterial2 != null)
        {
            mCloudMaterial2.Destroy();
        }

        if (mCloud2 != null)
        {
            mCloud2.Destroy();
        }

        mSkyMaterial = null;
        mBackgroundRoot = null;
        mCloudMaterial = null;
        mCloud = null;
        mCloudMaterial2 = null;
        mCloud2 = null;
    }

}
