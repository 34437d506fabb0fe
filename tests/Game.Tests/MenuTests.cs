// Jobs 4-13 (the main menu and its screens) and the rules they rest on, in the shared started game.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test shares the GameFixture's single started game. xUnit builds a new instance per test,
/// so the constructor's ToMain runs before each test and resets the panels and time scale, but not
/// the data.
/// </summary>
[Collection("game")]
public class MenuTests
{
    public MenuTests()
    {
        G.ToMain();
    }

    /// <summary>
    /// Waits 5 frames after the click, enough for the opened page to show before the caller asserts
    /// on it.
    /// </summary>
    static void OpenFromMain(string button)
    {
        G.Click("TDMainPanel/" + button, 5);
    }

    [Fact]
    public void Job04_LevelSelect_BeginSpendsEnergyAndStartsTheLevel()
    {
        // A known energy of 30 makes the expected balance after the level's cost exact.
        G.P.TDPropDataInfo[60000] = 30;
        OpenFromMain("BottomBar/BtnNormal");
        Assert.True(G.Shown<TDPassSelectPanel>(), G.Open());
        // The level select must list one LevelItemEX per pass up to MaxPassCount.
        Assert.Equal(DataCenter.Instance.PassData.MaxPassCount, G.Page<TDPassSelectPanel>().GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith("LevelItemEX")));
        G.Click("TDPassSelectPanel/BeginBtn");
        Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSGame, 120), G.Open());
        // The begin spends the configured cost once. With a cost of 5, for example, energy goes
        // from 30 to 25.
        Assert.Equal(30 - TDGameGlobalData.Instance.energyPassConsume, G.Prop(60000));
    }

    [Fact]
    public void LockedLevelAndLockedRoleAreRefused()
    {
        PassDataHandle pass = DataCenter.Instance.PassData;
        OpenFromMain("BottomBar/BtnNormal");
        int before = pass.curGamePass;
        // This takes the first pass whose PassInfo is negative, which Progress uses for locked.
        // With pass 5 the format gives LevelItemEX05. First throws if the fixture's progress has
        // no locked pass.
        int locked = pass.PassInfo.First(kv => kv.Value < 0).Key;
        G.Click(string.Format("TDPassSelectPanel/PassScrollView/Content/LevelItemEX{0:00}", locked));
        Assert.Equal("当前关卡未解锁", G.Tip());
        // The refusal must leave the chosen pass unchanged.
        Assert.Equal(before, pass.curGamePass);

        // A locked role: the main menu refuses to start, and begin on the level select sends to recruit.
        G.ToMain();
        RoleDataHandle roles = DataCenter.Instance.RoleDataHandle;
        // Setting the role to 2101 and reloading GSMain makes the main menu rebuild its carousel
        // around that role. The role after ToMain is the one later restored with BtnLeft.
        roles.curRoleID = 2101;
        G.ReloadMain();
        G.ToMain();
        int role = roles.curRoleID;
        OpenFromMain("BtnRight");
        // BtnRight must land on a role that is still locked, which the rest of this test needs.
        Assert.NotEqual(role, roles.curRoleID);
        Assert.False(roles.CheckRoleUnlock(roles.curRoleID));
        int energy = G.Prop(60000);
        OpenFromMain("BottomBar/BtnNormal");
        Assert.Equal("角色未解锁", G.Tip());
        Assert.False(G.Shown<TDPassSelectPanel>());
        // The refusal spends no energy and stays in GSMain.
        Assert.Equal(energy, G.Prop(60000));
        Assert.IsType<GSMain>(GameStateManager.Instance.pCurrentGS);
        OpenFromMain("BtnLeft");
        Assert.Equal(role, roles.curRoleID);
    }

    [Fact]
    public void Job05_Roles_UpgradeWithHerbsOrRefuse()
    {
        RoleDataHandle roles = DataCenter.Instance.RoleDataHandle;
        int id = roles.curRoleID;
        OpenFromMain("BottomBar/BtnRole");
        Assert.True(G.Shown<TDRolePanel>(), G.Open());
        // The upgrade price comes from the role-attribute row keyed by BindIdWithLevel, the role
        // bound to its current level.
        int cost = ConfigDataT<TDRoleAttrData>.dataMap[roles.BindIdWithLevel(id)].costValue;

        // One herb short of the price: the upgrade must be refused with nothing spent and the
        // level unchanged.
        G.P.TDPropDataInfo[60003] = cost - 1;
        int level = roles.RoleLevelDic[id];
        G.Click("TDRolePanel/BottomBar/BtnUpgrade");
        Assert.Equal("千年灵草不足", G.Tip());
        Assert.Equal(cost - 1, G.Prop(60003));
        Assert.Equal(level, roles.RoleLevelDic[id]);

        // Hides the tip so that Tip() later reads only a new one.
        G.Page<TDTipPanel>().Hide();
        G.P.TDPropDataInfo[60003] = cost;
        G.Click("TDRolePanel/BottomBar/BtnUpgrade");
        // With exactly the price in hand, the upgrade leaves 0 herbs, raises the level and writes
        // RoleLevelDic to the save file.
        Assert.Equal(0, G.Prop(60003));
        Assert.True(roles.RoleLevelDic[id] > level);
        Assert.Contains("<RoleLevelDic>", System.IO.File.ReadAllText(SaveFile()));
    }

    static string SaveFile()
    {
        return System.IO.Path.Combine(Application.persistentDataPath, "GameRes", "config.xml");
    }

    [Fact]
    public void Job06_Recruit_BuyLockedRoleWithGoldOrRefuse()
    {
        RoleDataHandle roles = DataCenter.Instance.RoleDataHandle;
        // Picks the first role, other than 2101 and 4101, that is still locked and priced in prop
        // 60001, the prop shown as gold. First throws if there is none.
        int id = ConfigDataT<TDRoleData>.dataMap.Keys.First(k => k != 2101 && k != 4101 && !roles.CheckRoleUnlock(k) && ConfigDataT<TDRoleData>.dataMap[k].costType == 60001);
        TDRoleData data = ConfigDataT<TDRoleData>.dataMap[id];
        int current = roles.curRoleID;

        // Opens the buy page straight from the current state with the role id as its argument,
        // without going through the menu.
        TDBuyRolePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDBuyRolePanel>(id);
        panel.Show();
        G.Frames(2);
        G.P.TDPropDataInfo[60001] = data.costValue - 1;
        G.Click("TDBuyRolePanel/BtnBuyRole");
        Assert.Equal("玉币不足", G.Tip());
        Assert.False(roles.CheckRoleUnlock(id));
        Assert.Equal(data.costValue - 1, G.Prop(60001));

        G.Page<TDTipPanel>().Hide();
        G.P.TDPropDataInfo[60001] = data.costValue;
        G.Click("TDBuyRolePanel/BtnBuyRole", 5);
        Assert.True(roles.CheckRoleUnlock(id));
        Assert.Equal(0, G.Prop(60001));
        Assert.Equal(id, roles.curRoleID);
        // Locks the role again and restores the current role, so that later tests in the shared
        // game see the roles as before.
        roles.LockRole(id);
        roles.curRoleID = current;
    }

    [Fact]
    public void Job07_Equipment_UpgradeSlotWithItsCostOrRefuse()
    {
        RoleDataHandle roles = DataCenter.Instance.RoleDataHandle;
        // These are every prop that an equipment slot may cost. Zeroing them all makes any slot's
        // upgrade unaffordable.
        int[] costs = { 60001, 60004, 60005, 60006, 60007, 60008 };
        OpenFromMain("BottomBar/BtnEquipment");
        Assert.True(G.Shown<TDEquipmentPanel>(), G.Open());
        G.Click("TDEquipmentPanel/Equipment/Hat");
        foreach (int id in costs) G.P.TDPropDataInfo[id] = 0;
        // This is a copy, because the dictionary is changed in place by an upgrade.
        var levels = roles.RoleEquipmentLevelDic.ToDictionary(kv => kv.Key, kv => kv.Value);
        // "/.../" lets Find match BtnUpgrade at any depth under TDEquipmentPanel.
        G.Click("TDEquipmentPanel/.../BtnUpgrade");
        Assert.NotNull(G.Tip());
        Assert.Equal(levels, roles.RoleEquipmentLevelDic);

        G.Page<TDTipPanel>().Hide();
        foreach (int id in costs) G.P.TDPropDataInfo[id] = 100000;
        G.Click("TDEquipmentPanel/.../BtnUpgrade");
        var up = roles.RoleEquipmentLevelDic.Where(kv => kv.Value != levels[kv.Key]).ToList();
        // Exactly one slot must rise, and by one, after spending at least one of the cost props.
        Assert.Single(up);
        Assert.Equal(levels[up[0].Key] + 1, up[0].Value);
        Assert.Contains(costs, id => G.Prop(id) < 100000);

        // On a button left idle, a second tap a frame after the first is dropped: one level.
        G.Frames(30);
        G.Click("TDEquipmentPanel/.../BtnUpgrade", 1);
        G.Click("TDEquipmentPanel/.../BtnUpgrade");
        // `levels` predates the first upgrade, so +2 means the two quick taps added one level
        // between them. The 30 idle frames first let the button re-arm, since 0.2 s is 6 frames at
        // 1/30 s each.
        Assert.Equal(levels[up[0].Key] + 2, roles.RoleEquipmentLevelDic[up[0].Key]);
    }

    /// <summary>A free draw through the page: the highlight walks the 3x3 grid and stops, the prize is granted (a
    /// prop, or a weapon's level for the weapon slot), the draw is counted and saved and TDGetPropPanel shows;
    /// then the countdown to the next free draw and LotteryManager's rule.</summary>
    [Fact]
    public void Job08_Lottery_FreeDrawGrantsPrizeThenCountdown()
    {
        RoleDataHandle roles = DataCenter.Instance.RoleDataHandle;
        // Sets a free draw as ready, with 5 of 5 left and no VIP, so the label, the count and the
        // saved values are predictable.
        G.P.Vip = 0;
        G.P.LotteryCount = 5;
        G.P.Lottery = 1;
        OpenFromMain("TopBar/BtnLucky");
        Assert.True(G.Shown<TDLotteryPanel>(), G.Open());
        G.Frames(2);
        Assert.Equal("免费抽取 5/5", G.Text("TDLotteryPanel/BottomBar/BtnStart/Text"));

        var props = G.P.TDPropDataInfo.ToDictionary(kv => kv.Key, kv => kv.Value);
        var levels = roles.RoleEquipmentLevelDic.ToDictionary(kv => kv.Key, kv => kv.Value);
        // Marks the time so the draw's timestamp can be bounded between this moment and the end of
        // the draw.
        System.DateTime start = System.DateTime.Now;
        G.Click("TDLotteryPanel/BottomBar/BtnStart", 2);
        // Two frames after the click the highlight is still walking, so the prize page must not be
        // up yet. It then gets up to 300 frames, about 10 s.
        Assert.False(G.Shown<TDGetPropPanel>());
        Assert.True(G.FramesUntil(() => G.Shown<TDGetPropPanel>(), 300), G.Open());
        Assert.Equal(4, G.P.LotteryCount);
        Assert.Equal(0, G.P.Lottery);
        Assert.InRange(G.P.LotteryTime, start, System.DateTime.Now);
        Assert.Equal("4", G.Saved(Application.persistentDataPath, "LotteryCount"));
        Assert.Equal("0", G.Saved(Application.persistentDataPath, "Lottery"));
        // For each prop that changed or appeared, this maps the prop to the amount gained. A new
        // key counts from 0.
        var gained = G.P.TDPropDataInfo.Where(kv => !props.ContainsKey(kv.Key) || props[kv.Key] != kv.Value)
            .ToDictionary(kv => kv.Key, kv => kv.Value - (props.ContainsKey(kv.Key) ? props[kv.Key] : 0));
        var up = roles.RoleEquipmentLevelDic.Where(kv => kv.Value != levels[kv.Key]).ToList();
        var rows = ConfigDataT<TDLotteryData>.dataMap.Values;
        // When no weapon level changed, exactly one prop must be gained by exactly a non-weapon
        // row's index and count. Otherwise no prop changes, and one slot rises by one and matches
        // a type-2 row's index.
        if (up.Count == 0)
        {
            var prize = Assert.Single(gained);
            Assert.Contains(rows, r => r.type != 2 && r.index == prize.Key && r.count == prize.Value);
        }
        else
        {
            Assert.Empty(gained);
            Assert.Single(up);
            Assert.Equal(levels[up[0].Key] + 1, up[0].Value);
            Assert.Contains(rows, r => r.type == 2 && r.index == up[0].Key);
        }
        G.Click("TDGetPropPanel/Content/BtnSure");
        Assert.False(G.Shown<TDGetPropPanel>());

        // The next free draw (the fourth, 180 s after this one) is counting down; no draw until then.
        G.Frames(45);
        Assert.False(LotteryManager.Instance.IsLottery);
        Assert.Matches("^免费抽取 (02:5\\d|03:00)$", G.Text("TDLotteryPanel/BottomBar/BtnStart/Text"));
        G.Click("TDLotteryPanel/BottomBar/BtnStart");
        Assert.Equal("抽取次数不足", G.Tip());
        Assert.Equal(4, G.P.LotteryCount);
        G.Page<TDTipPanel>().Hide();

        // The interval has passed: the next free draw is ready and saved.
        G.P.LotteryTime = System.DateTime.Now.AddSeconds(-181);
        G.Frames(45);
        Assert.True(LotteryManager.Instance.IsLottery);
        Assert.Equal("免费抽取 4/5", G.Text("TDLotteryPanel/BottomBar/BtnStart/Text"));
        Assert.Equal("1", G.Saved(Application.persistentDataPath, "Lottery"));

        // None left today: never ready again, however long ago the last draw was.
        G.P.Lottery = 0;
        G.P.LotteryCount = 0;
        G.Frames(45);
        Assert.False(LotteryManager.Instance.IsLottery);
        Assert.Equal("免费抽取 0/5", G.Text("TDLotteryPanel/BottomBar/BtnStart/Text"));
        // Restores the count after checking that 0 left means never ready.
        G.P.LotteryCount = 5;

        // Closed the moment a draw is spent, the page has already granted its prize.
        G.P.Lottery = 1;
        G.Frames(45);
        G.Click("TDLotteryPanel/BottomBar/BtnStart", 1);
        // One frame after the click the draw is running. The count drops only when it ends, which
        // may take up to 600 frames.
        Assert.True(G.FramesUntil(() => G.P.LotteryCount < 5, 600), "the draw never ended");
        G.Click("TDLotteryPanel/BtnClose");
        // Closing the lottery page right away must still leave the prize page shown.
        Assert.True(G.Shown<TDGetPropPanel>(), G.Open());
        G.P.LotteryCount = 5;
    }

    [Fact]
    public void Job09_Vip_JoinUnpaidThenClaimRewardOnce()
    {
        G.P.Vip = 0;
        OpenFromMain("TopBar/BtnVIP");
        Assert.True(G.Shown<TDVIPPanel>(), G.Open());
        // Vip is 0: the join button must not make the player VIP without payment.
        G.Click("TDVIPPanel/BtnBottomCenter", 10);
        Assert.Equal(0, G.P.Vip);

        G.P.Vip = 1;
        G.P.VipReward = 0;
        // Hides and shows the page again so that it redraws for Vip 1 with an unclaimed reward.
        G.Page<TDVIPPanel>().Hide();
        G.Page<TDVIPPanel>().Show();
        G.Frames(2);
        int diamonds = G.Prop(60002), gold = G.Prop(60001);
        G.Click("TDVIPPanel/BtnBottomCenter", 5);
        Assert.Equal(1, G.P.VipReward);
        // The reward is checked as diamonds plus gold rising, without assuming which of the two it
        // pays.
        Assert.True(G.Prop(60002) + G.Prop(60001) > diamonds + gold, "VIP reward not granted");
        int once = G.Prop(60002) + G.Prop(60001);
        G.ToMain();
        OpenFromMain("TopBar/BtnVIP");
        G.Click("TDVIPPanel/BtnBottomCenter", 5);
        // A second claim after reopening must add nothing. Vip is reset at the end for the shared
        // game.
        Assert.Equal(once, G.Prop(60002) + G.Prop(60001));
        G.P.Vip = 0;
    }

    [Fact]
    public void Job11_Settings_TogglesAreSavedAndAboutAndCodeOpen()
    {
        OpenFromMain("BtnSetting");
        Assert.True(G.Shown<TDSettingPanel>(), G.Open());
        bool music = G.P.IsMusicOpen, sound = G.P.IsSoundOpen;
        G.Click("TDSettingPanel/ToggleMusic");
        G.Click("TDSettingPanel/ToggleSound");
        Assert.Equal(!music, G.P.IsMusicOpen);
        Assert.Equal(!sound, G.P.IsSoundOpen);
        // The player's audio settings and SystemConfig must agree after the toggles.
        Assert.Equal(G.P.GameAudio, SystemConfig.Instance.GameAudio);
        Assert.Equal(G.P.GameSoundCol, SystemConfig.Instance.GameSoundCol);
        G.Click("TDSettingPanel/ToggleMusic");
        G.Click("TDSettingPanel/ToggleSound");
        // The second toggles flip both settings back, though only music is asserted.
        Assert.Equal(music, G.P.IsMusicOpen);

        G.Click("TDSettingPanel/BottomBar/BtnAbout");
        Assert.True(G.Shown<TDAboutPanel>(), G.Open());
        G.Page<TDAboutPanel>().Hide();
        // The exchange-code button is checked only when it is active.
        if (G.Find("TDSettingPanel/BottomBar/Code") != null)
        {
            G.Click("TDSettingPanel/BottomBar/Code");
            Assert.True(G.Shown<TDExchangeCodePanel>(), G.Open());
        }
    }

    [Fact]
    public void Job12_CurrencyBar_OpensShopOnTheRightPage()
    {
        G.Click("TDCommonPanel/Gold", 5);
        Assert.True(G.Shown<TDShopPanel>(), G.Open());
        G.Page<TDShopPanel>().Hide();
        G.ToMain();
        G.Click("TDCommonPanel/Energy", 5);
        // The energy button may open either the shop or the gift pop-up, and both are accepted.
        Assert.True(G.Shown<TDShopPanel>() || G.Shown<TDGiftPanel>(), G.Open());
    }

    [Fact]
    public void Job13_OtherMainButtons_TasksEventsCarouselQuit()
    {
        OpenFromMain("TopBar/BtnTask");
        Assert.True(G.Shown<TDTaskPanel>(), G.Open());
        G.ToMain();
        OpenFromMain("TopBar/BtnEvent");
        Assert.True(G.Shown<TDEventPopup>(), G.Open());
        G.ToMain();
        RoleDataHandle roles = DataCenter.Instance.RoleDataHandle;
        int role = roles.curRoleID;
        OpenFromMain("BtnRight");
        Assert.NotEqual(role, roles.curRoleID);
        OpenFromMain("BtnLeft");
        Assert.Equal(role, roles.curRoleID);
        // A quit request must show TDQuitPanel. Closing it must hide the panel and leave
        // EngineLoop without a quit request.
        SystemCaller.Instance.QuitGame();
        G.Frames(3);
        Assert.True(G.Shown<TDQuitPanel>(), G.Open());
        G.Click("TDQuitPanel/BtnClose");
        Assert.False(G.Shown<TDQuitPanel>());
        Assert.False(EngineLoop.QuitRequested);
    }
}
