/*
 * Runs a battle. Activation places the camera and the running role, copies HP into the temporary
 * fields, builds the game scene and plays a video named after the current role id; the video's
 * callback creates the role. Each update measures the role's distance to the end point, and once
 * the role is past it the state declares a win and switches to the return state for its mode.
 */
using UnityEngine;

public class GSBattle : GameState 
{
    /// <summary>
    /// Set once the win has fired; it stops CalDistance from switching states again on later
    /// frames.
    /// </summary>
    public bool IsWin = false; 

	/// <summary>
	/// Leaves mGameMode as the base class sets it. The other constructor passes the mode that
	/// CalDistance uses to pick the return state.
	/// </summary>
	public GSBattle()
	{
		
		mGameState = EGameState.GSBattleSpace;
	}
	
	public GSBattle(EGameMode mode)
	{
		mGameMode = mode;
		mGameState = EGameState.GSBattleSpace;
	}

	public override void SwitchGS()
	{
		base.SwitchGS();
	}

	protected override void OnActivity()
	{
		base.OnActivity();

		Camera.main.transform.position = new Vector3(0, -2.3f, 15.4f);
		// Needs a running role to exist already, because the new role is only created when the
		// video finishes.
		Camera.main.transform.forward = RoleService.Instance.GetRunningRole().transform.forward; 

		RoleService.Instance.GetRunningRole().SetPos(Vector3.zero);
		
		GameData.Instance.TempCurHp = GameData.Instance.CurHp;
		GameData.Instance.TempMaxHp = GameData.Instance.MaxHp;
        
        CreateBattleSpaceManager.Instance.CreateGameScene();

		// The file name is the role id plus ".mp4", so role 1101 plays "1101.mp4";
		// CreateBattleSpace is passed as the callback.
		MonoSingleton<VideoTool>.Instance.PlayVideo(DataCenter.Instance.RoleDataHandle.curRoleID + ".mp4", CreateBattleSpace);
		Logger.Log( DataCenter.Instance.RoleDataHandle.curRoleID + ".mp4");
	}

	private void CreateBattleSpace()
	{
		Role role = RoleService.Instance.CreateRole(ConfigDataT<TDRoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID].changerId);
		if (null != role)
		{
			RoleService.Instance.GetRunningRole().pCurSpeed = ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].RunRate;
		}
		// Puts the camera at the role position plus (0, 2.3, -15.4), so a role at the origin gives
		// a camera at (0, 2.3, -15.4).
		Vector3 camPos = RoleService.Instance.GetRunningRole().GetPos() - new Vector3(0, -2.3f, 15.4f);
		Camera.main.transform.position = camPos;
		Camera.main.transform.forward = RoleService.Instance.GetRunningRole().transform.forward;

		// Guide check 21 is sent only while guide group 1 is still 0.
		if (DataCenter.Instance.PlayerData.GuideGroup[1] == 0)
		{
			SingletonNoMono<MessageCenter>.Instance.Run<object>(BindingDataBase.ClassType.GuideCheck.ToString(), 21);
		}
	}

	protected override void OnDeactivity()
	{
		base.OnDeactivity();
	}

	protected override void OnGameStateUpdate(float deltaTime)
	{
		base.OnGameStateUpdate(deltaTime);
		CalDistance(RoleService.Instance.GetRunningRole().GetPos().z);

        CreateBattleSpaceManager.Instance.Update(deltaTime);
	}

	protected override void OnGameStateLateUpdate(float deltaTime)
	{
		base.OnGameStateLateUpdate(deltaTime);
        CreateBattleSpaceManager.Instance.LateUpdate(deltaTime);
	}
	
	public void CalDistance(float rolePosZ)
	{
		GameData.Instance.BattleDistance = CreateBattleSpaceManager.Instance.pEndPoint.z - rolePosZ;

		// LastDistance follows only changes larger than 0.9. Starting from 50, a new value of 49.2
		// leaves it at 50, while 48.9 replaces it.
		if(Misc.Abs(GameData.Instance.BattleDistance - GameData.Instance.LastDistance) > 0.9)
		{
			GameData.Instance.LastDistance = GameData.Instance.BattleDistance;
		} 
        
        
		// The win fires 4 units beyond the end point. With an end z of 100, a role at z 104 gives
		// 100 - 104 + 4 = 0.
		GameData.Instance.BattleEndDistance = GameData.Instance.BattleDistance + 4f;

		if (GameData.Instance.BattleEndDistance <= 0 && !IsWin && !GameData.Instance.IsLose)
		{
			RoleService.Instance.GetRunningRole().Win();
			
			// Modes other than NormalGame and EndlessGame switch no state, but they still set
			// IsWin and call ReachGoal(1009).
			switch(mGameMode)
			{
			case EGameMode.NormalGame:
				GameStateManager.Instance.SwitchGS(new GSB2G());
				break;
			case EGameMode.EndlessGame:
				GameStateManager.Instance.SwitchGS(new GSB2E());
				break;
			}

			IsWin = true;
			GameData.Instance.ReachGoal(1009);
		}
	}

	protected override void OnGameStateGoingUnload()
	{
		base.OnGameStateGoingUnload();
		
		ClearRes();
	}
	
	public void ClearRes()
	{
		RoleService.Instance.ClearRole();
		EnvironmentManager.Instance.ReleaseEnvironment();
		CreateBattleSpaceManager.Instance.ExitGameScene();
		ScreenEffectManager.Instance.ReleaseScreenEffect();
	}
}
