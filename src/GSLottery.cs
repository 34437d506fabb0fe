/*
 * Runs the lottery and boss section. Activation builds the section, spawns a robot role and shows
 * the lottery panel. Each system update then measures the role's distance to the end point until
 * the win transition fires.
 */
using UnityEngine;

public class GSLottery : GameState 
{
	/// <summary>
	/// Latches once the end is reached, so CalDistance switches state only once.
	/// </summary>
	public bool IsWin = false;
	public	GSLottery()
	{
		mGameMode 					= EGameMode.NormalGame;
		mGameState 					= EGameState.GSLottery;
	}

	/// <summary>
	/// Used by GSG2L to carry the run's mode. CalDistance uses that mode to decide whether a win
	/// leads to GSL2G or GSB2E.
	/// </summary>
	public GSLottery(EGameMode mode)
	{
		mGameMode 					= mode;
		mGameState 					= EGameState.GSLottery;
	}

	protected override void OnActivity()
	{
		base.OnActivity();
		CreateLotterySpace();
	}

	protected override void OnDeactivity()
	{
		base.OnDeactivity();
	}

	protected override void OnSystemUpdate(float deltaTime)
	{
		base.OnSystemUpdate (deltaTime);
		Role role = RoleService.Instance.GetRunningRole();
		if( null == role )
		{
			return;
		}

		// Distance is tracked only outside the boss space (state 0). The section manager updates
		// in either case.
		if (DataCenter.Instance.PlayerData.GameBattleBossSpaceState.Equals (0)) 
		{
			CalDistance (role.GetPos ().z);
		}

		CreateLotterySpaceManager.Instance.Update (deltaTime);
	}

	protected override void OnSystemLateUpdate(float deltaTime)
	{
		base.OnSystemLateUpdate (deltaTime);
		CreateLotterySpaceManager.Instance.LateUpdate (deltaTime);
	}

	protected override void OnGameStateGoingUnload()
	{
		base.OnGameStateGoingUnload ();
		ClearRes ();
	}

	public void CalDistance(float rolePosZ)
	{
		// Distance is the end point's z minus the role's z, and LastDistance follows it only when
		// it moves by more than 0.9. BattleEndDistance adds 4, so the win fires once the role is 4
		// units past the end. For example, an end z of 200 and a role z of 204 give a distance of
		// -4 and an end distance of 0.
		GameData.Instance.BattleDistance = CreateLotterySpaceManager.Instance.pEndPoint.z - rolePosZ;
		if (Misc.Abs (GameData.Instance.BattleDistance - GameData.Instance.LastDistance) > 0.9)
		{
			GameData.Instance.LastDistance = GameData.Instance.BattleDistance;
		}
		GameData.Instance.BattleEndDistance = GameData.Instance.BattleDistance + 4;
		
		if (GameData.Instance.BattleEndDistance <= 0 && !IsWin && !GameData.Instance.IsLose)
		{
			Debug.LogError (mGameMode + ":mGameMode");
			// Modes other than NormalGame and EndlessGame switch to no state, yet IsWin is still
			// set below.
			switch (mGameMode)
			{
				case EGameMode.NormalGame: GameStateManager.Instance.SwitchGS (new GSL2G ());break;
				case EGameMode.EndlessGame: GameStateManager.Instance.SwitchGS (new GSB2E ()); break;
			}
			IsWin = true;
			GameData.Instance.ReachGoal(1009);
		}
	}
	
	private void CreateLotterySpace()
	{
		

		if (GameData.Instance.IsSpeed) 
		{
			RoleService.Instance.GetRunningRole().CancelSpeed();
		}
		
		
		CreateLotterySpaceManager.Instance.CreateGameScene ();
		
		Role role = RoleService.Instance.CreateRobot ();
		if (null != role) 
		{
			// Outside the boss space the robot flies with a magnet at speed 35, starting five
			// units ahead of the lottery start. In the boss space it runs at speed 20 from the
			// boss start.
			if(DataCenter.Instance.PlayerData.GameBattleBossSpaceState.Equals(0))
			{
				role.Fly ();
				role.Magnet ((int)EnumDataDef.TDPropDataName.ownMagnet);
				role.pCurSpeed = 35;
				role.SetPos (CreateLotterySpaceManager.LOTTERY_START_POS + (Vector3.forward * 5));
			}
			else
			{
				role.pCurSpeed = 20;
				role.SetPos (CreateLotterySpaceManager.LOTTERY_BOSS_START_POS);
			}

		}
	
		TDGamePanel gp= CreateAndGetUIPage<TDGamePanel> (null);
		
		
		if(null != gp)
		{
			
			gp.SwitchPageType(EGamePanelType.Lottery);
			gp.Show();
		}
		
		
		CameraManager.Instance.pMainCamera.ReActiveCurrentLogic ();
		AudioManager.Instance.StopBackground ();
		AudioManager.Instance.PlayAudio ("background5", CameraManager.Instance.pMainCamera.pCamera.transform, true, true, EnumDataDef.AudioType.BgMusic);
	}
	
	public void ClearRes()
	{
		RoleService.Instance.ClearRole ();
		EnvironmentManager.Instance.ReleaseEnvironment();
		CreateLotterySpaceManager.Instance.ExitGameScene ();
		// The snow effect is despawned only on passes 3, 6, 9 and so on, and only if one is
		// stored.
		if(DataCenter.Instance.PassData.curGamePass >= 3 && DataCenter.Instance.PassData.curGamePass % 3 == 0 && GameData.Instance.SnowEffectItem != null)
		{
			SpawnManager.Instance.DespawnEffect(GameData.Instance.SnowEffectItem.transform);
			GameData.Instance.SnowEffectItem = null;
		}
	}
	
	protected override void OnGameStateDestroy()
	{
		base.OnGameStateDestroy ();
		ClearRes ();
	}
}
