// Gift packs through TDGiftPanel and billing (unpaid, paid by the test's own call, free), and a next-day start.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class RuleTests
{
    public RuleTests()
    {
        G.ToMain();
    }

    static Dictionary<int, int> Props()
    {
        return new Dictionary<int, int>(G.P.TDPropDataInfo);
    }

    static TDGiftPanel OpenGift(TDGiftPanelData data)
    {
        TDGiftPanel page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(data);
        page.Show();
        G.Frames(2);
        return page;
    }

    /// <summary>The item slots a pack fills, "{name}x{count}", getItem then rewardItem merged.</summary>
    static string[] Slots(int id)
    {
        TDShopData shop = ConfigDataT<TDShopData>.dataMap[id];
        var items = new Dictionary<int, int>(shop.getItem);
        foreach (var kv in shop.rewardItem) items[kv.Key] = (items.ContainsKey(kv.Key) ? items[kv.Key] : 0) + kv.Value;
        return items.Select(kv => ConfigDataT<TDPropData>.dataMap[kv.Key].name + "x" + kv.Value).ToArray();
    }

    static void AssertGranted(Dictionary<int, int> before, TDShopData shop)
    {
        foreach (int id in shop.getItem.Keys.Union(shop.rewardItem.Keys))
        {
            int add = (shop.getItem.ContainsKey(id) ? shop.getItem[id] : 0) + (shop.rewardItem.ContainsKey(id) ? shop.rewardItem[id] : 0);
            Assert.Equal((before.ContainsKey(id) ? before[id] : 0) + add, G.Prop(id));
        }
    }

    /// <summary>A pack through TDGiftPanel (pack 29, the callbacks a run's screens give it): close runs the cancel
    /// action; BtnSure orders through UICommunicator.PayOrder (unpaid: nothing granted, the game resumed; paid:
    /// the items once, TDGetPropPanel, whose Sure runs the pack's get-prop action). A free pack (the garlic's)
    /// orders nothing: TDGiftPanel only shows the items, the garlic's action grants them.</summary>
    [Fact]
    public void Job10_GiftPack_UnpaidGrantsNothingPaidGrantsOnceFreeByItsAction()
    {
        TDShopData shop = ConfigDataT<TDShopData>.dataMap[29];
        var before = Props();
        int amount = G.P.TDAmount;
        int replies = AndroidBilling.Replies.Count;
        int got = 0, sure = 0, cancel = 0;
        System.Func<TDGiftPanelData> pack = () => new TDGiftPanelData(29, null, () => got++, () => sure++, () => cancel++);

        OpenGift(pack());
        Assert.Equal(Slots(29), Enumerable.Range(0, Slots(29).Length).Select(i => G.Text("TDGiftPanel/ItemList/Item" + i + "/Count")));
        Assert.Equal(shop.name, G.Text("TDGiftPanel/Name"));
        G.Click("TDGiftPanel/BtnClose", 10);
        Assert.False(G.Shown<TDGiftPanel>());
        Assert.Equal(1, cancel);
        Assert.Equal(replies, AndroidBilling.Replies.Count);

        // Screens that sell during a run pause the game first; the unpaid answer resumes it.
        TimeManager.Instance.GamePause();
        OpenGift(pack());
        G.Click("TDGiftPanel/BtnSure", 10);
        Assert.False(G.Shown<TDGiftPanel>());
        Assert.Equal(1, sure);
        Assert.Equal(replies + 1, AndroidBilling.Replies.Count);
        Assert.EndsWith("@" + AndroidBilling.FailedTradeId, AndroidBilling.Replies.Last());
        Assert.Equal(before, Props());
        Assert.Equal(amount, G.P.TDAmount);
        Assert.False(G.Shown<TDGetPropPanel>());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, got);
        // The cancel action goes only to TDPayPanel (setOrderShow); the direct order drops it.
        Assert.Equal(1, cancel);

        AndroidBilling.AnswerNextOrdersPaid(1);
        OpenGift(pack());
        G.Click("TDGiftPanel/BtnSure", 10);
        Assert.True(G.Shown<TDGetPropPanel>(), G.Open());
        AssertGranted(before, shop);
        Assert.Equal(amount + ConfigDataT<PaymentData>.dataMap[20].Price, G.P.TDAmount);
        Assert.Equal(0, got);
        G.Click("TDGetPropPanel/Content/BtnSure");
        Assert.Equal(1, got);
        Assert.False(G.Shown<TDGetPropPanel>());

        // Granted once: the next (unpaid) order, from the main menu's pack button (PayOrder(29, 20)), adds nothing.
        G.ToMain();
        var paid = Props();
        G.Click("TDMainPanel/Gift/buy", 10);
        Assert.Equal(replies + 3, AndroidBilling.Replies.Count);
        Assert.EndsWith("@" + AndroidBilling.FailedTradeId, AndroidBilling.Replies.Last());
        Assert.Equal(paid, Props());
        Assert.Equal(amount + ConfigDataT<PaymentData>.dataMap[20].Price, G.P.TDAmount);

        // A free pack: the main menu's garlic (suanzi, a script its prefab carries) on an even click count opens one of 30-32.
        G.ToMain();
        G.P.TDMainPanelGralicClickCount = 0;
        G.Click("TDMainPanel/suanzi");
        Assert.True(G.Shown<TDGiftPanel>(), G.Open());
        int id = ConfigDataT<TDShopData>.dataMap.Values.Single(s => s.name == G.Text("TDGiftPanel/Name")).id;
        Assert.InRange(id, 30, 32);
        TDShopData free = ConfigDataT<TDShopData>.dataMap[id];
        Assert.Equal(0, free.costValue);
        Assert.Null(G.Find("TDGiftPanel/BtnClose"));
        Assert.Null(G.Find("TDGiftPanel/BtnBack"));
        Assert.Equal("立即领取", G.Text("TDGiftPanel/BtnSure/Text"));
        Assert.Equal(Slots(id), Enumerable.Range(0, Slots(id).Length).Select(i => G.Text("TDGiftPanel/ItemList/Item" + i + "/Count")));
        var unclaimed = Props();
        G.Click("TDGiftPanel/BtnSure", 10);
        Assert.Equal(replies + 3, AndroidBilling.Replies.Count);
        Assert.True(G.Shown<TDGetPropPanel>(), G.Open());
        Assert.Equal(unclaimed, Props());
        // Its Sure runs the garlic's action: the items granted and shown again.
        G.Click("TDGetPropPanel/Content/BtnSure");
        AssertGranted(unclaimed, free);
        Assert.True(G.Shown<TDGetPropPanel>(), G.Open());
        G.Click("TDGetPropPanel/Content/BtnSure");
        Assert.False(G.Shown<TDGetPropPanel>());
        AssertGranted(unclaimed, free);
    }

    /// <summary>The role screen's pop-up pack chains the next one from its close: the chained pack keeps its data,
    /// and its buy orders.</summary>
    [Fact]
    public void GiftPopUp_ClosedPackChainsOneThatOrders()
    {
        G.Click("TDMainPanel/BottomBar/BtnRole", 20);
        Assert.True(G.Shown<TDGiftPanel>(), G.Open());
        G.Click("TDGiftPanel/BtnClose", 10);
        Assert.True(G.Shown<TDGiftPanel>(), "no chained pack: " + G.Open());
        int replies = AndroidBilling.Replies.Count;
        G.Click("TDGiftPanel/BtnSure", 10);
        Assert.Equal(replies + 1, AndroidBilling.Replies.Count);
    }

    /// <summary>A start on a later day than the last claim: GSMain's daily reset moves the sign-in day on (and
    /// refills the day's counts), its opening gift pack shows, and closing it opens TDDailyPanel. GSMain runs the
    /// reset when entered with no pages to reopen (as on a start): every page is closed first.</summary>
    [Fact]
    public void Job03_NextDay_GiftThenDailyPanel_DoubledForVip_OnceADay()
    {
        G.P.Vip = 1;
        int day = G.P.SignDay;
        Assert.True(day < 6 && !G.P.DailyStateCheck(day + 1), "sign-in state: day " + day);
        G.P.DailyStateAdd(day);
        System.DateTime yesterday = System.DateTime.Now.AddDays(-1);
        G.P.LandGameYear = yesterday.Year;
        G.P.LandGameDay = yesterday.DayOfYear;
        G.P.LotteryCount = 0;
        foreach (UIBoxBase b in UnityEngine.Object.FindObjectsOfType<UIBoxBase>().Where(b => b.pIsShow)) b.Hide();
        GameStateManager.Instance.ChangeGS<GSMain>();
        Assert.True(G.FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSMain && G.Shown<TDGiftPanel>(), 300), G.Open());
        G.Frames(10);
        Assert.Equal(day + 1, G.P.SignDay);
        Assert.Equal(10, G.P.LotteryCount);
        Assert.Equal((day + 1).ToString(), G.Saved(Application.persistentDataPath, "SignDay"));
        Assert.Equal(ConfigDataT<TDShopData>.dataMap[SystemCaller.Instance.MainPanelPopUpGift()].name, G.Text("TDGiftPanel/Name"));
        Assert.False(G.Shown<TDDailyPanel>());

        G.Click("TDGiftPanel/BtnClose");
        Assert.True(G.Shown<TDDailyPanel>(), G.Open());
        var before = Props();
        G.Click("TDDailyPanel/BG/BtnSure");
        Assert.True(G.Shown<TDGetPropPanel>(), G.Open());
        foreach (var kv in ConfigDataT<TDDailyData>.dataMap[day + 1].rewardItem)
        {
            Assert.Equal(before[kv.Key] + 2 * kv.Value, G.Prop(kv.Key));
        }
        Assert.True(G.P.DailyStateCheck(day + 1));
        Assert.Equal(System.DateTime.Now.DayOfYear.ToString(), G.Saved(Application.persistentDataPath, "LandGameDay"));
        Assert.Equal(System.DateTime.Now.Year.ToString(), G.Saved(Application.persistentDataPath, "LandGameYear"));

        G.ToMain();
        var claimed = Props();
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDDailyPanel>().Show();
        G.Frames(8);
        G.Click("TDDailyPanel/BG/BtnSure");
        Assert.Equal("今天已领取", G.Tip());
        Assert.Equal(claimed, Props());
        G.P.Vip = 0;
        G.P.LotteryCount = 5;
    }
}
