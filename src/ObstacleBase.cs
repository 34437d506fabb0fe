using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the track obstacles, monsters and bosses. Subclasses judge contact in OnGetItem(Vector3)
/// with CalculateCollisionDistance and mRoadPassSide; a breakable hit (dash or shield) ends in the
/// base OnGetItem, which knocks the obstacle away. An optional ObstacleLogic (mLogic) is updated
/// every frame and gets the engine's trigger and collision messages.
/// </summary>
public abstract class ObstacleBase : ItemBase
{
    private const float FLY_AWAY_TIME = 0.6f;
    private static readonly Vector3 FLY_AWAY_OFFSET = new Vector3(18f, 6f, 10f);

    /// <summary>
    /// How the role may pass: over, under, both or not at all.
    /// </summary>
    [SerializeField]
    public ERoadPass mRoadPassSide;
    /// <summary>
    /// Contact box around the obstacle: x half width, y height (a pass needs the role more than this
    /// above it, or sliding under it), z half depth.
    /// </summary>
    [SerializeField]
    public Vector3 ZDepthCollisionDis = new Vector3(1.2f, 2f, 1f);
    [SerializeField]
    public int mHitCostHP = 1;
    [SerializeField]
    public Transform mWarningEffect;
    [SerializeField]
    public bool isCanBeAttack = true;
    /// <summary>
    /// Score of a perfect pass (a jump or slide right over or under it).
    /// </summary>
    [SerializeField]
    public int mPerfectScore = 10;

    [NonSerialized]
    public ObstacleLogic mLogic;
    [HideInInspector]
    public bool mIsPerfect;

    private bool mPerfectScored;

    public ObstacleBase()
    {
        mItemType = EItemType.Obstacle;
    }

    protected override void OnInit()
    {
        base.OnInit();
        mIsPerfect = false;
        mPerfectScored = false;
    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        if (null != mLogic)
        {
            mLogic.Update(deltaTime);
        }
    }

    protected override void OnRecycle()
    {
        base.OnRecycle();
        mPerfectScored = false;
        if (null != mLogic)
        {
            mLogic.RecycleObject();
        }
    }

    /// <summary>
    /// True when deltaDis (role minus obstacle) is inside the contact box on x and z.
    /// </summary>
    public bool CalculateCollisionDistance(Vector3 deltaDis)
    {
        return Misc.Abs(deltaDis.z) <= ZDepthCollisionDis.z && Misc.Abs(deltaDis.x) <= ZDepthCollisionDis.x;
    }

    /// <summary>
    /// Scores a perfect pass once per use of the obstacle.
    /// </summary>
    public void GetPrefectScore()
    {
        if (mPerfectScored)
        {
            return;
        }
        mPerfectScored = true;
        OnGetPrefectScore();
    }

    protected virtual void OnGetPrefectScore()
    {
        GameData.Instance.AddScore(mPerfectScore, mId);
    }

    /// <summary>
    /// A hit the role breaks through (dash or shield): the obstacle is knocked away, and a shield
    /// without a dash is used up.
    /// </summary>
    protected override void OnGetItem(Vector3 deltaDis)
    {
        base.OnGetItem(deltaDis);
        if (!mIsActive)
        {
            return;
        }
        if (GameData.Instance.DashTime <= 0f && GameData.Instance.IsShield)
        {
            GameData.Instance.IsShield = false;
            GameData.Instance.shieldTime = 0f;
        }
        GameData.Instance.KillObstacle++;
        FlyAway();
    }

    /// <summary>
    /// Damage from the role's attacks and bombs: through the logic when there is one, else the
    /// obstacle dies if it can be attacked.
    /// </summary>
    public virtual void BeAttack(int hpDecrease)
    {
        if (null != mLogic)
        {
            mLogic.Injury(hpDecrease);
        }
        else if (mIsActive && isCanBeAttack)
        {
            Dead();
        }
    }

    /// <summary>
    /// Hit by an attack effect (AttackEffectTrigger).
    /// </summary>
    public void ItemBeAttack()
    {
        if (mIsActive && isCanBeAttack)
        {
            BeAttack(1);
        }
    }

    public void Dead()
    {
        mIsActive = false;
        GameData.Instance.KillObstacle++;
        OnDead();
    }

    /// <summary>
    /// Without a logic the obstacle flies away; a logic removes it itself.
    /// </summary>
    protected virtual void OnDead()
    {
        if (null == mLogic)
        {
            FlyAway();
        }
    }

    /// <summary>
    /// Knocked off the track, then back to the pool.
    /// </summary>
    protected virtual void FlyAway()
    {
        mIsActive = false;
        if (mInit && gameObject.activeInHierarchy)
        {
            StartCoroutine(FlyAwayMove());
        }
        else
        {
            Recycle(true);
        }
    }

    private IEnumerator FlyAwayMove()
    {
        Vector3 from = transform.position;
        Vector3 offset = FLY_AWAY_OFFSET;
        // Away from the middle of the road.
        if (from.x < 0f)
        {
            offset.x = -offset.x;
        }
        float time = 0f;
        while (time < FLY_AWAY_TIME)
        {
            time += Time.deltaTime;
            transform.position = Vector3.Lerp(from, from + offset, time / FLY_AWAY_TIME);
            yield return null;
        }
        Recycle(true);
    }

    protected virtual void NotifyOnTriggerEnter(GameObject thisGameObject, Collider other)
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        NotifyOnTriggerEnter(gameObject, other);
        if (null != mLogic)
        {
            mLogic.OnTriggerEnter(gameObject, other);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (null != mLogic)
        {
            mLogic.OnTriggerStay(gameObject, other);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (null != mLogic)
        {
            mLogic.OnTriggerExit(gameObject, other);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (null != mLogic)
        {
            mLogic.OnCollisionEnter(gameObject, collision);
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (null != mLogic)
        {
            mLogic.OnCollisionStay(gameObject, collision);
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (null != mLogic)
        {
            mLogic.OnCollisionExit(gameObject, collision);
        }
    }
}
