using UnityEngine;

/// <summary>
/// A full-screen effect: a prefab shown in front of the screen-effect camera for a set time, after
/// which it removes itself from its ScreenEffectRoot. Configured once by Init (path, time, depth,
/// unscaled time) and created again by each CreateEffect.
/// </summary>
public class ScreenEffect
{
    public uint pEffectId;

    protected string mPath = string.Empty;
    protected float mTotalTime = 0f;
    protected float mZDepth = 0f;
    protected bool mUnscaleTime = false;

    protected ResGameObject mEffect = null;
    protected ScreenEffectRoot mParent = null;
    protected float mTime = 0f;

    public void Init(ParamTable param)
    {
        mTotalTime = param.GetFloat(ScreenEffectManager.EFFECT_TABLE_CFG.EFFECT_TIME);
        mPath = param.GetString(ScreenEffectManager.EFFECT_TABLE_CFG.EFFECT_PATH);
        mZDepth = param.GetFloat(ScreenEffectManager.EFFECT_TABLE_CFG.EFFECT_Z_DEPTH);
        mUnscaleTime = param.GetBool(ScreenEffectManager.EFFECT_TABLE_CFG.EFFECT_UNSCALE_TIME);
        OnInit();
    }

    /// <summary>
    /// Loads the effect object and restarts its time.
    /// </summary>
    public void CreateEffect()
    {
        Release();
        mTime = 0f;
        mEffect = ObjectLoader.LoadGameObject(mPath, true);
        if (mEffect == null)
        {
            Logger.Error("Missing screen effect " + mPath);
        }
        OnCreateEffect();
    }

    /// <summary>
    /// Puts the effect under the root's camera, mZDepth in front of it.
    /// </summary>
    public void SetParent(ScreenEffectRoot root)
    {
        mParent = root;
        if (mEffect == null || mEffect.pGameObject == null || root == null || root.pRoot == null || root.pRoot.pGameObject == null)
        {
            return;
        }
        Transform t = mEffect.pGameObject.transform;
        t.SetParent(root.pRoot.pGameObject.transform, false);
        t.localPosition = new Vector3(0f, 0f, mZDepth);
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    /// <summary>
    /// Counts the effect's time (unscaled when so configured); at the end it leaves its root.
    /// </summary>
    public void Update(float deltaTime)
    {
        if (mEffect == null)
        {
            return;
        }
        mTime += mUnscaleTime ? Time.unscaledDeltaTime : deltaTime;
        OnUpdate(deltaTime);
        if (mTime >= mTotalTime)
        {
            if (mParent != null)
            {
                mParent.RemoveEffect(pEffectId);
            }
            else
            {
                Release();
            }
        }
    }

    /// <summary>
    /// Destroys the effect object; safe to call again.
    /// </summary>
    public void Release()
    {
        if (mEffect != null)
        {
            mEffect.Destroy();
            mEffect = null;
            OnRelease();
        }
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnCreateEffect()
    {
    }

    protected virtual void OnUpdate(float deltaTime)
    {
    }

    protected virtual void OnRelease()
    {
    }
}
