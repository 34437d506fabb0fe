/*
 * Normal-mode return from battle, with no screen effect. Activation starts a coroutine that waits
 * 1.4 seconds, clears the role, exits the game scene, releases the environment and calls
 * PopSwitchGS.
 */
using System.Collections;
using UnityEngine;

public class GSB2G : GameState
{
	public GSB2G()
	{
		mGameMode = EGameMode.NormalGame;
		mGameState = EGameState.GSB2G;
	}

	public override void SwitchGS()
	{
		base.SwitchGS();
	}

	protected override void OnActivity()
	{
		base.OnActivity();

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
