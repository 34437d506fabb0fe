/*
 * Intermediate loading state. JumpGS starts a coroutine that clears the switched-state record,
 * waits a frame, runs the level-unload hook, waits another frame and then jumps to the next state.
 */
using UnityEngine;
using System.Collections;

public class GSLoading : GameState 
{
	private const string SCENE_NAME = "LoadingScreen";
	
	public GSLoading()
	{
		mGameMode 			= EGameMode.UI;
		mGameState 			= EGameState.GSLoading;		
	}
	
	public override void JumpGS()
	{
		base.JumpGS();
		GameInterface.Instance.DoCoroutine(new MonoCoroutine(ClearResources));
	}
	
	protected override void OnGameStateGoingUnload()
	{
		base.OnGameStateGoingUnload ();
	}
	
	private IEnumerator ClearResources(ParamTable pt)
	{
		GameStateManager.Instance.ClearSwitchGS();
		yield return 0;
		GameInterface.Instance.OnLevelGoingUnload();
		yield return 0;
		GameStateManager.Instance.JmpToGS ();
	}
}
