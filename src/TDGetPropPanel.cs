/// <summary>
/// 功能:TD得到道具界面
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
/// <summary>
/// Page that shows either a list of icon and count entries or a role preview, both filled from a
/// TDGetPropContextInfo given to SetStateData; either sure button hides the page and runs that
/// context's callback.
/// </summary>
public class TDGetPropPanel : UIBoxBase
{

    /// <summary>
    /// Parent under which SetStateData creates one entry per dictionary pair.
    /// </summary>
    Transform tfContext;
    public UIButton BtnSure;
    public Transform TfEffect;
    public int TfEffectID;
    /// <summary>
    /// SetStateData fills this from index 0 and reads it back by that same index, so it must be
    /// empty when SetStateData runs; OnHide clears it to keep that true.
    /// </summary>
    private List<UIImageTextDot> ImageTextList = new List<UIImageTextDot>();
    private TDGetPropContextInfo mGetPropContextInfo;
    private Transform ContentPanel;
    private Transform RolePanel;
    private UIButton RoleButtonConfirm;
    private ShowAndSelectRole m_ShowAndSelectRole;
    private UIImage TitleImage;
    public EffectSometing instEffect = new EffectSometing();
    public Timer panelHideTimer;
    public int automaticHideTime = SingletonNoMono<TDGameGlobalData>.Instance.getPropPanel_hideTime;
    private bool isGuide;

    /// <summary>
    /// Caches child elements by path, binds both sure buttons to the one ButtonClick handler, and
    /// creates the role helper once so later creations reuse it.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();
        TitleImage = GetElement<UIImage>("Content/BG/TitleImage");
        BtnSure = GetElement<UIButton>("Content/BtnSure");
        BtnSure.OnBindEventClick(ButtonClick);
        tfContext = transform.Find("Content/InfoList/ContextInfo");
        TfEffect = transform.Find("Content/BG/Effect");
        ContentPanel = transform.Find("Content");
        RolePanel = transform.Find("Role");
        RoleButtonConfirm = GetElement<UIButton>("Role/BtnSure");
        // ButtonClick acts only on a clicked object named BtnSure, which each of the two button
        // paths ends in.
        RoleButtonConfirm.OnBindEventClick(ButtonClick);
        if (m_ShowAndSelectRole == null)
        {
            m_ShowAndSelectRole = new ShowAndSelectRole();
        }
    }

    protected override void OnHide()
    {
        RemoveDynamicElements(true, 1);
        // Clearing the list lets the next SetStateData start again at index 0.
        if(ImageTextList != null)
        {
            ImageTextList.Clear();
        }
        if(m_ShowAndSelectRole != null)
        {
            // Releases what m_ShowAndSelectRole.Init set up when the role view was shown.
            m_ShowAndSelectRole.RoleDisplayRelease();
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    private void panelHideAction(ParamTable pd)
    {
        panelHideTimer.Stop();
        panelHideTimer.Destroy();
        Hide();
    }

    IEnumerator StartMethod(float clipLength)
    {
        yield return new WaitForSeconds(clipLength);
        instEffect = MiscUIAnimationManager.Instance.PlayEffect(TfEffect, "Prefabs/DLEffects/10016", new Vector3(1, 1, 1),this,true,false);
        TfEffectID = instEffect.EffectID;
    }


    public override void SetStateData(object data, UIBoxBase box = null)
    {
        mGetPropContextInfo = data as TDGetPropContextInfo;
        // Data of any other type returns here, before the title, sound and panels are touched.
        if (mGetPropContextInfo == null) return;
        Dictionary<int, int> dict = mGetPropContextInfo.dictionary;
        Dictionary<int,int> rewardDic = mGetPropContextInfo.rewardDic;
        if (mGetPropContextInfo.showRole)
        {
            // 角色展示面板
            ContentPanel.gameObject.SetActive(false);
            RolePanel.gameObject.SetActive(true);
            // In role mode only the dictionary keys are used; each key is passed to
            // RefreshOnShowRole in turn and the counts are ignored.
            m_ShowAndSelectRole.Init(GetElement<UIRawImage>("Role/RawImage"), 0);
            foreach (KeyValuePair<int, int> kvp in dict)
            {
                m_ShowAndSelectRole.RefreshOnShowRole(kvp.Key);
            }
        }
        else
        {
            ContentPanel.gameObject.SetActive(true);
            RolePanel.gameObject.SetActive(false);
            // 道具展示面板
            int index = 0;
            foreach (KeyValuePair<int, int> kvp in dict)
            {
                ImageTextList.Add(AddElement<UIImageTextDot>(tfContext.gameObject, "ContextInfo" + index));
                ImageTextList[index].gameObject.SetActive(true);
                // The fifth argument is false for prop entries and true for reward entries, which
                // is the only difference between the two loops.
                ImageTextList[index].refresh("Image/TDIcons/", kvp.Key, kvp.Value.ToString(), true, false, this);
                ++index;
            }
            // The reward dictionary is optional; when it is null only the prop entries are shown.
            if (rewardDic != null)
            {
                foreach (KeyValuePair<int, int> kvp in rewardDic)
                {
                    ImageTextList.Add(AddElement<UIImageTextDot>(tfContext.gameObject, "ContextInfo" + index));
                    ImageTextList[index].gameObject.SetActive(true);
                    ImageTextList[index].refresh("Image/TDIcons/", kvp.Key, kvp.Value.ToString(), true, true, this);
                    ++index;
                }
            }
        }
        // The sound and the title sprite are set in both modes.
        AudioManager.Instance.PlayAudio("huojiang", UIManager.Instance.GetCanvasTrans(), false);
        TitleImage.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(mGetPropContextInfo.TitleName));
    }
    private void ButtonClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        if (go.name.Equals("BtnSure"))
        {
            // Hide runs before the callback, so the callback runs with this page already hidden;
            // the guide page is then hidden only while it is showing and GameData reports a win.
            if (mGetPropContextInfo != null && mGetPropContextInfo.mAction != null)
            {
                Hide();
                mGetPropContextInfo.mAction();
                TDGuidePanel guidePanel = GameStateManager.Instance.pCurrentGS.GetUIPage<TDGuidePanel>();
                if (guidePanel != null && guidePanel.pIsShow)
                {
                    if (GameData.Instance.IsWin)
                    {
                        guidePanel.Hide();
                    }
                }
            }
            else
            {
                // Without a callback the button only hides the page.
                Hide();
            }
        }
    }
}
