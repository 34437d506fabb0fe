/*
 * Displays one task row: icon, tip text, reward sprite and count, a progress bar and a
 * state-dependent action button. TaskDotStruct carries the row's data. OnCreate caches the child
 * transforms and wires the button, Refresh copies a struct into them and derives BtnIndex, and
 * ButtonClick acts on BtnIndex. Claiming a task whose mission config names a follow-up mission
 * rebuilds a struct from config and player data and refreshes the same row in place. Pressing the
 * button scales it through a short tween.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TaskDotStruct : AbstractStruct
{
    public string Path = null;
    public string TaskIcon = string.Empty;
    public string TaskTip = null;
    public string GetProp = null;
    public string GetPropCount = null;
	/// <summary>
	/// A value of -1 in either progress field means the task has no progress to show, and Refresh
	/// then leaves the bar and counters as they were.
	/// </summary>
	public int ProcessCur = -1;
	public int ProcessMax = -1;
	public BtnState ButtonState;
	public int Index;
}

public class UITaskDot : UIElement
{
	private Transform AchieveImg;
	private Transform AchieveTxt;
	private Transform ProcessSlider;
	private Transform ProcessTxt;
	private Transform ObtainImg;
	private Transform ObtainTxt;
	private Transform GetBtn;
	private TaskDotStruct Taskstruct;
	public int ProcessCur ;
	public int ProcessMax ;
    public int index;
    public BtnState BtnIndex;

	private bool Animateinited = false;
	private UGUI.UITweenScale tweenScale;
	private Vector3 fromSize=new Vector3(0.9f, 0.9f, 0.9f);
	private Vector3 toSize = new Vector3(1.0f, 1.0f, 1.0f);
    protected override void OnCreate()
    {
        base.OnCreate();
		AchieveImg = transform.Find ("AchieveImg");
		AchieveTxt = transform.Find ("AchieveTxt");
		ProcessSlider = transform.Find ("ProcessSlider");
		ProcessTxt = transform.Find ("ProcessTxt");
		ObtainImg = transform.Find ("ObtainImg");
		ObtainTxt = transform.Find ("ObtainTxt");
		GetBtn = transform.Find ("GetBtn");
		EventTriggerListener.Get (GetBtn.gameObject).onClick = ButtonClick;
		InitAnimate ();
    }
	/// <summary>
	/// 刷新
	/// </summary>
	/// <param name="taskDotStruct">任务数据.</param>
	/// <param name="optimization">0:未优化，1：已优化.</param>
    public void Refresh(TaskDotStruct taskDotStruct, int optimization = 0)
    {
		Taskstruct = taskDotStruct;  
        if (!taskDotStruct.TaskIcon.Equals(string.Empty))
        {
            AchieveImg.GetComponent<Image>().overrideSprite = null;
        }
        AchieveTxt.GetComponent<Text>().text = taskDotStruct.TaskTip;

		// Mode 0 clears the override sprites so the Image's own sprites show. Any other value
		// loads them: for example, Path "Image/TaskPanel/" plus GetProp "1001" gives
		// "Image/TaskPanel/1001".
		if (optimization == 0)
		{
			ObtainImg.GetComponent<Image> ().overrideSprite = null;
		}
		else
		{
			ObtainImg.GetComponent<Image>().overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(taskDotStruct.Path + taskDotStruct.GetProp);
		}
        
        ObtainTxt.GetComponent<Text>().text = "x" + taskDotStruct.GetPropCount;

	    if (taskDotStruct.ProcessMax!=-1)
	    {
		    ProcessMax =taskDotStruct.ProcessMax;
            // Progress is clamped to the maximum: current 7 of 5 shows "5/5" with the slider at
            // 1.0.
            ProcessCur = taskDotStruct.ProcessMax >= taskDotStruct.ProcessCur?taskDotStruct.ProcessCur:taskDotStruct.ProcessMax;
            // A maximum of 0 hides the text and skips the division below. It also makes the task
            // claimable unless it was already claimed, and that state change is written back into
            // the caller's struct.
            if (taskDotStruct.ProcessMax == 0)
            {
                ProcessTxt.gameObject.SetActive(false);
            }
            else
            {
                ProcessTxt.gameObject.SetActive(true);
                ProcessTxt.GetComponent<Text>().text = ProcessCur.ToString() + "/" + ProcessMax.ToString();
                ProcessSlider.GetComponent<Slider>().value = (float)ProcessCur / ProcessMax;
            }
            if (taskDotStruct.ProcessMax == 0 && taskDotStruct.ButtonState != BtnState.BtnHadGet)
		    {
			    taskDotStruct.ButtonState = BtnState.BtnCanGet;
		    }
	    }
        Sprite BtnSprite = null;
		// In mode 0 BtnIndex is not assigned, so it keeps the value from an earlier Refresh or
		// claim.
		if (optimization == 0)
		{
			GetBtn.GetComponent<Image> ().overrideSprite = BtnSprite;
		}
		else
		{
            // Shifts the state by three enum positions. Only a result equal to BtnGameIn,
            // BtnGameCanGet or BtnGameHadGet loads a sprite; any other result leaves the override
            // null.
            BtnIndex = taskDotStruct.ButtonState + 3;
            if (BtnIndex == BtnState.BtnGameIn)
            {
                BtnSprite = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/BtnGameIn");
            }
            else if (BtnIndex == BtnState.BtnGameCanGet)
            {
                BtnSprite = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/BtnGameCanGet");
            }
            else if (BtnIndex == BtnState.BtnGameHadGet)
            {
                BtnSprite = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/BtnGameHadGet");
            }
            GetBtn.GetComponent<Image>().overrideSprite = BtnSprite;
		}
        index=taskDotStruct.Index;
    }
	public void ButtonClick(GameObject go)
    {
		#region 前往/领取
		// Only the object named GetBtn reacts, and the handler acts on BtnIndex rather than on the
		// struct's ButtonState.
		if (go.name.Equals("GetBtn"))
		{
			if (BtnIndex == BtnState.BtnGoTo) 
			{
				new TaskLogic().TaskLogicIndexGoTo(index);
			} 
			else if (BtnIndex == BtnState.BtnHadGet)
			{
			}  
			else if (BtnIndex == BtnState.BtnCanGet)
			{
				new TaskLogic().TaskLogicCanGetProp(index);
				// Marking the row claimed locally means a second click falls into the empty
				// BtnHadGet branch.
				BtnIndex = BtnState.BtnHadGet;
				Dictionary<int, int> rewardMap = new Dictionary<int, int>();
				rewardMap.Add(int.Parse(Taskstruct.GetProp), int.Parse(Taskstruct.GetPropCount));
                //刷新任务类容，显示背景任务（如果该任务有下一环）
                if (ConfigDataT<RecordMissionData>.dataMap.ContainsKey(Taskstruct.Index) && ConfigDataT<RecordMissionData>.dataMap[Taskstruct.Index].backId!=0)
                {
                    int backId = ConfigDataT<RecordMissionData>.dataMap[Taskstruct.Index].backId;
                    KeyValuePair<int, int> item=new KeyValuePair<int,int>();
                    // Only the first reward pair of the follow-up mission is used. If it has no
                    // rewards, item stays default, so GetProp and GetPropCount become "0".
                    foreach (var backItem in ConfigDataT<RecordMissionData>.dataMap[backId].reward)
                    {
                        item = backItem;
                        break;
                    }
                    TaskDotStruct info = new TaskDotStruct();
                    info.Path = "Image/TaskPanel/";
                    info.TaskIcon = ConfigDataT<RecordMissionData>.dataMap[backId].missionIcon;
                    info.TaskTip = ConfigDataT<RecordMissionData>.dataMap[backId].missionContent;
                    info.GetProp = item.Key.ToString();
                    info.GetPropCount = item.Value.ToString();
                    info.ProcessCur = DataCenter.Instance.PlayerData.TaskCount[backId];
                    info.ProcessMax = ConfigDataT<RecordMissionData>.dataMap[backId].parameter;
                    info.ButtonState = (BtnState)DataCenter.Instance.PlayerData.TaskState[backId];
                    info.Index = backId;
                    // Refresh runs with mode 0, so its sprites are cleared and BtnIndex stays
                    // BtnHadGet while index moves to backId.
                    Refresh(info);
                }

			}
            #endregion

            #region Game前往/领取

            else if (BtnIndex == BtnState.BtnGameIn)
            {
            }
            else if (BtnIndex == BtnState.BtnGameCanGet)
            {
                // Game-mode claims only update the button locally, swapping the sprite without
                // going through TaskLogic.
                BtnIndex = BtnState.BtnGameHadGet;
                GetBtn.GetComponent<Image>().overrideSprite = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/BtnGameHadGet");
                Dictionary<int, int> rewardMap = new Dictionary<int, int>();
                rewardMap.Add(int.Parse(Taskstruct.GetProp), int.Parse(Taskstruct.GetPropCount));
            }
            else if (BtnIndex == BtnState.BtnGameHadGet)
            {
            }
            #endregion
		}

    }
	private void InitAnimate()
	{
		// The guard keeps the tween settings and pointer listeners from being set twice.
		if (Animateinited)
		{
			return;
		}
		///传入的size为1的按钮充当祖先，其它按钮参考传入的size，如（1，1，1），（0.9f，0.9f，0.9f）
		tweenScale = GetBtn.GetComponent(typeof(UGUI.UITweenScale)) as UGUI.UITweenScale;
		tweenScale.from = fromSize;
		tweenScale.to = toSize;
		tweenScale.duration = 0.1f;
		tweenScale.ignoreTimeScale = true;
		tweenScale.withoutCurve = true;
		tweenScale.method = UGUI.UITweenerBase.Method.BackIn;
		EventTriggerListener.Get(GetBtn.gameObject).onExit = OnExit;
		EventTriggerListener.Get(GetBtn.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(GetBtn.gameObject).onUp = OnButtonUp;      
		Animateinited = true;
	}

	private void OnExit(GameObject go)
	{
		tweenScale.PlayForward();
	}

	private void OnButtonUp(GameObject go)
	{
			tweenScale.PlayForward();
	}

	/// <summary>
	/// Pressing plays the tween backward toward 0.9 scale; releasing or leaving the button plays it
	/// forward back to 1.0.
	/// </summary>
	private void OnButtonDown(GameObject go)
	{
			tweenScale.PlayReverse();
	}
}
