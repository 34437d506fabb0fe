/*
 * Shows the quit confirmation dialog. OnShow pauses the game if the game panel in the GameScreen
 * scene, or the skill show panel elsewhere, is showing. For a SignDay below 6 it then lists that
 * day's daily rewards, using pooled copies of a template item. OnHide clears the quit flag,
 * returns the items, and either reopens the pause panel with its countdown or resumes time and
 * restores the skill show camera.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
using PathologicalGames;

public class TDQuitPanel : UIBoxBase
{
    Transform m_Content;

    /// <summary>
    /// Template in the panel, pooled under its own name in "UIPool" for each reward entry.
    /// </summary>
    Transform m_ItemTemplate;

    List<Transform> m_RewardItems = new List<Transform>();
    protected override void OnCreate()
    {
        base.OnCreate();

        GetElement<UIButton>("BtnClose").OnBindEventClick(OnBtnCloseClick);
        GetElement<UIButton>("BtnQuit").OnBindEventClick(OnBtnQuitClick);
        GetElement<UIButton>("BtnBuy").OnBindEventClick(OnBtnBuyClick);

        m_Content = transform.Find("RecommendGift/content");

        m_ItemTemplate = transform.Find("Item");

    }

    protected override void OnShow()
    {
        base.OnShow();

        PlayerData data = DataCenter.Instance.PlayerData;

        // The scene name decides which panel's visibility controls the pause; outside GameScreen
        // the skill show camera is also turned off while the dialog is open.
        if (Application.loadedLevelName == "GameScreen")
        {
            TDGamePanel panel = GameStateManager.Instance.pCurrentGS.
            CreateAndGetUIPage<TDGamePanel>();
            if (panel != null && panel.pIsShow)
            {
                TimeManager.Instance.GamePause();
            }
        }
        else
        {
            TDSkillShowPanel panel = GameStateManager.Instance.pCurrentGS.
            CreateAndGetUIPage<TDSkillShowPanel>();
            if (panel != null && panel.pIsShow)
            {
                TimeManager.Instance.GamePause();
                panel.m_Camera.gameObject.SetActive(false);
            }
        }

        // A SignDay of 6 or more skips the reward list. This return also skips clearing
        // m_RewardItems, so OnHide can despawn the same items again.
        if (data.SignDay >= 6)
        {
            return;
        }

        Dictionary<int, int> dict = new Dictionary<int, int>();
        // Duplicate item ids in the day's reward list are summed, so entries 5:10 and 5:20 show as
        // one item with 30.
        foreach (KeyValuePair<int, int> PAIR in ConfigDataT<TDDailyData>.dataMap[data.SignDay].rewardItem)
        {
            if (dict.ContainsKey(PAIR.Key))
            {
                dict[PAIR.Key] += PAIR.Value;
            }
            else
            {
                dict.Add(PAIR.Key, PAIR.Value);
            }
        }


        m_RewardItems.Clear();
        foreach (KeyValuePair<int, int> PAIR in dict)
        {
            Transform rewardItem = null;
            // Each entry creates a pool for the template holding one instance, registers it in
            // "UIPool" and takes an item from it; if either step yields null the entry is skipped.
            PrefabPool prefabPool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(m_ItemTemplate, 1, 1);
            if (prefabPool != null)
            {
                MonoSingleton<PoolsManager>.Instance.AddPrefabToPool("UIPool", prefabPool ,m_ItemTemplate.name);
                rewardItem = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("UIPool", m_ItemTemplate.name);
            }

            if (rewardItem != null)
            {
                rewardItem.gameObject.SetActive(true);
                m_RewardItems.Add(rewardItem);
                rewardItem.SetParent(m_Content.transform);
                rewardItem.localScale = Vector3.one;
                // The icon sprite is loaded by item id from Image/TDIcons, and the count text
                // shows the merged amount.
                rewardItem.Find("icon").GetComponent<UnityEngine.UI.Image>().sprite = ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", PAIR.Key));
                rewardItem.Find("count").GetComponent<UnityEngine.UI.Text>().text = PAIR.Value.ToString();
            }
        }

    }

    protected override void OnHide()
    {
        base.OnHide();

        DataCenter.Instance.PlayerData.IsQuit = false;

        for (int i = 0; i < m_RewardItems.Count; i++)
        {
            SpawnManager.Instance.DespawnUI(m_RewardItems[i]);
        }
        if (Application.loadedLevelName == "GameScreen")
        {
            // Returning to a level where only this dialog is open goes through the pause panel's
            // countdown instead of resuming at once, so play restarts after the digits finish.
            if (GameStateManager.Instance.pCurrentGS.IsOnlyQuitPanel())
            {
                TDPausPanel panel = GameStateManager.Instance.pCurrentGS.
                CreateAndGetUIPage<TDPausPanel>();
                TimeManager.Instance.GamePause();
                if (panel != null)
                {
                    panel.Show();
                    panel.StartNumFlash();
                }
            }
        }
        else
        {
            TDSkillShowPanel panel = GameStateManager.Instance.pCurrentGS.
                CreateAndGetUIPage<TDSkillShowPanel>();
            // Both branches resume time; the camera hidden in OnShow is turned back on only while
            // the skill show panel is showing.
            if (panel != null && panel.pIsShow)
            {TimeManager.Instance.GameResume();
                panel.m_Camera.gameObject.SetActive(true);
            }
            else
            {
                TimeManager.Instance.GameResume();
            }
        }
    }

    void OnBtnCloseClick(GameObject go)
    {
        Umeng.Analytics.Event("quit_panel_back");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        Hide();
    }

    void OnBtnQuitClick(GameObject go)
    {
        Umeng.Analytics.Event("quit_panel_quit");

        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        Application.Quit();
    }

    void OnBtnBuyClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans());
        // Only closes the dialog, with the same OnHide follow-up as the close button.
        Hide();
    }
}
