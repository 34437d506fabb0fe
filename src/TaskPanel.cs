/*
 * Shows one table of old tasks chosen by m_Page, which SetStateData sets only when given an int;
 * any page other than 0 or 1 shows achievements. Each config row is turned into a TaskDotStruct
 * with the player's saved progress and state, then drawn by a UITaskDot cloned from the hidden
 * template.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Old task page, opened on a page (int): 0 daily tasks (DayMissionData), 1 growth tasks
/// (GrowMissionData), 2 achievements (RecordMissionData, first of each chain). One UITaskDot row per
/// task with PlayerData.TaskCount / TaskState. Back returns to the role hub (DLRushModPanel).
/// </summary>
public class TaskPanel : UIBoxBase
{
    private int m_Page;
    private GameObject m_ItemTemplate;

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BtnBack").OnBindEventClick(OnBtnBackClick);
        m_ItemTemplate = transform.Find("Content/Item").gameObject;
        // Hidden so the template itself is never shown as a task row.
        m_ItemTemplate.SetActive(false);
    }

    public override void SetStateData(object data, UIBoxBase prePanel = null)
    {
        base.SetStateData(data, prePanel);
        if (data is int)
        {
            m_Page = (int)data;
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        List<TaskDotStruct> rows = new List<TaskDotStruct>();
        if (m_Page == 0)
        {
            foreach (var m in ConfigDataT<DayMissionData>.dataMap.Values)
                rows.Add(Row(m.id, m.missionIcon, m.missionContent, m.reward, m.parameter));
        }
        else if (m_Page == 1)
        {
            foreach (var m in ConfigDataT<GrowMissionData>.dataMap.Values)
                rows.Add(Row(m.id, m.missionIcon, m.missionContent, m.reward, m.parameter));
        }
        else
        {
            foreach (var m in ConfigDataT<RecordMissionData>.dataMap.Values)
                if (m.forntId == 0)
                    rows.Add(Row(m.id, m.missionIcon, m.missionContent, m.reward, m.parameter));
        }

        for (int i = 0; i < rows.Count; i++)
        {
            UITaskDot dot = AddElement<UITaskDot>(m_ItemTemplate, "Content/Item" + i);
            dot.gameObject.SetActive(true);
            dot.Refresh(rows[i], 1);
        }
    }

    private static TaskDotStruct Row(int id, string icon, string content, Dictionary<int, int> reward, int parameter)
    {
        PlayerData player = DataCenter.Instance.PlayerData;
        TaskDotStruct info = new TaskDotStruct();
        // Only the reward's first entry is shown; with a null or empty reward the default pair
        // stays, so both item and count show as 0.
        KeyValuePair<int, int> first = new KeyValuePair<int, int>();
        if (reward != null)
        {
            foreach (var item in reward)
            {
                first = item;
                break;
            }
        }
        info.Path = "Image/TaskPanel/";
        info.TaskIcon = icon ?? string.Empty;
        info.TaskTip = content;
        info.GetProp = first.Key.ToString();
        info.GetPropCount = first.Value.ToString();
        // A task with no saved count shows 0 progress.
        info.ProcessCur = player.TaskCount != null && player.TaskCount.ContainsKey(id) ? player.TaskCount[id] : 0;
        info.ProcessMax = parameter;
        // A task with no saved state gets state 0 cast to BtnState.
        info.ButtonState = (BtnState)(player.TaskState != null && player.TaskState.ContainsKey(id) ? player.TaskState[id] : 0);
        info.Index = id;
        return info;
    }

    private void OnBtnBackClick(GameObject go)
    {
        // Back hides this page and then shows the role hub.
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        Hide();
        DLRushModPanel hub = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLRushModPanel>();
        if (hub != null)
        {
            hub.Show();
        }
    }
}
