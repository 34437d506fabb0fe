/*
 * Moves play from the run into the lottery section. On activation it plays screen effect 10007 and
 * waits 0.7 seconds in a coroutine. It then clears the role, hides the monsters and section road,
 * releases the environment and switches to a GSLottery that keeps this state's game mode.
 */
using UnityEngine;
using System.Collections;

public class GSG2L : GameState 
{
	public	GSG2L()
	{
		mGameMode 					= EGameMode.NormalGame;
		mGameState 					= EGameState.GSG2L;
	}
	
	public override void SwitchGS()
	{
		base.SwitchGS();
	}
	
	protected override void OnActivity()
	{
		base.OnActivity();

		ScreenEffectManager.Instance.CreateScreenEffect (10007);
		GameInterface.Instance.DoCoroutine (new MonoCoroutine(SwitchBattle));
	}
	
	protected override void OnDeactivity()
	{
		base.OnDeactivity();
	}
	
	private IEnumerator SwitchBattle(ParamTable pt)
	{
		yield return new WaitForSeconds(0.7f);
		EnterBattleSpace ();
	}

	private void EnterBattleSpace()
	{
		RoleService.Instance.ClearRole ();
		MonsterManager.Instance.HideMonster ();
		CreateSectionManager.Instance.HideSectionRoad ();
		EnvironmentManager.Instance.ReleaseEnvironment();
		GameStateManager.Instance.SwitchGS (new GSLottery (mGameMode));
	}
}
