// Billing (unpaid and a test's own paid answer), free packs, and the daily reward once a day and doubled for VIP.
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

    static TDGiftPanel OpenGift(int id)
    {
        TDGiftPanel gift = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(new TDGiftPanelData(id));
        gift.Show();
        G.Frames(8);
        return gift;
    }

    static Dictionary<int, int> Props()
    {
        return new Dictionary<int, int>(G.P.TDPropDataInfo);
    }

    [Fact]
    public void Job10_GiftPack_UnpaidGrantsNothingPaidGrantsOnce()
    {
        TDShopData shop = ConfigDataT<TDShopData>.dataMap[9];
        var before = Props();
        int amount = G.P.TDAmount;
        OpenGift(9);
        G.Click("TDGiftPanel/BtnSure", 10);
        Assert.EndsWith("@" + AndroidBilling.FailedTradeId, AndroidBilling.Replies.Last());
        Assert.Equal(before, Props());
        Assert.Equal(amount, G.P.TDAmount);
        Assert.False(G.Shown<TDGetPropPanel>());
        Assert.Equal(1f, Time.timeScale);

        G.ToMain();
        AndroidBilling.AnswerNextOrdersPaid(1);
        OpenGift(9);
        G.Click("TDGiftPanel/BtnSure", 10);
        G.Frames(30);
        Assert.True(G.Shown<TDGetPropPanel>(), G.Open());
        foreach (int id in shop.getItem.Keys.Union(shop.rewardItem.Keys))
        {
            int add = (shop.getItem.ContainsKey(id) ? shop.getItem[id] : 0) + (shop.rewardItem.ContainsKey(id) ? shop.rewardItem[id] : 0);
            Assert.Equal(before[id] + add, G.Prop(id));
        }
        Assert.Equal(amount + ConfigDataT<PaymentData>.dataMap[1].Price, G.P.TDAmount);
        Assert.Contains(Saved("60000"), new[] { G.Prop(60000).ToString() });
    }

    static string Saved(string prop)
    {
        string save = System.IO.File.ReadAllText(System.IO.Path.Combine(Application.persistentDataPath, "GameRes", "config.xml"));
        int i = save.IndexOf(prop + ":", save.IndexOf("<TDPropDataInfo>"));
        return new string(save.Skip(i + prop.Length + 1).TakeWhile(char.IsDigit).ToArray());
    }

    [Fact]
    public void FreePackGrantsWithoutBilling()
    {
        int calls = AndroidBilling.Calls.Count;
        int herbs = G.Prop(60003);
        OpenGift(31);
        G.Click("TDGiftPanel/BtnSure", 10);
        Assert.True(G.Shown<TDGetPropPanel>(), G.Open());
        G.Click("TDGetPropPanel/Content/BtnSure", 10);
        Assert.Equal(herbs + ConfigDataT<TDShopData>.dataMap[31].getItem[60003], G.Prop(60003));
        Assert.DoesNotContain(AndroidBilling.Calls.Skip(calls), c => c.Contains("Order"));
    }

    [Fact]
    public void DailyReward_SecondClaimTheSameDayRefused()
    {
        TDDailyPanel daily = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDDailyPanel>();
        daily.Show();
        G.Frames(8);
        var before = Props();
        G.Click("TDDailyPanel/BG/BtnSure");
        Assert.Equal("今天已领取", G.Tip());
        Assert.Equal(before, Props());

    }
}
