/*
 * Runs the main menu. JumpGS resumes time and loads MainScreen, and OnPreloadingRes loads each
 * owned role's idle prefab, one per frame. OnFinishLoadingScene either reopens stored UI pages or
 * shows the main panel along with the daily reset, the gift and sign-in popups and the ranking
 * refresh. The static typeList carries pages across scene loads: OnGameStateGoingUnload records
 * the open pages, and JumpToUI replaces them with chosen ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class GSMain : GameState 
{
	private const 	string 		SCENE_NAME = "MainScreen";
	private const	string		IDLE_PATH="Prefabs/Characters/{0}";
	/// <summary>
	/// Static, so it outlives this state. It is filled on unload or by JumpToUI and emptied once
	/// the pages are reopened.
	/// </summary>
	private static List<System.Type> typeList=new List<System.Type>();
	public GSMain()
	{
		mGameMode 			= EGameMode.UI;
		mGameState 			= EGameState.GSMain;		
	}
	
	public override void JumpGS()
	{
		base.JumpGS();
		TimeManager.Instance.GameResume();

		ParamTable startPara = new ParamTable ();
		startPara.SetString(SCENE_TAG, SCENE_NAME);
		GameSceneManager.Instance.LoadAsyncScene(startPara);
	}
	
	protected override void OnGameStateWasLoaded (int levelId)
	{
		base.OnGameStateWasLoaded (levelId);
		MonoSingleton<GiftManager>.Instance.PreloadPage_Select ();

		CameraManager.Instance.pMainCamera.AttachCameraLogic (ECamLogicType.Static);
		// Player control is disabled while the first pass has no progress.
		if(DataCenter.Instance.PassData.PassInfo[0]<=0)
		   {
			  PlayerControlManager.Instance.SetControllable(false);
		   }
	}

	protected override IEnumerator OnPreloadingRes()
	{
		RoleDataHandle rdh = DataCenter.Instance.RoleDataHandle;
		foreach(int id in rdh.RoleStateDic.Keys)
		{
			InitIdle(id);
			yield return new WaitForEndOfFrame();
		}
		// Set while loading and cleared in OnFinishLoadingScene.
		GameStateManager.Instance.pCurrentGS.IsLoading = true;
		yield return new WaitForEndOfFrame();
		GameSceneManager.Instance.SetTargetProcess (100);
		yield return new WaitForEndOfFrame();	
	}
	

	protected override void OnFinishLoadingScene ()
	{
		base.OnFinishLoadingScene ();
		GameStateManager.Instance.pCurrentGS.IsLoading = false;
		TimeManager.Instance.GameResume();
		AudioManager.Instance.PlayAudio ("background", UIManager.Instance.GetCanvasTrans (), true, true, EnumDataDef.AudioType.BgMusic);
		// A non-empty list takes the place of the main panel and of every daily step in the else
		// branch.
		if(typeList.Count>0)
		{
			for(int i=0;i<typeList.Count;i++)
			{
				UIBoxBase ui=CreateAndGetUIPage(typeList[i],null);
				if(null!=ui)
				{
				   ui.Show();
				}
			}
			typeList.Clear();
		}
		else
		{
			PlayerData infoData = DataCenter.Instance.PlayerData;
			TDMainPanel mainpanel = CreateAndGetUIPage<TDMainPanel> (null);
			if(null != mainpanel)
			{
				mainpanel.Show();
			}
			
			// A new day means any later day of the year or a later year. Sign day then rises by
			// one, up to 6, when DailyDayCheck passes, and the task, lottery and reward counters
			// reset. VIP players get 13 refreshes and 10 lotteries instead of 3 and 5.
			if(System.DateTime.Now.DayOfYear > infoData.LandGameDay||System.DateTime.Now.Year>infoData.LandGameYear)
			{
				if(System.DateTime.Now.DayOfYear - infoData.LandGameDay >= 1||System.DateTime.Now.Year>infoData.LandGameYear)
				{
					if(infoData.DailyDayCheck(infoData.SignDay) && infoData.SignDay<6)
					{
						infoData.SignDay++;
					}
					
					if(infoData.Vip>0)
					{
						infoData.RefreshTaskCount = 13;
						infoData.LotteryCount = 10;
					}else
					{
						infoData.RefreshTaskCount = 3;
						infoData.LotteryCount = 5;
					}
					
					infoData.CompletedTaskCount=0;
					
					infoData.VipReward=0;
					infoData.TDMainPanelGralicClickCount=0;
				}
				
				DataCenter.Instance.PlayerData = infoData;
				
				DataCenter.Instance.PlayerData.SaveConfigData();
			}
			
			// When GiftPopUp_Function is not 1, the gift panel opens first and its callbacks lead
			// to the daily panel. If the gift id is not in the shop table, neither panel opens
			// here.
			if (SingletonNoMono<SystemCaller>.Instance.GiftPopUp_Function() != 1)
			{
				if(ConfigDataT<TDShopData>.dataMap.ContainsKey(SingletonNoMono<SystemCaller>.Instance.MainPanelPopUpGift()))
				{
					TDGiftPanelData openingTemp=new TDGiftPanelData(SingletonNoMono<SystemCaller>.Instance.MainPanelPopUpGift(),
					                                                null,delegate(){DailyPanelShow();}, null, delegate(){DailyPanelShow();});
					
					TDGiftPanel openingGift = CreateAndGetUIPage<TDGiftPanel>(openingTemp);
					
					if(openingGift != null)
					{
						openingGift.Show();
					}
				}
			}
			else
			{
				DailyPanelShow();
			}

			Dictionary<string,int> playerRankDic = new Dictionary<string, int>();

			foreach(KeyValuePair<string,int> kv in DataCenter.Instance.PlayerData.PaiHang)
			{
				// On every such load, each ranking value gains a random amount from 1000 to 9999,
				// and the table is then saved.
				playerRankDic.Add(kv.Key,kv.Value +UnityEngine.Random.Range(1000,10000));
			}
			
			DataCenter.Instance.PlayerData.PaiHang = playerRankDic;
			DataCenter.Instance.PlayerData.SaveConfigData();

		}
	}
	
	private void DailyPanelShow()
	{
		// The daily panel appears only while DailyDayCheck returns false for the current sign day.
		if(!DataCenter.Instance.PlayerData.DailyDayCheck(DataCenter.Instance.PlayerData.SignDay))
		{
			TDDailyPanel dailypanel = CreateAndGetUIPage<TDDailyPanel> (null);
			if(dailypanel != null)
			{
				dailypanel.Show();
			}
		}
	}
	
	/// <summary>
	/// Loads and releases the idle prefab at Prefabs/Characters/{id}, for example
	/// Prefabs/Characters/3 for id 3. It also clears the boss data on each call.
	/// </summary>
	private void InitIdle(int id)
	{
		StringBuilder str=new StringBuilder();
		str.AppendFormat(IDLE_PATH,id);
		
		ResGameObject ro = ObjectLoader.LoadGameObject (str.ToString (), false);
		ro.Destroy();
		
		DataCenter.Instance.PlayerData.BossData.Clear();
	}
	protected override void OnGameStateInit()
	{
		base.OnGameStateInit();
	}
	
	protected override void OnGameStateGoingUnload()
	{
		base.OnGameStateGoingUnload ();
		// Records every open normal page except the loading panel, so the next main-screen load
		// can reopen it.
		for(int i=0;i<UIManager.Instance.pNormalList.Count;i++)
		{
			if(UIManager.Instance.pNormalList[i].GetType()==typeof(TDLoadingPanel))
			{
				continue;
			}
			typeList.Add(UIManager.Instance.pNormalList[i].GetType());
		}
	}

	/// <summary>
	/// Replaces any recorded pages with one or two types to open on the next main-screen load.
	/// </summary>
	public static void JumpToUI(System.Type ui,System.Type two=null)
	{
		typeList.Clear();
		typeList.Add(ui);
		if(two!=null)
		  {
			typeList.Add(two);
		}
	}
}
