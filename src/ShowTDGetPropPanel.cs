/*
 * Opens the TD prop-gain page through the current game state and shows it, passing both
 * dictionaries, the confirm callback and the role flag in a TDGetPropContextInfo with the fixed
 * title sprite path.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
/// <summary>
/// 道具获得的页面外置方法
/// </summary>
public class ShowTDGetPropPanel
{

    public void Init(Dictionary<int, int> _dict,Dictionary<int,int> _rewardDict, System.Action confirmAction = null, bool _showRole = false)
    {
        TDGetPropPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(new TDGetPropContextInfo(_dict, _rewardDict, confirmAction, _showRole, "Image/TDIcons/GetPanelTitle"));
        // If the current game state returns no page, nothing is shown and the callback is never
        // run.
        if (null != panel)
        {
            panel.Show();
        }
    }
}
