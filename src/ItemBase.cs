using UnityEngine;

/// <summary>
/// Base of every pooled track item (props, obstacles, monsters, spawners). Section (or
/// MonsterManager) calls Init after spawning, ItemUpdate and GetItem each frame, and Recycle to
/// return it to the item pool.
/// </summary>
public abstract class ItemBase : MonoBehaviour
{
    [SerializeField]
    public int mId;

    protected EItemType mItemType;
    [HideInInspector]
    public bool mInit;
    protected bool mIsActive;

    private Section mParentSection;

    private Transform mAbsorbTarget;
    private Vector3 mAbsorbStartPos;
    private float mAbsorbDelay;
    private float mAbsorbDuration;
    private float mAbsorbTimePass;

    public EItemType pItemType
    {
        get { return mItemType; }
    }

    public bool pIsActive
    {
        get { return mIsActive; }
    }

    public Section pParentSection
    {
        get { return mParentSection; }
    }

    public void SetParentSection(Section section)
    {
        mParentSection = section;
    }

    public void Init()
    {
        mInit = true;
        mIsActive = true;
        mAbsorbTarget = null;
        OnInit();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Back to the item pool. leaveSection: also taken off the parent section's list (Section's own
    /// Recycle passes false and clears its list itself).
    /// </summary>
    public void Recycle(bool leaveSection)
    {
        if (!mInit)
        {
            return;
        }
        mInit = false;
        mIsActive = false;
        mAbsorbTarget = null;
        StopAllCoroutines();
        if (leaveSection && null != mParentSection)
        {
            mParentSection.RemoveItem(this);
        }
        mParentSection = null;
        OnRecycle();
        SpawnManager.Instance.DespawnItem(transform);
    }

    public void ItemUpdate(float deltaTime)
    {
        if (!mInit)
        {
            return;
        }
        if (null != mAbsorbTarget)
        {
            UpdateAbsorb(deltaTime);
        }
        OnItemUpdate(deltaTime);
    }

    /// <summary>
    /// Pick-up form: sqrDis is the squared distance to the role.
    /// </summary>
    public void GetItem(float sqrDis)
    {
        if (!mInit)
        {
            return;
        }
        OnGetItem(sqrDis);
    }

    /// <summary>
    /// Contact form: deltaDis is the role's position minus the item's.
    /// </summary>
    public void GetItem(Vector3 deltaDis)
    {
        if (!mInit)
        {
            return;
        }
        OnGetItem(deltaDis);
    }

    /// <summary>
    /// Pulls the item onto target over duration seconds after delay (magnet, gifts). Later calls
    /// while it is being pulled change nothing.
    /// </summary>
    public void UseAbsorbAnim(Transform target, float delay, float duration)
    {
        if (null != mAbsorbTarget || null == target || !mIsActive)
        {
            return;
        }
        mAbsorbTarget = target;
        mAbsorbStartPos = transform.position;
        mAbsorbDelay = delay;
        mAbsorbDuration = duration;
        mAbsorbTimePass = 0f;
    }

    private void UpdateAbsorb(float deltaTime)
    {
        mAbsorbTimePass += deltaTime;
        float t = mAbsorbTimePass - mAbsorbDelay;
        if (t < 0f)
        {
            mAbsorbStartPos = transform.position;
            return;
        }
        float k = mAbsorbDuration > 0f ? Mathf.Clamp01(t / mAbsorbDuration) : 1f;
        transform.position = Vector3.Lerp(mAbsorbStartPos, mAbsorbTarget.position, k);
    }

    private void Update()
    {
        if (mInit)
        {
            OnUpdate(Time.deltaTime);
        }
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnRecycle()
    {
    }

    protected virtual void OnItemUpdate(float deltaTime)
    {
    }

    /// <summary>
    /// Every frame from the engine (also for items no section updates, such as the boss).
    /// </summary>
    protected virtual void OnUpdate(float deltaTime)
    {
    }

    protected virtual void OnGetItem(float sqrDis)
    {
    }

    protected virtual void OnGetItem(Vector3 deltaDis)
    {
    }
}
