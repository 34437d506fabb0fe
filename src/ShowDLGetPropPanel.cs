using System;
using System.Collections.Generic;

/// <summary>
/// Opens the old reward popup (DLGetPropPanel) for items already granted.
/// </summary>
public class ShowDLGetPropPanel
{
    /// <summary>
    /// path + imgName is the title sprite. The listener and the action run when the popup closes.
    /// </summary>
    public void Init(Dictionary<int, int> dict, string path, string imgName, IOnGetRewardFinish listener = null, Action<bool> action = null)
    {
        GetPropContextInfo info = new GetPropContextInfo(dict, path, imgName, listener, action);
        DLGetPropPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLGetPropPanel>(info);
        if (panel != null)
        {
            panel.Show();
        }
    }
}
