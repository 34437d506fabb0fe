/*
 * Runs the endless-run game mode. JumpGS loads the GameScreen scene, and OnPreloadingRes then
 * builds pooled items, sections, screen effects, the game panel and the camera while the loader
 * waits. OnFinishLoadingScene starts the pass music, spawns the opening object and seeds the base
 * speed. OnActivity places the running role at the section reset point with mCurSpeed.
 * OnGameStateLateUpdate drives the endless sections and monsters and raises the speed over time,
 * and ClearRes tears everything down from both the unload and destroy hooks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GSEndless : GameState
{
	private const string         SCENE_NAME = "GameScreen";
	private float                mTimePass;
	/// <summary>
	/// Holds the speed across activations. It is zero until OnFinishLoadingScene seeds it from
	/// runRate, and after that only the ramp in OnGameStateLateUpdate raises it.
	/// </summary>
	private float                mCurSpeed; // 当前速度

	public	GSEndless()
	{
		mGameMode 					= EGameMode.EndlessGame;
		mGameState 					= EGameState.GSEndless;
	}

	public override void JumpGS()
	{
		base.JumpGS();
		ParamTable startPara = new ParamTable ();
		startPara.SetString(SCENE_TAG, SCENE_NAME);
		GameSceneManager.Instance.LoadAsyncScene(startPara);
	}

	protected override void OnActivity()
	{
		base.OnActivity();
		GameStateManager.Instance.ClearSwitchGS();

		CreateEndlessSectionManager.Instance.ResetSection();		
		Role role = RoleService.Instance.CreateRole(DataCenter.Instance.RoleDataHandle.curRoleID);

		if (null != role) 
		{
			// The role resumes at mCurSpeed rather than the table rate, so speed gained through
			// the ramp carries over when the state becomes active again.
			role.pCurSpeed = mCurSpeed;
		}

		// The role and its road checker are reset to the same point so that position and road
		// tracking agree before the camera logic is reactivated.
		role.SetPos(CreateEndlessSectionManager.Instance.pBattleSpaceResetPoint);
		role.pRoadChecker.ResetRoadPos (CreateEndlessSectionManager.Instance.pBattleSpaceResetPoint);
		CameraManager.Instance.pMainCamera.ReActiveCurrentLogic ();

		TDGamePanel gp = GetUIPage<TDGamePanel> ();
		if(null != gp)
		{
			gp.SwitchPageType(EGamePanelType.Run);
			gp.Show();
		}
	}

	protected override void OnDeactivity()
	{
		base.OnDeactivity();
		TDGamePanel gp = GetUIPage<TDGamePanel> ();
		if(null != gp)
		{
			gp.Hide();
		}
	}

	protected override void OnGameStateWasLoaded(int levelId)
	{
		base.OnGameStateWasLoaded (levelId);
		GameData.Instance.Init();
	}


	/// <summary>
	/// Spawns item indices 0 to 59 and despawns each one at once, one per frame. The loop leaves no
	/// item in the scene and takes 60 frames.
	/// </summary>
	private IEnumerator CreateItem()
	{
		int i = 0;
		while(i < 60)
		{
			Transform itemTrans = SpawnManager.Instance.SpawnItem(string.Empty, i,5);
			SpawnManager.Instance.DespawnItem(itemTrans);
			yield return new WaitForEndOfFrame();
			++i;
		}
	}

	protected override IEnumerator OnPreloadingRes ()
	{
		// The nested yield runs CreateItem to completion before the section manager is
		// initialised.
		yield return CreateItem();
		CreateEndlessSectionManager.Instance.Init ();
		yield return new WaitForEndOfFrame();
		CreateEndlessSectionManager.Instance.CreateGameScene ();
		yield return new WaitForEndOfFrame();
		ScreenEffectManager.Instance.CreateScreenEffectRoot();

		yield return new WaitForEndOfFrame();
		TDGamePanel gamePanel=GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGamePanel> (null);
		gamePanel.Show ();

		yield return new WaitForEndOfFrame();
		CameraManager.Instance.pMainCamera.ResetLogic(ECamLogicType.Normal);
		CameraManager.Instance.pMainCamera.ReActiveCurrentLogic();

		// Set as the last step so the loader target reaches 100 only after every resource above
		// exists.
		GameSceneManager.Instance.SetTargetProcess (100);
	}

	protected override void OnFinishLoadingScene ()
	{
		base.OnFinishLoadingScene ();

		Role role = RoleService.Instance.CreateRole(DataCenter.Instance.RoleDataHandle.curRoleID);
		// Seeds the speed only while it is still zero, so a speed already raised by the ramp is
		// not reset to runRate.
		if (null != role&&mCurSpeed==0) 
		{
			mCurSpeed=CreateEndlessSectionManager.Instance.pEndlessModeData.runRate;
		}


		AudioManager.Instance.StopBackground ();
		AudioManager.Instance.PlayAudio (ConfigDataT<PassData>.dataMap [DataCenter.Instance.PassData.curGamePass].BGMusic, CameraManager.Instance.pMainCamera.pCamera.transform, true, true, EnumDataDef.AudioType.BgMusic);


		ResGameObject roTemp = ObjectLoader.LoadGameObject ("Opening", true);
		if (roTemp != null) 
		{
			GameObject goTmp = GameObject.Instantiate (roTemp.pPrefab);
			roTemp.Destroy ();

			if (goTmp != null) 
			{
				GameData.Instance.IsGameStartAnimPlay = true;
				// The opening object is placed far from the play area with identity rotation and
				// unit scale, and the main camera is switched off below while IsGameStartAnimPlay
				// is set.
				goTmp.transform.position = new Vector3 (10000, 10000, 10000);
				goTmp.transform.rotation = Quaternion.Euler (0,0,0);
				goTmp.transform.localScale = Vector3.one;
			}

			CameraManager.Instance.pMainCamera.pCamera.enabled=false;

			// Resets the skill flag and the boss-space state, and empties the stored boss data, so
			// the run starts outside the boss section.
			DataCenter.Instance.PlayerData.isSkill = false;
			DataCenter.Instance.PlayerData.GameBattleBossSpaceState = 0;
			DataCenter.Instance.PlayerData.BossData.Remove (CreateLotterySpaceManager.Instance.BossId);
			DataCenter.Instance.PlayerData.BossData.Clear();
		}
	}

	protected override void OnGameStateLateUpdate (float deltaTime)
	{
		base.OnGameStateLateUpdate (deltaTime);

		CreateEndlessSectionManager.Instance.LateUpdate (deltaTime);

		// Each time more than 300 seconds of late-update time have built up, the speed rises by
		// one, clamped to runRateMax, and time past 300 is dropped. With runRate 10 and runRateMax
		// 12, the speed becomes 11 after about 300 s, 12 after about 600 s, and then stays at 12.
		mTimePass += deltaTime;
		if (mTimePass > 300) 
		{
			mTimePass = 0;
			mCurSpeed++;
			if (mCurSpeed > CreateEndlessSectionManager.Instance.pEndlessModeData.runRateMax)
			{
				mCurSpeed = CreateEndlessSectionManager.Instance.pEndlessModeData.runRateMax;
			}
			RoleService.Instance.GetRunningRole ().pCurSpeed = mCurSpeed;
		}

		MonsterManager.Instance.LateUpdate (deltaTime);
	}


	
	protected override void OnGameStateGoingUnload ()
	{
		base.OnGameStateGoingUnload ();
		ClearRes ();
	}

	protected override void OnGameStateDestroy()
	{
		base.OnGameStateDestroy ();
		ClearRes ();
	}

	/// <summary>
	/// Called from both the going-unload and destroy hooks. It releases monsters, the role, the
	/// environment, the endless sections, the screen effects and the section detail cache.
	/// </summary>
	public void ClearRes()
	{
		MonsterManager.Instance.Release ();
		RoleService.Instance.ClearRole ();
		EnvironmentManager.Instance.ReleaseEnvironment();
		CreateEndlessSectionManager.Instance.ExitGameScene ();
		ScreenEffectManager.Instance.ReleaseScreenEffect ();
		SectionDetailsCache.Instance.ClearCache ();
	}
}
