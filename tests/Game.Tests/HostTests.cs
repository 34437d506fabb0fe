// Jobs 1-3 and the guide on a new save: fresh games, the host run as a child process on its own save folder.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class HostTests
{
    static string Shown(string output, string element)
    {
        Match m = Regex.Matches(output, Regex.Escape(element) + ": \"([^\"]*)\"").Cast<Match>().LastOrDefault();
        return m == null ? null : m.Groups[1].Value;
    }

    static string SavedProp(string save, int id)
    {
        return Regex.Match(G.Saved(save, "TDPropDataInfo"), "(^|\\|)" + id + ":(-?\\d+)").Groups[2].Value;
    }

    [Fact]
    public void Job01_StartUp_ReachesMainMenuWithSavedCurrencies()
    {
        string save = G.NewSave();
        string output = G.Host(save, "frames 60", "show");
        Assert.Contains("scene: MainScreen", output);
        Assert.Contains("state: GSMain", output);
        Assert.Contains("panel TDMainPanel", output);
        Assert.Contains("panel TDCommonPanel", output);
        Assert.Equal(SavedProp(save, 60000), Shown(output, "Energy/Text"));
        Assert.Equal(SavedProp(save, 60001), Shown(output, "Gold/Text"));
        Assert.Equal(SavedProp(save, 60002), Shown(output, "Diamond/Text"));
    }

    [Fact]
    public void Job03_DailySignIn_SevenDaysClaimedOnceAndSaved()
    {
        string save = G.NewSave();
        string output = G.Host(save, "frames 60", "show", "click TDDailyPanel/BG/BtnSure", "frames 10", "show");
        int first = output.IndexOf("state:", output.IndexOf("state:") + 1);
        string before = output.Substring(0, first), after = output.Substring(first);
        Assert.Contains("panel TDDailyPanel", before);
        Assert.Equal(6, Regex.Matches(before, @"BG/ItemView/Item0\d/count").Count);
        Assert.Contains("BG/Day7ItemView", before);
        Assert.Contains("panel TDGetPropPanel", after);
        Assert.Equal("500", Shown(after, "Gold/Text"));
        Assert.Equal("500", SavedProp(save, 60001));
        Assert.Equal("1", G.Saved(save, "DailyRegistration"));
    }

    [Fact]
    public void Job02_SaveAndLoad_ANewStartReadsTheSave()
    {
        string save = G.NewSave();
        G.Host(save, "frames 60", "click TDDailyPanel/BG/BtnSure", "frames 10", "click TDGetPropPanel/Content/BtnSure",
            "click TDMainPanel/BtnRight", "frames 5");
        string role = G.Saved(save, "curRoleID");
        string output = G.Host(save, "frames 60", "show");
        Assert.Equal("500", Shown(output, "Gold/Text"));
        Assert.DoesNotContain("panel TDDailyPanel", output);
        Assert.Equal("500", SavedProp(save, 60001));
        Assert.Equal(role, G.Saved(save, "curRoleID"));
        Assert.Equal("8", G.Saved(save, "MaxPassCount"));
    }

    [Fact]
    public void Job13_Guide_ShownOnANewSave()
    {
        string save = G.NewSave();
        string output = G.Host(save, "frames 60", "click TDDailyPanel/BG/BtnSure", "frames 10", "click TDGetPropPanel/Content/BtnSure",
            "click BottomBar/BtnNormal", "frames 10", "click TDPassSelectPanel/BeginBtn", "frames 60", "show");
        Assert.Contains("state: GSGame", output);
        Assert.Contains("panel TDGuidePanel", output);
    }

    [Fact]
    public void DailyReward_NextDayClaimedAgain_DoubledForVip()
    {
        string save = G.NewSave();
        G.Host(save, "frames 60", "click TDDailyPanel/BG/BtnSure", "frames 10");
        // The test's own setup: the last claim a year ago, and a VIP member.
        string file = System.IO.Path.Combine(save, "GameRes", "config.xml");
        string xml = System.IO.File.ReadAllText(file);
        xml = Regex.Replace(xml, "<LandGameYear>\\d+</LandGameYear>", "<LandGameYear>" + (System.DateTime.Now.Year - 1) + "</LandGameYear>");
        xml = Regex.Replace(xml, "<Vip>\\d+</Vip>", "<Vip>1</Vip>");
        System.IO.File.WriteAllText(file, xml);
        var before = ConfigDataT<TDDailyData>.dataMap[1].rewardItem.Keys.ToDictionary(k => k, k => int.Parse(SavedProp(save, k)));

        string output = G.Host(save, "frames 60", "show", "click TDDailyPanel/BG/BtnSure", "frames 10");
        Assert.Contains("panel TDDailyPanel", output);
        Assert.Equal("1", G.Saved(save, "SignDay"));
        foreach (var kv in ConfigDataT<TDDailyData>.dataMap[1].rewardItem)
        {
            Assert.Equal(before[kv.Key] + 2 * kv.Value, int.Parse(SavedProp(save, kv.Key)));
        }
        Assert.Equal(System.DateTime.Now.Year.ToString(), G.Saved(save, "LandGameYear"));
    }
}
