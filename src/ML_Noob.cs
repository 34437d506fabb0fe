/*
 * Logic for a stationary monster obstacle. It swaps to the injury material when hit, and when it
 * dies it recycles itself after 0.8 s. At death it also records the kill: the kill counters, a
 * star prop notice to PropManager, and an endless-mode MonsterKill task message. A Role entering
 * its trigger moves the stab state from Attack to End, and recycling sets the state back to
 * Attack.
 */
using UnityEngine;
using System.Collections;

public class ML_Noob : ObstacleLogic 
{
	protected MeshRenderer mRenderer;
	protected ResMaterial NormalMaterial;
	protected ResMaterial InjuryMaterial;

	protected override void OnLogicInit()
	{
		if (null == mRenderer)
		{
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
			mAttachObstacle.StartCoroutine(Recycle());
		}
        // The base Dead calls OnDead only once per life, so each kill is counted once. The
        // battle-space counter also goes up only when the current game state is GSBattleSpace.
        GameData.Instance.KillMasterNum++;
        DLPropTotalInfo propInfo = new DLPropTotalInfo(UseInScope.UIScope, DLGameInfo.PropStar, 0, 0, 0, 0);
        MonoSingleton<PropManager>.Instance.PropDetailItem(propInfo);
        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
	    {
	    	GameData.Instance.BattleSpaceKillMasterNum++;
	    }
	    // Reports one kill for each death.
	    EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.MonsterKill, 1);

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
		// The state changes only while it is Attack, so later Role contacts in the same life do
		// nothing.
		if (null != hero && mStabState == EStabState.Attack)
		{
			mStabState = EStabState.End;
		}
	}

	protected override void OnRecycleObject()
	{
		base.OnRecycleObject();
		mStabState = EStabState.Attack;
	}
}
