using UnityEngine;

/// <summary>
/// Tutorial overlay of a new save. It points at the button of the current step; a click on that
/// button, or anywhere on the panel, moves the guide on and hides it.
/// TDGuideStep: 0 first run, 1 main menu → level select → free run, 2 boss fight, 3 done.
/// </summary>
public class TDGuidePanel : UIBoxBase
{
    enum GuideMode
    {
        InGame,         //局内提示
        Step1,          //主界面 开始游戏按钮
        Step3,          //选关界面 开始按钮
        BossDialog,     //Boss出场
        BossWait,       //等待攻击按钮
        AttackBoss,     //攻击Boss
    }

    private GuideMode m_Mode = GuideMode.InGame;
    private Transform m_Content;
    private UIText m_Text;
    private Transform m_Finger;

    // The button the guide points at, and its own click handler while the guide wraps it.
    private UIButton m_Target;
    private UIButton.VoidDelegate m_TargetClick;

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BtnMask").OnBindEventClick(OnMaskClick);
        m_Content = transform.Find("Content");
        m_Text = GetElement<UIText>("Content/Text");
        m_Finger = transform.Find("Finger");
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Shown without a step call (GSGame): the in-run hint.
        m_Mode = GuideMode.InGame;
        m_Content.gameObject.SetActive(true);
        m_Finger.gameObject.SetActive(false);
        m_Text.SetText("滑动屏幕控制角色：左右换道，上滑跳跃，下滑翻滚");
    }

    protected override void OnHide()
    {
        base.OnHide();
        ReleaseTarget();
    }

    /// <summary>
    /// Main menu: points at the normal-game button.
    /// </summary>
    public void StartGuideStep1()
    {
        m_Mode = GuideMode.Step1;
        TDMainPanel main = GameStateManager.Instance.pCurrentGS.GetUIPage<TDMainPanel>();
        PointAt(main != null ? main.BtnGameNormal : null, "点击这里开始闯关");
    }

    /// <summary>
    /// Level select: points at the given start button.
    /// </summary>
    public void StartGuideStep3(UIButton btn)
    {
        m_Mode = GuideMode.Step3;
        PointAt(btn, "点击开始游戏");
    }

    /// <summary>
    /// Boss fight at step 2: the boss is announced. A click closes the dialog; the panel stays
    /// shown so that Attack_Boss_Show can follow.
    /// </summary>
    public void Boss_Dialog_Show()
    {
        m_Mode = GuideMode.BossDialog;
        ReleaseTarget();
        m_Content.gameObject.SetActive(true);
        m_Finger.gameObject.SetActive(false);
        m_Text.SetText("强大的Boss出现了！躲开它的攻击，抓住机会反击！");
    }

    /// <summary>
    /// Boss fight at step 2: the attack button has appeared. Play pauses until it is pressed.
    /// </summary>
    public void Attack_Boss_Show()
    {
        m_Mode = GuideMode.AttackBoss;
        UIButton btn = null;
        TDGamePanel game = GameStateManager.Instance.pCurrentGS.GetUIPage<TDGamePanel>();
        if (game != null)
        {
            Transform t = game.transform.Find("Attack/FightBtn");
            if (t != null)
                btn = t.GetComponent<UIButton>();
        }
        PointAt(btn, "点击攻击按钮，攻击Boss！");
        TimeManager.Instance.GamePause();
    }

    private void PointAt(UIButton btn, string text)
    {
        ReleaseTarget();
        m_Content.gameObject.SetActive(true);
        m_Text.SetText(text);
        m_Target = btn;
        if (m_Target == null)
        {
            m_Finger.gameObject.SetActive(false);
            return;
        }
        m_Finger.gameObject.SetActive(true);
        m_Finger.position = m_Target.transform.position;
        TDGuideManager.Instance.PopUpButton(m_Target);
        // A click on the raised button first finishes the guide, then does the button's own work.
        m_TargetClick = m_Target.onClick;
        m_Target.onClick = OnTargetClick;
    }

    private void ReleaseTarget()
    {
        if (m_Target != null)
        {
            m_Target.onClick = m_TargetClick;
            TDGuideManager.Instance.PopDownButton(m_Target.gameObject);
        }
        m_Target = null;
        m_TargetClick = null;
    }

    private void OnTargetClick(GameObject go)
    {
        UIButton.VoidDelegate click = m_TargetClick;
        NextStep();
        if (click != null)
            click(go);
    }

    /// <summary>
    /// A click on the panel counts as a click on the button pointed at.
    /// </summary>
    private void OnMaskClick(GameObject go)
    {
        if (m_Target != null)
        {
            UIButton.VoidDelegate click = m_TargetClick;
            GameObject target = m_Target.gameObject;
            NextStep();
            if (click != null)
                click(target);
        }
        else
        {
            NextStep();
        }
    }

    private void NextStep()
    {
        PlayerData player = DataCenter.Instance.PlayerData;
        switch (m_Mode)
        {
            case GuideMode.InGame:
                // The run of step 1 is the last guided run: the boss guide comes next.
                if (player.TDGuideStep == 1)
                {
                    player.TDGuideStep = 2;
                    player.SaveConfigData();
                }
                PlayerControlManager.Instance.SetControllable(true);
                Hide();
                break;
            case GuideMode.Step1:
            case GuideMode.Step3:
                Hide();
                break;
            case GuideMode.BossDialog:
                m_Mode = GuideMode.BossWait;
                m_Content.gameObject.SetActive(false);
                break;
            case GuideMode.BossWait:
                break;
            case GuideMode.AttackBoss:
                player.TDGuideStep = 3;
                player.SaveConfigData();
                TimeManager.Instance.GameResume();
                Hide();
                break;
        }
    }
}
