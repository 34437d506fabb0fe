/*
 * Builds one row per task on show by cloning a hidden template, and keeps m_TaskIds in the same
 * order as the rows so a clicked button can be mapped back to its task id. Each show rebuilds the
 * rows. Claiming grants the reward, marks the task claimed, saves, opens the reward popup and
 * rebuilds. Hiding the page shows the main panel's bottom bar again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// TD task list (TDMissionData): progress from PlayerData.TDTaskCount, state from TDTaskState
/// (0 not finished, 1 can claim, 2 claimed). BtnGet claims a completed task's reward.
/// </summary>
public class TDTaskPanel : UIBoxBase
{
    private GameObject m_ItemTemplate;
    private List<int> m_TaskIds = new List<int>();

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BtnBack").OnBindEventClick(OnBtnBackClick);
        m_ItemTemplate = transform.Find("Content/Item").gameObject;
        // The template stays hidden so it never shows as a row itself; each clone is switched on
        // where it is added.
        m_ItemTemplate.SetActive(false);
    }

    protected override void OnShow()
    {
        base.OnShow();
        RefreshUI();
    }

    protected override void OnHide()
    {
        base.OnHide();
        TDMainPanel main = GameStateManager.Instance.pCurrentGS.GetUIPage<TDMainPanel>();
        if (main != null)
        {
            main.SetBottomBarShow(true);
        }
    }

    /// <summary>
    /// The tasks on show (TDShowTaskID, or every task when it is empty) whose startLevel is
    /// unlocked.
    /// </summary>
    private void RefreshUI()
    {
        // Old rows and ids are cleared together so a row's number always matches its position in
        // m_TaskIds.
        RemoveDynamicElements();
        m_TaskIds.Clear();
        PlayerData player = DataCenter.Instance.PlayerData;
        List<int> ids = new List<int>();
        if (player.TDShowTaskID != null && player.TDShowTaskID.Count > 0)
            ids.AddRange(player.TDShowTaskID);
        else
            ids.AddRange(ConfigDataT<TDMissionData>.dataMap.Keys);
        // Ascending id order fixes the row order, and m_TaskIds is filled in that same order.
        ids.Sort();

        foreach (int id in ids)
        {
            // An id listed in TDShowTaskID but missing from the config is skipped.
            if (!ConfigDataT<TDMissionData>.dataMap.ContainsKey(id))
                continue;
            TDMissionData mission = ConfigDataT<TDMissionData>.dataMap[id];
            if (mission.startLevel > DataCenter.Instance.PassData.curUnlockPass)
                continue;
            // A task with no saved entry counts as NoFinish with a count of 0.
            int state = player.TDTaskState != null && player.TDTaskState.ContainsKey(id) ? player.TDTaskState[id] : TDTaskLogic.NoFinish;
            int count = player.TDTaskCount != null && player.TDTaskCount.ContainsKey(id) ? player.TDTaskCount[id] : 0;

            // The path ends in Item plus the row's index in m_TaskIds, e.g. the third row shown is
            // Item2; OnBtnGetClick parses that number back.
            UIElement item = AddElement<UIElement>(m_ItemTemplate, "Content/Item" + m_TaskIds.Count);
            item.gameObject.SetActive(true);
            item.GetElement<UIText>("Name").SetText(mission.name);
            item.GetElement<UIText>("Des").SetText(string.Format(mission.missionContent ?? string.Empty, mission.parameter));
            // Shown progress is capped at the target, e.g. count 12 with parameter 10 shows 10/10.
            item.GetElement<UIText>("Progress").SetText(string.Format("{0}/{1}", Mathf.Min(count, mission.parameter), mission.parameter));
            UIButton get = item.GetElement<UIButton>("BtnGet");
            get.OnBindEventClick(OnBtnGetClick);
            if (state == TDTaskLogic.CanClaim)
                get.Show();
            else
                get.Hide();
            item.GetElement<UIImage>("Done").gameObject.SetActive(state == TDTaskLogic.FinishClaim);
            m_TaskIds.Add(id);
        }
    }

    private void OnBtnGetClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        int index;
        // Reads the index after "Item" in the button's parent name, e.g. Item3 gives 3; a bad name
        // or out-of-range index does nothing.
        if (!int.TryParse(go.transform.parent.name.Substring("Item".Length), out index) || index < 0 || index >= m_TaskIds.Count)
            return;
        int id = m_TaskIds[index];
        PlayerData player = DataCenter.Instance.PlayerData;
        // Only a CanClaim task pays out, so a second click on a claimed task is ignored.
        if (player.TDTaskState == null || !player.TDTaskState.ContainsKey(id) || player.TDTaskState[id] != TDTaskLogic.CanClaim)
            return;

        // A missing reward becomes an empty map, so the popup still opens with nothing to grant.
        Dictionary<int, int> reward = ConfigDataT<TDMissionData>.dataMap[id].reward ?? new Dictionary<int, int>();
        foreach (var item in reward)
        {
            player.AddProp(item.Key, item.Value);
        }
        player.TDTaskState[id] = TDTaskLogic.FinishClaim;
        player.SaveConfigData();

        TDGetPropPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(
            new TDGetPropContextInfo(reward, null, null, false, "Image/TDIcons/GetPanelTitle"));
        if (panel != null)
        {
            panel.Show();
        }
        // The rebuild hides this task's BtnGet and shows its Done mark.
        RefreshUI();
    }

    private void OnBtnBackClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        Hide();
    }
}
