/*
 * Logic for an obstacle that moves. While its obstacle is active it slides along x at mSpeed units
 * per second and shows the injury material after a hit. On death the base fly-off tween runs while
 * a coroutine recycles the obstacle. Recycling restores the normal material and resets the stab
 * state, so a Role entering the trigger can end the attack again.
 */
using UnityEngine;
using System.Collections;

public class ML_Move : ObstacleLogic 
{
	protected MeshRenderer mRenderer;
	protected ResMaterial NormalMaterial;
	protected ResMaterial InjuryMaterial;
	protected float mSpeed;

	protected override void OnLogicInit()
	{
		if (null == mRenderer)
		{
			// The renderer is looked up only once and kept across later inits, because recycling
			// reuses this logic object.
			mRenderer = mAttachObstacle.gameObject.GetComponentInChildren<MeshRenderer>();
		}
	}

	protected override void OnInjury(int hpDecrease)
	{
		base.OnInjury(hpDecrease);
		if (InjuryMaterial != null)
		{
			mRenderer.sharedMaterial = InjuryMaterial.pMaterial;
		}
	}

	protected override void OnDead()
	{
		base.OnDead();

		if (null != mAttachObstacle)
		{
			// The coroutine is started on the attached obstacle, and that object then runs the
			// delayed recycle.
			mAttachObstacle.StartCoroutine(Recycle());
		}
	}

	protected override void OnLogicUpdate(float deltaTime)
	{
		base.OnLogicUpdate(deltaTime);
		if (null != mAttachObstacle && mAttachObstacle.pIsActive)
		{
			// Translate works in local space by default. For example, mSpeed 5 with a 0.02 s frame
			// moves the obstacle 0.1 units.
			mAttachObstacle.transform.Translate(mSpeed * deltaTime, 0, 0);
		}
	}

	protected override void OnLogicDestroy()
	{
		base.OnLogicDestroy();
		if (NormalMaterial != null)
		{
			NormalMaterial.Destroy();
		}
		if (InjuryMaterial != null)
		{
			InjuryMaterial.Destroy();
		}
		NormalMaterial = null;
		InjuryMaterial = null;
	}

	protected override IEnumerator Recycle()
	{
		// Recycling happens 0.8 s after death, before the 1.2 s fly-off tween from
		// ObstacleLogic.OnDead has finished.
		yield return new WaitForSeconds(0.8f);
		
		if (null != mAttachObstacle)
		{
			mAttachObstacle.Recycle(true);
		}
	}

	protected override void NotifyTriggerEnter(GameObject thisGameObject, Collider collider)
	{
		base.NotifyTriggerEnter(thisGameObject, collider);

		Role hero = collider.gameObject.GetComponentInParent<Role>();
		if (null != hero && mStabState == EStabState.Attack)
		{
			mStabState = EStabState.End;
		}
	}

	protected override void OnRecycleObject()
	{
		base.OnRecycleObject();
		if (NormalMaterial != null)
		{
			mRenderer.sharedMaterial = NormalMaterial.pMaterial;
		}
		mStabState = EStabState.Attack;
	}
}
