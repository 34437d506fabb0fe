/*
 * Settings popup with a close button, an About button and two toggle dots. OnShow plays the
 * content tween and hides AboutBtn when SystemCaller.AboutInfo returns an empty string. AboutBtn
 * hides this panel and opens DLAboutUSPanel. Each toggle click calls ToggleClick and then
 * RefreshMusicAudioSet, which starts or stops audio from the IsMusicOpen and IsSoundOpen flags in
 * PlayerData.
 */
using System.Collections.Generic;
using UnityEngine;

public class DLSettingPanel : UIBoxBase

{
    private UIButtonToggleDot Toggle1;
    private UIButtonToggleDot Toggle2;
    private UIButton AboutBtn;
    /// <summary>
    /// Holds Toggle1 and Toggle2 in that order; it is filled once in OnCreate and is not cleared.
    /// </summary>
    private List<UIButtonToggleDot> TogList = new List<UIButtonToggleDot>();

    public DLSettingPanel()
    { }

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("Content/Close").OnBindEventClick(ButtonClick);

        AboutBtn = GetElement<UIButton>("Content/AboutBtn"); AboutBtn.OnBindEventClick(ButtonClick);
        Toggle1 = GetElement<UIButtonToggleDot>("Content/ToggleItem1"); Toggle1.OnBindEventClick(ButtonClick);
        Toggle2 = GetElement<UIButtonToggleDot>("Content/ToggleItem2"); Toggle2.OnBindEventClick(ButtonClick);
        TogList.Add(Toggle1);
        TogList.Add(Toggle2);
    }

    protected override void OnShow()
    {
        base.OnShow();
        transform.Find("Content").GetComponent<UGUI.PlayTween>().Play(true);
        if (SingletonNoMono<SystemCaller>.Instance.AboutInfo().Equals(string.Empty))
        {
            AboutBtn.gameObject.SetActive(false);
        }
        else
        {
            AboutBtn.gameObject.SetActive(true);
        }

        //音效
        for (int i = 0; i < TogList.Count; i++)
        {
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    /// <summary>
    /// Dispatches on the clicked object's name, so the hierarchy names Close, ToggleItem1,
    /// ToggleItem2 and AboutBtn must match these strings exactly.
    /// </summary>
    public void ButtonClick(GameObject go)
    {
        if (go.name.Equals("Close"))
        {
            Hide();
        }
        else if (go.name.Equals("ToggleItem1"))
        {
            if (go.GetComponent<UIButtonToggleDot>().ToggleClick())
            {
            }
            else
            {
            }
            // Audio is reapplied from PlayerData after every click, whatever ToggleClick returned.
            RefreshMusicAudioSet();
        }
        else if (go.name.Equals("ToggleItem2"))
        {
            if (go.GetComponent<UIButtonToggleDot>().ToggleClick())
            {
            }
            else
            {
            }
            RefreshMusicAudioSet();
        }
        else if (go.name.Equals("AboutBtn"))
        {
            Hide();

            DLAboutUSPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLAboutUSPanel>(null, null);

            if (null != panel)
            {
                panel.Show();
            }
        }
    }

    private void RefreshMusicAudioSet()
    {
        PlayerData pData = DataCenter.Instance.PlayerData;
        if (pData.IsMusicOpen)
        {
            // With music on, "background" is started unless it is already playing; with music
            // off, the background track is stopped.
            if (!AudioManager.Instance.IsAudioPlaying("background"))
            {
                // Background music plays on the UI canvas transform as the BgMusic audio type.
                AudioManager.Instance.PlayAudio("background", UIManager.Instance.GetCanvasTrans(), true, true, EnumDataDef.AudioType.BgMusic, 0f);
            }
        }
        else
        {
            AudioManager.Instance.StopBackground();
        }
        // The sound check runs after the music branch, so with sound off StopAllMusic is called
        // even when the music branch has just started the background track.
        if (pData.IsSoundOpen)
        {
            if (!AudioManager.Instance.IsAudioPlaying("background"))
            {
            }
        }
        else
        {
            AudioManager.Instance.StopAllMusic();
        }
    }
}
