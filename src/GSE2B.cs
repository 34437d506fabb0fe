/*
 * Endless-mode entry to battle. Activation starts screen effect 10004 and a coroutine that waits
 * 1.4 seconds, clears the role, hides the endless section road, releases the environment and
 * switches to GSLottery with the same mode.
 */
using System.Collections;
using UnityEngine;

public class GSE2B : GameState
{
	public GSE2B()
	{
		mGameMode = EGameMode.EndlessGame;
		mGameState = EGameState.GSE2B;
	}
	
	public override void SwitchGS()
	{
		base.SwitchGS();
	}
	
	protected override void OnActivity()
	{
		base.OnActivity();
		ScreenEffectManager.Instance.CreateScreenEffect(10004u);
		GameInterface.Instance.DoCoroutine(new MonoCoroutine(SwitchBattle));
	}
	
	protected override void OnDeactivity()
	{
		base.OnDeactivity();
	}
	
	private IEnumerator SwitchBattle(ParamTable pt)
	{
		yield return new WaitForSeconds(1.4f);
		EnterBattleSpace();
	}
	
	private void EnterBattleSpace()
	{
		RoleService.Instance.ClearRole();
		CreateEndlessSectionManager.Instance.HideSectionRoad();
		
		EnvironmentManager.Instance.ReleaseEnvironment();
		GameStateManager.Instance.SwitchGS(new GSLottery(mGameMode));
	}
}
