// Job 20: the older skin's pages, opened through UIManager; on each, a button whose code changes state is
// clicked and what that code says is checked. Where the first commit left a handler empty, the page is
// taken as far as its code goes.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("game")]
public class OlderSkinTests
{
    public OlderSkinTests()
    {
        G.ToMain();
    }

    static T Open<T>() where T : UIBoxBase
    {
        T page = UIManager.Instance.CreateAndGetUIPage<T>();
        page.Show();
        G.Frames(8);
        Assert.True(page.pIsShow, typeof(T).Name + " did not open");
        return page;
    }

    static bool Active(string path)
    {
        return G.Find(path) != null;
    }

    /// <summary>Runs one page's check; a failure is noted and the next page starts from the main menu.</summary>
    static void Check(List<string> failed, string name, Action body)
    {
        try
        {
            body();
        }
        catch (Exception e)
        {
            failed.Add(name + ": " + e.GetType().Name + " " + e.Message);
        }
        G.ToMain();
    }

    /// <summary>Opens the page and checks that the button closes it.</summary>
    static void CheckClosedBy<T>(List<string> failed, string button) where T : UIBoxBase
    {
        Check(failed, typeof(T).Name, () =>
        {
            T page = Open<T>();
            G.Click(typeof(T).Name + "/" + button);
            Assert.False(page.pIsShow, button + " does not close it");
        });
    }

