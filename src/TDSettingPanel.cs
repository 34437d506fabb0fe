/*
 * Settings panel with music and sound toggles, about and exchange-code buttons, and a recommended
 * gift offer. OnCreate binds the buttons and toggles once. Each OnShow refreshes exchange-button
 * visibility, the buy label and the toggle states from player data, then spawns one item UI per
 * item id in shop entry 29. OnHide despawns those items again. Toggle changes run OnValueChanged,
 * which updates the player's audio counters and starts or stops playback.
 */
using UnityEngine;
using System.Collections.Generic;

public class TDSettingPanel : UIBoxBase
{
    private UnityEngine.UI.Toggle m_ToggleMusic;
    private UnityEngine.UI.Toggle m_ToggleSound;

    private Transform m_Content; //道具父物体
    /// <summary>
    /// Holds the spawned item transforms between OnShow and OnHide. It is cleared only at the start
    /// of OnShow, so items despawned in OnHide stay listed until the next show.
    /// </summary>
    List<Transform> m_GiftItems = new List<Transform>(); // 道具列表
    private UIText m_BuyBtnText;
    public TDSettingPanel()
        : base()
    {

    }
    protected override void OnCreate()
    {
        base.OnCreate();
        this.GetElement<UIButton>("BtnClose").OnBindEventClick(OnBtnCloseClick);
        this.GetElement<UIButton>("BottomBar/BtnAbout").OnBindEventClick(OnBtnAboutClick);
        this.GetElement<UIButton>("BottomBar/Code").OnBindEventClick(OnBtnExchangeClick);
        this.GetElement<UIButton>("RecommendGift/Buy").OnBindEventClick(OnBtnBuyClick);

        m_ToggleMusic = transform.Find("ToggleMusic").GetComponent<UnityEngine.UI.Toggle>();
        // The lambda passes the toggle's GameObject, whose name OnValueChanged switches on.
        // Renaming the "ToggleMusic" or "ToggleSound" objects in the prefab would silently skip
        // their branches.
        m_ToggleMusic.onValueChanged.AddListener((isOn) => { OnValueChanged(isOn, m_ToggleMusic.gameObject); });
        m_ToggleSound = transform.Find("ToggleSound").GetComponent<UnityEngine.UI.Toggle>();
        m_ToggleSound.onValueChanged.AddListener((isOn) => { OnValueChanged(isOn, m_ToggleSound.gameObject); });

        m_Content = transform.Find("RecommendGift/content");
        m_BuyBtnText = this.GetElement<UIText>("RecommendGift/Buy/Price");
    }
    protected override void OnShow()
    {
        base.OnShow();
        if (SingletonNoMono<SystemCaller>.Instance.ExchangeShow())
        {
            GetElement<UIButton>("BottomBar/Code").Show();
        }
        else
        {
            GetElement<UIButton>("BottomBar/Code").Hide();
        }

        // The label text depends on Buy_Function: 1 and 2 select their own wording, and any other
        // value falls back to the default wording.
        if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1)
        {
            m_BuyBtnText.SetText("30元\n立即领取");
        }
        else if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 2)
        {
            m_BuyBtnText.SetText("30元\n立即选购");
        }
        else
        {
            m_BuyBtnText.SetText("30元\n立即购买");
        }
           
        // Any counter above zero counts as on. Setting isOn to a different value fires
        // onValueChanged, which runs OnValueChanged and increments a counter that is already
        // positive.
        m_ToggleMusic.isOn = DataCenter.Instance.PlayerData.GameSoundCol > 0;
        m_ToggleSound.isOn = DataCenter.Instance.PlayerData.GameAudio > 0;

        //商品奖励
        Dictionary<int, int> itemDict = new Dictionary<int, int>();
        // Merges the getItem and rewardItem quantities of shop entry 29 by item id. For example,
        // item 5 with 10 in getItem and 3 in rewardItem gives one tile showing 13.
        foreach (var item in ConfigDataT<TDShopData>.dataMap[29].getItem)
        {
            if (itemDict.ContainsKey(item.Key))
            {
                itemDict[item.Key] += item.Value;
            }
            else
            {
                itemDict.Add(item.Key, item.Value);
            }
        }

        foreach (var item in ConfigDataT<TDShopData>.dataMap[29].rewardItem)
        {
            if (itemDict.ContainsKey(item.Key))
            {
                itemDict[item.Key] += item.Value;
            }
            else
            {
                itemDict.Add(item.Key, item.Value);
            }
        }

        m_GiftItems.Clear();

        foreach (var item in itemDict)
        {
            // A null spawn is skipped, so that entry shows no tile and is not tracked for despawn.
            Transform spawnItem = SpawnManager.Instance.SpawnUI("Item01", 1);
            if (spawnItem != null)
            {
                m_GiftItems.Add(spawnItem);
                // Parenting under the content node lets its layout place the tile. The scale is
                // then reset to one.
                spawnItem.SetParent(m_Content.transform);
                spawnItem.localScale = Vector3.one;
                UIItem uiItem = spawnItem.GetComponent<UIItem>();
                if (uiItem != null)
                {
                    uiItem.Set(item.Key, item.Value);
                }
            }
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Returns every tile spawned by the last OnShow to the pool, so repeated opens do not
        // stack duplicates under m_Content.
        for (int i = 0; i < m_GiftItems.Count; i++)
            SpawnManager.Instance.DespawnUI(m_GiftItems[i]);
    }

    void OnBtnCloseClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        Hide();
    }

    void OnBtnAboutClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        Hide();
        var box = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDAboutPanel>(null, null);
        if (box != null)
            box.Show();
    }

    void OnBtnExchangeClick(GameObject go)
    {
        Umeng.Analytics.Event("setting_panel_duihuan");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        Hide();
        var box = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDExchangeCodePanel>(null, null);
        if(box != null)
            box.Show();
    }

    void OnBtnBuyClick(GameObject go)
    {
        Umeng.Analytics.Event("setting_panel_wulinemng");
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        // The payment order for shop id 29, the entry whose rewards OnShow displays, is placed
        // only when the main panel page can be created or fetched.
        var box = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>(null, null);
        if (box != null)
            UICommunicator.instance.PayOrder(29, 20, null, null);
    }

    /// <summary>
    /// A toggle turned on increments its counter, and one turned off resets it to zero. The current
    /// IsMusicOpen and IsSoundOpen flags then decide whether to start or stop audio. Background
    /// music is started only if it is not already playing, which avoids a second loop.
    /// </summary>
    public void OnValueChanged(bool ison, GameObject sender = null)
    {
        PlayerData playerData = DataCenter.Instance.PlayerData;
        switch (sender.name)
        {
            case "ToggleMusic":
                if (ison)
                {
                    playerData.GameSoundCol++;
                }
                else
                {
                    playerData.GameSoundCol = 0;
                }
                break;
            case "ToggleSound":
                if (ison)
                {
                    playerData.GameAudio++;
                }
                else
                {
                    playerData.GameAudio = 0;
                }
                break;
            default:
                break;
        }
        if (playerData.IsMusicOpen)
        {
            if (!AudioManager.Instance.IsAudioPlaying("background"))
                AudioManager.Instance.PlayAudio("background", UIManager.Instance.GetCanvasTrans(), true, true, EnumDataDef.AudioType.BgMusic, 0f);
        }
        else
        {
            AudioManager.Instance.StopBackground();
        }
        if (playerData.IsSoundOpen)
        {
            if (!AudioManager.Instance.IsAudioPlaying("background"))
                AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false, false, EnumDataDef.AudioType.Sound, 0f);
        }
        else
        {
            AudioManager.Instance.StopAllMusic();
        }
        // Writes the updated player data back to DataCenter after both counters and playback have
        // been handled.
        DataCenter.Instance.PlayerData = playerData;
    }
}
