/*
 * Base logic for an obstacle. It keeps HP, a dead flag and a stab state, and forwards collision
 * and trigger callbacks to virtual Notify hooks for subclasses. A hit lowers HP and calls
 * OnInjury, and at zero or below it leads to one OnDead call. AttachMonster must run before Injury
 * or Dead, because both use mAttachObstacle. OnLogicInit clears the dead flag and OnLogicDestroy
 * drops the obstacle reference.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ObstacleLogic : LogicBase 
{
	protected enum EStabState
	{
		None,
		Attack,
		End,
	}
	
	public int pCurrentHP { get { return mCurrentHP; } }

	protected ObstacleBase mAttachObstacle;
	/// <summary>
	/// Starts at 1, so a single hit of 1 takes HP to 0 and kills.
	/// </summary>
	protected int mCurrentHP = 1;
	protected bool mIsInjury;
	protected EStabState mStabState;
	protected bool mIsDead;

	public void AttachMonster(ObstacleBase obstacle)
	{
		this.mAttachObstacle = obstacle;
	}

	public void Attack()
	{
		OnAttack();
	}

	public virtual void Reseet() {}

	public void Injury(int hpDecrease)
	{
		// Hits after death are ignored, so OnInjury and the hit effect never run on a dead
		// obstacle.
		if (mIsDead)
		{
			return;
		}

		mCurrentHP -= hpDecrease;
		OnInjury(hpDecrease);

        // The hit effect plays at the obstacle's position when the hit lands, before any death
        // handling.
        MonoSingleton<EffectManager>.Instance.PlayEffect(mAttachObstacle.transform.position, "10031", false, false, true);
        
		if (0 >= mCurrentHP)
		{
			Dead();
		}
	}

	public void Dead()
	{
		// OnDead runs only once per life. The obstacle's own Dead is called on every call while an
		// obstacle is attached.
		if (!mIsDead)
		{
			OnDead();
		}
		if(null != mAttachObstacle)
		{
			mAttachObstacle.Dead();
		}
		mIsDead = true;
	}

	public void RecycleObject()
	{
		OnRecycleObject();
	}

	public void OnCollisionEnter(GameObject thisGameObject, Collision collision)
	{
		NotifyCollisionEnter(thisGameObject, collision);
	}

	public void OnCollisionStay(GameObject thisGameObject, Collision collision)
	{
		NotifyCollisionStay(thisGameObject, collision);
	}

	public void OnCollisionExit(GameObject thisGameObject, Collision collision)
	{
		NotifyCollisionExit(thisGameObject, collision);
	}

	public void OnTriggerEnter(GameObject thisGameObject, Collider other)
	{
		NotifyTriggerEnter(thisGameObject, other);
	}

	public void OnTriggerStay(GameObject thisGameObject, Collider other)
	{
		NotifyTriggerStay(thisGameObject, other);
	}

	public void OnTriggerExit(GameObject thisGameObject, Collider other)
	{
		NotifyTriggerExit(thisGameObject, other);
	}

	protected virtual void NotifyCollisionEnter(GameObject thisGameObject, Collision collision)	{}

	protected virtual void NotifyCollisionStay(GameObject thisGameObject, Collision collision)	{}

	protected virtual void NotifyCollisionExit(GameObject thisGameObject, Collision collision)	{}

	protected virtual void NotifyTriggerEnter(GameObject thisGameObject, Collider collider) {}

	protected virtual void NotifyTriggerStay(GameObject thisGameObject, Collider collider) {}

	protected virtual void NotifyTriggerExit(GameObject thisGameObject, Collider collider) {}

	protected virtual IEnumerator Recycle() { yield return 0; }

	protected virtual void OnAttack() {}

	protected virtual void OnInjury(int hpDecrease) {}

	protected virtual void OnDead() 
	{
		// Default death motion: the obstacle moves 18 units along x and 6 up from where it is,
		// over 1.2 s.
		mAttachObstacle.transform.DOMove(mAttachObstacle.transform.position + new Vector3(18, 6, 0), 1.2f);		
	}

	protected virtual void OnRecycleObject() {}

	protected override void OnLogicInit()
	{
		base.OnLogicInit();

		// Resets the dead flag so a reused logic can be hit and killed again.
		mIsDead = false;
	}

	protected override void OnLogicUpdate(float deltaTime)
	{
	}

	protected override void OnLogicDestroy()
	{
		base.OnLogicDestroy();
		mAttachObstacle = null;
	}
}