    [Fact]
    public void Job20_OlderSkinPagesOpenAndTheirButtonsWork()
    {
        var failed = new List<string>();

        // GrowUpBtn pays the current level's price (RoleAttrData costID/costValue) for one level. BackBtn offers
        // the full-level pack (SkillPanel) and closes the gallery only when that offer closes
        // (MaxUpGiftCallBack = Hide); with no PrePanel, hiding returns to DLRushModPanel.
        Check(failed, "CharacterPanel", () =>
        {
            RoleDataHandle roles = DataCenter.Instance.RoleDataHandle;
            int id = roles.curRoleID, level = roles.RoleLevelDic[id];
            roles.RoleLevelDic[id] = 1;
            RoleAttrData row = ConfigDataT<RoleAttrData>.dataMap[roles.BindIdWithLevel(id)];
            int had = G.Prop(row.costID);
            G.P.TDPropDataInfo[row.costID] = had + row.costValue;
            CharacterPanel page;
            try
            {
                page = Open<CharacterPanel>();
                G.Click("CharacterPanel/RightButtonPad/GrowUpBtn");
                Assert.Equal(had, G.Prop(row.costID));
                Assert.Equal(2, roles.RoleLevelDic[id]);
            }
            finally
            {
                roles.RoleLevelDic[id] = level;
                G.P.TDPropDataInfo[row.costID] = had;
            }
            G.Click("CharacterPanel/BackBtn");
            Assert.True(G.Shown<SkillPanel>() && page.pIsShow, "BackBtn does not offer SkillPanel: " + G.Open());
            Assert.Equal(EnumDataDef.GiftState.MaxLevelUpGift, MonoSingleton<GiftManager>.Instance.giftState);
            G.Click("SkillPanel/BtnClose");
            Assert.False(page.pIsShow, "closing the offer does not close it");
            Assert.True(G.Shown<DLRushModPanel>(), "no return to DLRushModPanel: " + G.Open());
        });

        // GoldBtn opens ShopPanel on its Gold page.
        Check(failed, "CommonPanel", () =>
        {
            Open<CommonPanel>();
            G.Click("CommonPanel/BarInfo/GoldBtn");
            Assert.True(G.Shown<ShopPanel>(), "GoldBtn does not open ShopPanel: " + G.Open());
            Assert.True(G.Page<ShopPanel>().transform.Find("Tabs/Gold/Selected").gameObject.activeSelf, "not on the Gold page");
        });

        // RightBtn browses to the next role without equipping it (UpRolebtn in Using mode does that); BackBtn
        // hides the hub and opens MainPanel.
        Check(failed, "DLRushModPanel", () =>
        {
            int role = DataCenter.Instance.RoleDataHandle.curRoleID;
            DLRushModPanel page = Open<DLRushModPanel>();
            G.Click("DLRushModPanel/RoleChoose/RightBtn");
            Assert.True(role == DataCenter.Instance.RoleDataHandle.curRoleID, "browsing equips the browsed role");
            G.Click("DLRushModPanel/BarInfo/BackBtn");
            Assert.False(page.pIsShow, "BackBtn does not close it");
            Assert.True(G.Shown<MainPanel>(), "BackBtn does not open MainPanel: " + G.Open());
        });

        // The stage briefing reads the chosen pass (curGamePass, set by the level select); BackBtn hides it.
        Check(failed, "PassInfoPanel", () =>
        {
            PassDataHandle pass = DataCenter.Instance.PassData;
            int cur = pass.curGamePass;
            pass.curGamePass = 1;
            try
            {
                PassInfoPanel page = Open<PassInfoPanel>();
                G.Click("PassInfoPanel/BackBtn");
                Assert.False(page.pIsShow, "BackBtn does not close it");
            }
            finally
            {
                pass.curGamePass = cur;
            }
        });

        // The pet page binds no button (its handlers are empty in the first commit); hiding it, with no
        // PrePanel, opens DLRushModPanel.
        Check(failed, "PetPanel", () =>
        {
            PetPanel page = Open<PetPanel>();
            page.Hide();
            G.Frames(2);
            Assert.True(G.Shown<DLRushModPanel>(), "hiding does not open DLRushModPanel: " + G.Open());
        });

        // The old win screen after a run of pass 1 (the run's goals as the old game set them). Replaying a
        // won pass: no gift, CloseBtn hides it and goes back to GSMain. A first win: the buttons wait for the
        // pass-win gift, which opens after the stars; RolePackagePanel's buttons are empty in the first
        // commit, so the first win goes no further.
        Check(failed, "VictoryPanel", () =>
        {
            PassDataHandle pass = DataCenter.Instance.PassData;
            int cur = pass.curGamePass, unlock = pass.curUnlockPass;
            var info = new Dictionary<int, int>(pass.PassInfo);
            var high = new List<int>(pass.HighScores);
            try
            {
                pass.curGamePass = 1;
                pass.PassInfo[1] = Math.Max(1, pass.PassInfo[1]);
                GameData.Instance.goalsInneed = new List<int> { 0, 1 };
                GameData.Instance.GoalsCtn = 1 << 0;
                VictoryPanel page = Open<VictoryPanel>();
                Assert.True(Active("VictoryPanel/CloseBtn"), "CloseBtn not shown on a replay");
                Assert.Equal(Math.Max(2, info[1]), pass.PassInfo[1]);
                G.Click("VictoryPanel/CloseBtn", 1);
                Assert.False(page.pIsShow, "CloseBtn does not close it");
                Assert.True(GameStateManager.Instance.pCurrentGS is GSLoading, "CloseBtn does not leave for GSMain");
                Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSMain, 300), G.Open());
                G.ToMain();

                pass.curGamePass = 1;
                pass.PassInfo[1] = 0;
                GameData.Instance.goalsInneed = new List<int> { 0, 1 };
                Open<VictoryPanel>();
                Assert.True(GameData.Instance.IsFirsWin);
                Assert.False(Active("VictoryPanel/CloseBtn"), "CloseBtn shown before the first-win gift");
                Assert.True(G.FramesUntil(() => G.Shown<RolePackagePanel>(), 90), "no first-win gift: " + G.Open());
                Assert.Equal(EnumDataDef.GiftState.PassWinBronzeGift, MonoSingleton<GiftManager>.Instance.giftState);
            }
            finally
            {
                pass.curGamePass = cur;
                pass.curUnlockPass = unlock;
                pass.PassInfo.Clear();
                foreach (var kv in info) pass.PassInfo[kv.Key] = kv.Value;
                pass.HighScores.Clear();
                pass.HighScores.AddRange(high);
            }
        });

        // Inside a level (GSGame) ContinueBtn hides the pause page and DLGamePanel counts down and resumes.
        Check(failed, "PausePanel", () =>
        {
            G.P.TDPropDataInfo[60000] = 30;
            DataCenter.Instance.PassData.curGamePass = DataCenter.Instance.PassData.curUnlockPass;
            G.Click("TDMainPanel/BottomBar/BtnNormal", 5);
            G.Click("TDPassSelectPanel/BeginBtn");
            Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSGame && GameData.Instance.IsPlaying, 600), G.Open());
            PausePanel page = Open<PausePanel>();
            Assert.Equal(0f, Time.timeScale);
            G.Click("PausePanel/InfoList/ContinueBtn");
            Assert.False(page.pIsShow, "ContinueBtn does not close it");
            Assert.True(G.Shown<DLGamePanel>(), "no DLGamePanel countdown: " + G.Open());
            Assert.True(G.FramesUntil(() => Time.timeScale == 1f, 200), "never resumed");
        });

        // Its buttons' handler is empty in the first commit; the close button appears after a delay, and
        // hiding a first-open pack runs GiftManager's close callback.
        Check(failed, "RolePackagePanel", () =>
        {
            GiftManager gifts = MonoSingleton<GiftManager>.Instance;
            bool called = false;
            gifts.giftState = EnumDataDef.GiftState.CharacterUIFirstOpenGfit;
            gifts.GiftOpenOverCallBack = () => called = true;
            try
            {
                RolePackagePanel page = Open<RolePackagePanel>();
                Assert.True(Active("RolePackagePanel/SureBtn"), "no SureBtn");
                Assert.False(Active("RolePackagePanel/CancelBtn"), "CancelBtn shown at once");
                Assert.True(G.FramesUntil(() => Active("RolePackagePanel/CancelBtn"), 60), "CancelBtn never shown");
                page.Hide();
                Assert.True(called, "the close callback did not run");
            }
            finally
            {
                gifts.giftState = EnumDataDef.GiftState.Nagative;
                gifts.GiftOpenOverCallBack = null;
            }
        });

        // The revive offer's buy handler is empty in the first commit; the game is paused while it is shown.
        Check(failed, "DLReBornPanel", () =>
        {
            DLReBornPanel page = Open<DLReBornPanel>();
            Assert.Equal(0f, Time.timeScale);
            page.Hide();
            Assert.Equal(1f, Time.timeScale);
        });

        // With nothing left to show, SureBtn hides the card.
        CheckClosedBy<DLCardPanel>(failed, "SureBtn");

        CheckClosedBy<DLActiviyPanel>(failed, "CloseBtn");

        // A goods item hides the list and opens its explication; the explication's SureBtn hides it.
        Check(failed, "DLActiviyPanel2", () =>
        {
            DLActiviyPanel2 page = Open<DLActiviyPanel2>();
            G.Click("DLActiviyPanel2/.../GoodsItem2/CostBtnSpace");
            Assert.False(page.pIsShow, "a goods item does not hide the list");
            Assert.True(G.Shown<DLActiviyExplicationPanel>(), "no explication: " + G.Open());
            G.Click("DLActiviyExplicationPanel/SureBtn");
            Assert.False(G.Shown<DLActiviyExplicationPanel>(), "SureBtn does not close the explication");
            page.Show();
            G.Frames(8);
            G.Click("DLActiviyPanel2/CloseBtn");
            Assert.False(page.pIsShow, "CloseBtn does not close it");
        });

        CheckClosedBy<DLActiviyExplicationPanel>(failed, "SureBtn");

        // A toggle applies the stored music flag (GameSoundCol; the toggle branches that would set it are empty
        // in the first commit): off stops the background track, on starts it again.
        Check(failed, "DLSettingPanel", () =>
        {
            PlayerData p = G.P;
            int music = p.GameSoundCol;
            try
            {
                DLSettingPanel page = Open<DLSettingPanel>();
                p.GameSoundCol = 0;
                G.Click("DLSettingPanel/Content/ToggleItem1");
                Assert.False(AudioManager.Instance.IsAudioPlaying("background"), "music off does not stop it");
                p.GameSoundCol = 1;
                G.Click("DLSettingPanel/Content/ToggleItem1");
                Assert.True(AudioManager.Instance.IsAudioPlaying("background"), "music on does not start it");
                G.Click("DLSettingPanel/Content/Close");
                Assert.False(page.pIsShow, "Close does not close it");
            }
            finally
            {
                p.GameSoundCol = music;
            }
        });

        CheckClosedBy<DLAboutUSPanel>(failed, "Close");

        CheckClosedBy<CodeActivityPanel>(failed, "CloseBtn");

        // No buttons: the payment page pauses game time while shown; the picture page plays its intro.
        Check(failed, "PaymentPanel", () =>
        {
            PaymentPanel pay = Open<PaymentPanel>();
            Assert.Equal(0f, Time.timeScale);
            pay.Hide();
            Assert.Equal(1f, Time.timeScale);
        });
        Check(failed, "DLPicturePanel", () =>
        {
            DLPicturePanel page = UIManager.Instance.CreateAndGetUIPage<DLPicturePanel>();
            page.Show();
            Assert.True(page.pIsShow, "DLPicturePanel did not open");
            Assert.False(AudioManager.Instance.IsAudioPlaying("background"), "the background track goes on");
            Assert.True(AudioManager.Instance.IsAudioPlaying("background3"), "the intro clip does not play");
            G.Frames(8);
            page.Hide();
            AudioManager.Instance.PlayAudio("background", UIManager.Instance.GetCanvasTrans(), true, true, EnumDataDef.AudioType.BgMusic);
        });

        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }
}
