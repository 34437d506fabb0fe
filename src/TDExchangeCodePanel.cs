/*
 * Reads a trimmed code, reports it to SystemCaller, then looks for a TDExchangeCodeData row whose
 * name equals it. On a match it adds every item of that row to PlayerData, saves, and shows the
 * reward panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Exchange code entry (from settings). The code is sent to the phone (SystemCaller.ExchangeCode);
/// a code that names a TDExchangeCodeData row grants that row's items here. Any other code is
/// refused with a tip. Closing returns to settings.
/// </summary>
public class TDExchangeCodePanel : UIBoxBase
{
    private InputField m_Input;

    protected override void OnCreate()
    {
        base.OnCreate();
        m_Input = transform.Find("InputField").GetComponent<InputField>();
        GetElement<UIButton>("BtnSure").OnBindEventClick(OnBtnSureClick);
        GetElement<UIButton>("BtnClose").OnBindEventClick(OnBtnCloseClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The field is emptied on each show and after each successful exchange, so an old code is
        // not kept.
        m_Input.text = string.Empty;
    }

    private void OnBtnSureClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        // Surrounding spaces are removed, so " ABC " is looked up as "ABC".
        string code = m_Input.text == null ? string.Empty : m_Input.text.Trim();
        if (code.Length == 0)
        {
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "请输入兑换码");
            return;
        }
        // The code is reported before the local lookup, so codes that are later refused are
        // reported too.
        SingletonNoMono<SystemCaller>.Instance.ExchangeCode(code);

        TDExchangeCodeData row = null;
        foreach (var item in ConfigDataT<TDExchangeCodeData>.dataMap)
        {
            // string.Equals is an exact ordinal match, so case and inner spaces must agree. The
            // first matching row in the dictionary's enumeration order is used.
            if (code.Equals(item.Value.name))
            {
                row = item.Value;
                break;
            }
        }
        if (row == null || row.getItem == null)
        {
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "无效的兑奖码!");
            return;
        }

        PlayerData player = DataCenter.Instance.PlayerData;
        foreach (var item in row.getItem)
        {
            player.AddProp(item.Key, item.Value);
        }
        player.SaveConfigData();
        m_Input.text = string.Empty;

        // The reward panel gets a copy of the row's items rather than the config dictionary
        // itself.
        TDGetPropPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(
            new TDGetPropContextInfo(new Dictionary<int, int>(row.getItem), null, null, false, "Image/TDIcons/GetPanelTitle"));
        if (panel != null)
        {
            panel.Show();
        }
    }

    private void OnBtnCloseClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        Hide();
        TDSettingPanel setting = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDSettingPanel>();
        if (setting != null)
        {
            setting.Show();
        }
    }
}
