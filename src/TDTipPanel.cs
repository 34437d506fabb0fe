/*
 * Shows a modal tip message and ties the game clock to whether the tip is visible. SetStateData
 * stores the TipData content, type and action. OnShow writes that content to the text, restarts
 * the optional tweens and, in the GameScreen scene with no loss, pauses time. When the main
 * tweener finishes, the stored action runs and the panel hides itself. OnHide then clears every
 * callback and resumes time unless TDGamePanel is showing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System;

public class TDTipPanel : UIBoxBase
{
    public delegate void VoidDelegate(GameObject go);
    private EnumDataDef.TipType tipType = EnumDataDef.TipType.ConfirmCancle;
    public VoidDelegate OnTipConfirm;
    public VoidDelegate OnTipCancel;
    private string TipContent;

    //供外部使用的委托
    public System.Action m_Action;
    private UIText TipTxt;

    [SerializeField]
    private UGUI.UITweenerBase m_TweenerBase;

    //自动执行的多个透明度变换
    [SerializeField]
    private List<UGUI.UITweenAlpha> m_TweenerAlpha = new List<UGUI.UITweenAlpha>();


    protected override void OnCreate()
    {
        base.OnCreate();
        // The Text child is looked up once here and OnShow writes to it, so OnCreate must run
        // before the first show.
        TipTxt = GetElement<UIText>("Text");
    }

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        TipData _data = data as TipData;
        // Data that is null or not a TipData is ignored, which leaves the type, content and action
        // from the previous call in place.
        if (_data == null)
        {
            return;
        }
        tipType = _data.type;
        TipContent = _data.Content;
        m_Action = _data.action;
    }

    protected override void OnShow()
    {
        base.OnShow();

        TipTxt.SetText(TipContent);
        RefreshUI();
        if (Application.loadedLevelName == "GameScreen" && !GameData.Instance.IsLose)
        {
            TimeManager.Instance.GamePause();
        }

        if (m_TweenerBase != null)
        {
            m_TweenerBase.ResetToBeginning();//回到开始点
            // When forward play completes, OnFinished runs the stored action and hides the panel,
            // so a tweener-driven tip closes itself.
            m_TweenerBase.PlayForward();

            //添加完成的回调
            m_TweenerBase.AddOnFinished(OnFinished);
        }

        if (m_TweenerAlpha != null)
        {
            for (int i = 0; i < m_TweenerAlpha.Count; i++)
            {
                m_TweenerAlpha[i].ResetToBeginning();//回到开始点
                m_TweenerAlpha[i].PlayForward();
            }
        }

    }

    private void OnFinished(UGUI.UITweenerBase ua)
    {
        if (m_Action != null)
        {
            m_Action();
        }

        this.Hide();
    }

    protected override void OnHide()
    {
        base.OnHide();

        // The callbacks are cleared so that ones set for this showing cannot fire on a later one.
        OnTipConfirm = null;
        OnTipCancel = null;
        m_Action = null;

        // Time resumes only mid-game and if TDGamePanel is not showing. Otherwise play stays paused.
        if (Application.loadedLevelName == "GameScreen" && !GameData.Instance.IsLose)
        {
            TDGamePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGamePanel>();
            if (panel != null && panel.pIsShow == true)
            {
            }
            else
            {
                TimeManager.Instance.GameResume();
            }
        }

    }

    private void RefreshUI()
    {

    }

    private void OnConfirm(GameObject go)
    {
        if (OnTipConfirm != null)
        {
            OnTipConfirm(go);
        }
        this.Hide();
    }

    private void OnCancle(GameObject go)
    {
        // Only the Quit type sends the interrupt/resume event before the cancel callback runs.
        switch (tipType)
        {
            case EnumDataDef.TipType.Quit:
                SingletonNoMono<SystemCaller>.Instance.OnEvent("interrupt", "resume", "1");
                break;
        }

        if (OnTipCancel != null)
        {
            OnTipCancel(go);
        }
        this.Hide();
    }
}
