/*
 * Fills three labels from GameData when shown and offers two exits, and both hide the panel first.
 * OnHide resumes game time on every hide, so either exit leaves time running.
 */
using UnityEngine;

/// <summary>
/// End screen of an endless run: distance, score and monsters beaten from GameData. Back returns
/// to the main menu; Restart starts another endless run for the energy of a pass.
/// </summary>
public class TDEndlessOver : UIBoxBase
{
    private UIText m_Distance;
    private UIText m_Score;
    private UIText m_Kill;

    protected override void OnCreate()
    {
        base.OnCreate();
        m_Distance = GetElement<UIText>("Content/Distance");
        m_Score = GetElement<UIText>("Content/Score");
        m_Kill = GetElement<UIText>("Content/Kill");
        GetElement<UIButton>("BtnBack").OnBindEventClick(OnBtnBackClick);
        GetElement<UIButton>("BtnRestart").OnBindEventClick(OnBtnRestartClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The distance is cast to int, which drops the fraction: 152.8 shows as 152.
        m_Distance.SetText(string.Format("奔跑距离    {0}米", (int)GameData.Instance.EndlessRunDistance));
        m_Score.SetText(string.Format("获得积分    {0}", GameData.Instance.CurScore));
        m_Kill.SetText(string.Format("击败怪物    {0}", GameData.Instance.KillMasterNum));
    }

    protected override void OnHide()
    {
        base.OnHide();
        TimeManager.Instance.GameResume();
    }

    private void OnBtnBackClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        Hide();
        GSMain.JumpToUI(typeof(TDMainPanel));
        GameStateManager.Instance.ChangeGS<GSMain>();
    }

    private void OnBtnRestartClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        PlayerData player = DataCenter.Instance.PlayerData;
        int cost = SingletonNoMono<TDGameGlobalData>.Instance.energyPassConsume;
        // The player needs at least energyPassConsume energy: with a cost of 5, exactly 5 energy
        // is enough and leaves 0.
        if (player.TDPropDataInfo[(int)EnumDataDef.TDPropDataName.ownenergy] >= cost)
        {
            Hide();
            GameStateManager.Instance.ChangeGS<GSEndless>();
            // The energy is taken after the state change is requested, using the PlayerData read
            // earlier. With too little energy a tip appears and the panel stays open.
            player.MinusProp((int)EnumDataDef.TDPropDataName.ownenergy, cost);
        }
        else
        {
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "体力不足");
        }
    }
}
