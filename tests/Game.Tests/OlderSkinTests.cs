// Job 20: the older skin's pages, opened through UIManager and one state-changing button clicked on each.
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
        return page;
    }

    // Each page opens; its close/back/confirm button hides it (PaymentPanel and DLPicturePanel have no button:
    // the first pauses game time while shown, the second only plays its picture).
    [Fact]
    public void Job20_OlderSkinPagesOpenAndTheirButtonsWork()
    {
        var cases = new List<Tuple<Func<UIBoxBase>, string>>
        {
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<CharacterPanel>(), "CharacterPanel/BackBtn"),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<CommonPanel>(), null),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<DLRushModPanel>(), "DLRushModPanel/BarInfo/BackBtn"),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<PassInfoPanel>(), "PassInfoPanel/BackBtn"),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<PetPanel>(), null),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<VictoryPanel>(), "VictoryPanel/CloseBtn"),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<PausePanel>(), "PausePanel/InfoList/ContinueBtn"),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<RolePackagePanel>(), "RolePackagePanel/CancelBtn"),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<DLReBornPanel>(), null),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<DLCardPanel>(), "DLCardPanel/SureBtn"),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<DLActiviyPanel>(), "DLActiviyPanel/CloseBtn"),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<DLActiviyPanel2>(), "DLActiviyPanel2/CloseBtn"),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<DLActiviyExplicationPanel>(), "DLActiviyExplicationPanel/SureBtn"),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<DLSettingPanel>(), "DLSettingPanel/Content/Close"),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<DLAboutUSPanel>(), "DLAboutUSPanel/Close"),
            Tuple.Create<Func<UIBoxBase>, string>(() => Open<CodeActivityPanel>(), "CodeActivityPanel/CloseBtn"),
        };
        var failed = new List<string>();
        foreach (var c in cases)
        {
            string name = c.Item2 ?? "";
            try
            {
                UIBoxBase page = c.Item1();
                name = page.GetType().Name;
                if (!page.pIsShow) { failed.Add(name + " did not open"); continue; }
                if (c.Item2 == null) { page.Hide(); continue; }
                G.Click(c.Item2);
                if (page.pIsShow) failed.Add(name + ": " + c.Item2 + " did not close it");
            }
            catch (Exception e)
            {
                failed.Add(name + ": " + e.GetType().Name + " " + e.Message + (Environment.GetEnvironmentVariable("H10") != null ? e.StackTrace : ""));
            }
            G.ToMain();
        }

        PaymentPanel pay = Open<PaymentPanel>();
        if (Time.timeScale != 0f) failed.Add("PaymentPanel does not pause");
        pay.Hide();
        if (Time.timeScale != 1f) failed.Add("PaymentPanel does not resume");
        if (!Open<DLPicturePanel>().pIsShow) failed.Add("DLPicturePanel did not open");
        G.ToMain();
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }
}
