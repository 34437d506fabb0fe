// Billing (unpaid and a test's own paid answer) and the daily reward once a day and doubled for VIP.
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

    /// <summary>Gift packs reach billing through TDGiftPanel, whose item slots are prefab content a blank
    /// placeholder lacks; the main menu's pack button (PayOrder(29, 20)) reaches the same billing path.</summary>
    [Fact]
    public void Job10_Purchase_UnpaidGrantsNothingPaidGrantsOnce()
    {
        TDShopData shop = ConfigDataT<TDShopData>.dataMap[29];
        var before = Props();
        int amount = G.P.TDAmount;
        int replies = AndroidBilling.Replies.Count;
        // Screens that sell during a run pause the game first; the answer must resume it.
        TimeManager.Instance.GamePause();
        G.Click("TDMainPanel/Gift/buy", 10);
        Assert.Equal(replies + 1, AndroidBilling.Replies.Count);
        Assert.EndsWith("@" + AndroidBilling.FailedTradeId, AndroidBilling.Replies.Last());
        Assert.Equal(before, Props());
        Assert.Equal(amount, G.P.TDAmount);
        Assert.False(G.Shown<TDGetPropPanel>());
        Assert.Equal(1f, Time.timeScale);

        AndroidBilling.AnswerNextOrdersPaid(1);
        G.Click("TDMainPanel/Gift/buy", 10);
        Assert.True(G.Shown<TDGetPropPanel>(), G.Open());
        foreach (int id in shop.getItem.Keys.Union(shop.rewardItem.Keys))
        {
            int add = (shop.getItem.ContainsKey(id) ? shop.getItem[id] : 0) + (shop.rewardItem.ContainsKey(id) ? shop.rewardItem[id] : 0);
            Assert.Equal(before[id] + add, G.Prop(id));
        }
        Assert.Equal(amount + ConfigDataT<PaymentData>.dataMap[20].Price, G.P.TDAmount);

        // Granted once: the next (unpaid) order adds nothing.
        G.ToMain();
        var paid = Props();
        G.Click("TDMainPanel/Gift/buy", 10);
        Assert.EndsWith("@" + AndroidBilling.FailedTradeId, AndroidBilling.Replies.Last());
        Assert.Equal(paid, Props());
        Assert.Equal(amount + ConfigDataT<PaymentData>.dataMap[20].Price, G.P.TDAmount);
    }

    /// <summary>On a new day the daily panel opens only after GSMain's opening gift panel (a TDGiftPanel, see
    /// Job10), so it is opened directly.</summary>
    [Fact]
    public void DailyReward_NextDayDoubledForVip_OnceADay()
    {
        // A VIP on the next sign-in day, as GSMain's daily reset leaves it (SignDay + 1, not yet claimed).
        G.P.Vip = 1;
        int day = G.P.SignDay;
        G.P.SignDay = day + 1;
        Assert.False(G.P.DailyDayCheck(day + 1));

        var before = Props();
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDDailyPanel>().Show();
        G.Frames(8);
        G.Click("TDDailyPanel/BG/BtnSure");
        foreach (var kv in ConfigDataT<TDDailyData>.dataMap[day + 1].rewardItem)
        {
            Assert.Equal(before[kv.Key] + 2 * kv.Value, G.Prop(kv.Key));
        }
        Assert.Equal(DateTime.Now.Year.ToString(), G.Saved(Application.persistentDataPath, "LandGameYear"));
        Assert.Equal((day + 1).ToString(), G.Saved(Application.persistentDataPath, "SignDay"));

        G.ToMain();
        var claimed = Props();
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDDailyPanel>().Show();
        G.Frames(8);
        G.Click("TDDailyPanel/BG/BtnSure");
        Assert.Equal("今天已领取", G.Tip());
        Assert.Equal(claimed, Props());
        G.P.Vip = 0;
    }
}
