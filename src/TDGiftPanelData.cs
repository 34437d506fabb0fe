/*
 * Bundles an integer ID with an optional reward-finish listener and three optional callbacks, all
 * public fields set by the constructor.
 */
using UnityEngine;

public class TDGiftPanelData {
    public int m_ID;
    public IOnGetRewardFinish m_Listener;
    public System.Action m_ConfirmAction;
    public System.Action m_CancelAction;
    public System.Action m_GetPropConfrimAction;
    /// <summary>
    /// Parameter order is listener, get-prop confirm, confirm, cancel, which differs from field
    /// order, so positional callers must match it.
    /// </summary>
    public TDGiftPanelData(int _id, IOnGetRewardFinish listener = null, System.Action _getPropConfrimAction = null, System.Action _confirmAction = null, System.Action _cancelAction = null)
    {
        this.m_ID = _id;
        this.m_Listener = listener;
        this.m_ConfirmAction = _confirmAction;
        this.m_CancelAction = _cancelAction;
        this.m_GetPropConfrimAction = _getPropConfrimAction;
    }
}
