/*
 * Moves play back from the lottery section. On activation it plays screen effect 10007 and waits
 * 0.7 seconds. It then clears the role and the environment and pops the switched state through
 * GameStateManager instead of pushing a new one.
 */
using UnityEngine;
using System.Collections;

public class GSL2G : GameState 
{
	public	GSL2G()
	{
		mGameMode 					= EGameMode.NormalGame;
		mGameState 					= EGameState.GSL2G;
	}
	
	public override void SwitchGS()
	{
		base.SwitchGS();	
	}
	
	protected override void OnActivity()
	{
		base.OnActivity();		
		ScreenEffectManager.Instance.CreateScreenEffect (10007);
		GameInterface.Instance.DoCoroutine (new MonoCoroutine (SwitchBattle));
	}
	
	protected override void OnDeactivity()
	{
		base.OnDeactivity();
	}

	private IEnumerator SwitchBattle(ParamTable pt)
	{
		yield return new WaitForSeconds(0.7f);
		RoleService.Instance.ClearRole ();
		EnvironmentManager.Instance.ReleaseEnvironment();
		GameStateManager.Instance.PopSwitchGS ();
	}
}
