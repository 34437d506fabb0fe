/*
 * Runs a normal level. JumpGS loads GameScreen, and OnPreloadingRes reports the level start to
 * Umeng analytics and builds effects, sections, screen effects, game data and a hidden game panel.
 * OnFinishLoadingScene starts the music, spawns the opening object and creates a GameShowUnit,
 * which OnGameStateUpdate ticks until its callback, OnFinishGameShow, sets up the role, panel,
 * camera and tutorial. OnActivity repeats the role, music and panel setup when the state becomes
 * active, and ClearRes runs from both the unload and destroy hooks.
 */
using UnityEngine;
using System.Collections;

public class GSGame : GameState 
{
	private const string         SCENE_NAME = "GameScreen";
	/// <summary>
	/// Non-null only between OnFinishLoadingScene and OnFinishGameShow. OnGameStateUpdate checks it
	/// to decide whether to tick the show.
	/// </summary>
	private GameShowUnit		mGameShowUnit = null;

	public	GSGame()
	{
		mGameMode 					= EGameMode.NormalGame;
		mGameState 					= EGameState.GSGame;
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

		// Resets the sections and shows the monsters again, which GSG2L hides before the lottery.
		CreateSectionManager.Instance.ResetSection();

		MonsterManager.Instance.ShowMonster();

		Role role = RoleService.Instance.CreateRole(DataCenter.Instance.RoleDataHandle.curRoleID);
		if (null != role) 
		{
			// The speed comes straight from the current pass's RunRate in the PassData table,
			// unlike the ramped speed of the endless mode.
			role.pCurSpeed = ConfigDataT<PassData>.dataMap [DataCenter.Instance.PassData.curGamePass].RunRate;
		}
		
		AudioManager.Instance.StopBackground ();
		AudioManager.Instance.PlayAudio (ConfigDataT<PassData>.dataMap [DataCenter.Instance.PassData.curGamePass].BGMusic, CameraManager.Instance.pMainCamera.pCamera.transform, true, true, EnumDataDef.AudioType.BgMusic);
		// The role and its road checker move to the same reset point so that position and road
		// tracking agree.
		role.SetPos(CreateSectionManager.Instance.pBattleSpaceResetPoint);
		role.pRoadChecker.ResetRoadPos (CreateSectionManager.Instance.pBattleSpaceResetPoint);
		CameraManager.Instance.pMainCamera.ReActiveCurrentLogic ();

		TDGamePanel gp = GetUIPage<TDGamePanel> ();
		if(null != gp)
		{
			gp.SwitchPageType(EGamePanelType.Run);
			gp.Show();
		}
		//新手引导按钮打开
		if (DataCenter.Instance.PassData.PassInfo [0] <= 0 
		    || (DataCenter.Instance.PassData.curUnlockPass == 1 && DataCenter.Instance.PlayerData.TDGuideStep == 1)) 
		{
			// Reached when the first pass has no progress yet (PassInfo[0] at most 0), or when
			// pass 1 is the highest unlocked and the guide step is 1. The same test gates player
			// control in OnFinishGameShow.
			TDGuidePanel gip = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGuidePanel> (null);

			if (gip != null)
				gip.Show ();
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
	}

	protected override IEnumerator OnPreloadingRes ()
	{
		// Sends a start event named after the current pass, for example "level-3" when curGamePass
		// is 3.
		Umeng.GA.StartLevel(string.Format("level-{0}", DataCenter.Instance.PassData.curGamePass));
		
		yield return new WaitForEndOfFrame();
		MonoSingleton<EffectManager>.Instance.PreloadEffect ();
		yield return new WaitForEndOfFrame();
		CreateSectionManager.Instance.CreateGameScene ();

		yield return new WaitForEndOfFrame();
		ScreenEffectManager.Instance.CreateScreenEffectRoot ();


		yield return new WaitForEndOfFrame();
		GameData.Instance.Init();

		// Show followed by Hide leaves the panel built but hidden until OnActivity switches it to
		// Run mode.
		TDGamePanel gp=CreateAndGetUIPage<TDGamePanel> ();
		if (gp != null) {
			gp.Show ();
			gp.Hide();
		}
	

		yield return new WaitForEndOfFrame();
		// Set last so the loader target reaches 100 only after every step above has run.
		GameSceneManager.Instance.SetTargetProcess (100);
	}

	/// <summary>
	/// Callback handed to GameShowUnit in OnFinishLoadingScene. It runs once the show ends and
	/// brings the level into play.
	/// </summary>
	private void OnFinishGameShow()
	{
		Role role = RoleService.Instance.CreateRole(DataCenter.Instance.RoleDataHandle.curRoleID);
		if (null != role) 
		{
			role.pCurSpeed = ConfigDataT<PassData>.dataMap [DataCenter.Instance.PassData.curGamePass].RunRate;
		}
		
		AudioManager.Instance.StopBackground ();
		AudioManager.Instance.PlayAudio (ConfigDataT<PassData>.dataMap [DataCenter.Instance.PassData.curGamePass].BGMusic, CameraManager.Instance.pMainCamera.pCamera.transform, true, true, EnumDataDef.AudioType.BgMusic);
		
		TDGamePanel gp = CreateAndGetUIPage<TDGamePanel> (null);
		if(null != gp)
		{
			gp.SwitchPageType(EGamePanelType.Run);
			gp.Show();
		}
		
		//新手引导
		if (DataCenter.Instance.PassData.PassInfo [0] <= 0 
		    || (DataCenter.Instance.PassData.curUnlockPass == 1 && DataCenter.Instance.PlayerData.TDGuideStep == 1)) 
		{
			TDGuidePanel gip = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGuidePanel> (null);
			
			if (gip != null)
			{
				gip.Show ();
			}
		}

		CameraManager.Instance.pMainCamera.ResetLogic(ECamLogicType.Normal);
		CameraManager.Instance.pMainCamera.ReActiveCurrentLogic();

		// Destroying and nulling the unit stops OnGameStateUpdate from ticking it again.
		mGameShowUnit.Destroy ();
		mGameShowUnit = null;

		// Player control stays off while the same tutorial condition that opened the guide panel
		// holds, and is turned on otherwise.
		if (DataCenter.Instance.PassData.PassInfo [0] <= 0 
		    || (DataCenter.Instance.PassData.curUnlockPass == 1 && DataCenter.Instance.PlayerData.TDGuideStep == 1)) 
		{
			PlayerControlManager.Instance.SetControllable(false);
		}
		else
		{
			PlayerControlManager.Instance.SetControllable(true);
		}

		// Clears the skill flag, the boss-space state and the stored boss data so the level starts
		// outside the boss section.
		DataCenter.Instance.PlayerData.isSkill = false;
		DataCenter.Instance.PlayerData.GameBattleBossSpaceState = 0;
		DataCenter.Instance.PlayerData.BossData.Remove (CreateLotterySpaceManager.Instance.BossId);
		DataCenter.Instance.PlayerData.BossData.Clear();
	}

	


	protected override void OnFinishLoadingScene ()
	{
		base.OnFinishLoadingScene ();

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
				// The opening object is placed far from the play area, and the main camera is
				// switched off below while IsGameStartAnimPlay is set.
				goTmp.transform.position = new Vector3 (10000, 10000, 10000);
				goTmp.transform.rotation = Quaternion.Euler (0,0,0);
				goTmp.transform.localScale = Vector3.one;
			}

			CameraManager.Instance.pMainCamera.pCamera.enabled=false;
			
			DataCenter.Instance.PlayerData.isSkill = false;
			DataCenter.Instance.PlayerData.GameBattleBossSpaceState = 0;
			DataCenter.Instance.PlayerData.BossData.Remove (CreateLotterySpaceManager.Instance.BossId);
			DataCenter.Instance.PlayerData.BossData.Clear();
		}

