/*
 * Endless-mode return from battle. On activation it starts screen effect 10004 and a coroutine
 * that waits 1.4 seconds, clears the role, exits the game scene, releases the environment and
 * calls PopSwitchGS.
 */
using System.Collections;
using UnityEngine;

public class GSB2E : GameState
{
	public GSB2E()
	{
		mGameMode = EGameMode.EndlessGame;
		mGameState = EGameState.GSB2E;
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
		RoleService.Instance.ClearRole();
		CreateBattleSpaceManager.Instance.ExitGameScene();

		EnvironmentManager.Instance.ReleaseEnvironment();

		GameStateManager.Instance.PopSwitchGS();
	}
}