		// Starts the pre-level show. OnFinishGameShow runs when the unit signals completion, and
		// it clears this field.
		mGameShowUnit = new GameShowUnit();
		mGameShowUnit.SetCallBack(OnFinishGameShow);
		mGameShowUnit.Init();
	}

	protected override void OnGameStateUpdate (float deltaTime)
	{
		base.OnGameStateUpdate (deltaTime);

		if (mGameShowUnit != null) 
		{
			mGameShowUnit.Update(deltaTime);
		}

		// The sections update every frame whether or not the show unit is still running.
		CreateSectionManager.Instance.Update (deltaTime);
	}

	protected override void OnGameStateLateUpdate (float deltaTime)
	{
		base.OnGameStateLateUpdate (deltaTime);
		CreateSectionManager.Instance.LateUpdate (deltaTime);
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
	/// environment, the sections, the screen effects and the section detail cache.
	/// </summary>
	public void ClearRes()
	{
		MonsterManager.Instance.Release ();
		RoleService.Instance.ClearRole ();
		EnvironmentManager.Instance.ReleaseEnvironment();
		CreateSectionManager.Instance.ExitGameScene ();
		ScreenEffectManager.Instance.ReleaseScreenEffect ();
		SectionDetailsCache.Instance.ClearCache ();
	}
}
