// Jobs 1-3 and the guide on a new save: fresh games, the host run as a child process on its own save folder.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Each test starts its own host process on a new save folder, so no state is shared with the
/// in-process game or with the other tests here. Every assertion reads either the host's printed
/// dumps or its saved config.xml.
/// </summary>
public class HostTests
{
    /// <summary>
    /// Returns the quoted value printed after `element: ` in the output, or null when it is absent.
    /// The last match wins, so with several show dumps the latest one counts: `Gold/Text: "0"`
    /// followed later by `Gold/Text: "500"` gives "500".
    /// </summary>
    static string Shown(string output, string element)
    {
        Match m = Regex.Matches(output, Regex.Escape(element) + ": \"([^\"]*)\"").Cast<Match>().LastOrDefault();
        return m == null ? null : m.Groups[1].Value;
    }

    /// <summary>
    /// The saved props are `id:count` pairs joined by `|`. The match is anchored at the start or
    /// after a pipe, so an id cannot match inside a longer id. With "60000:30|60001:500" and id
    /// 60001 the result is "500". An absent id gives "", since a failed match has empty groups.
    /// </summary>
    static string SavedProp(string save, int id)
    {
        return Regex.Match(G.Saved(save, "TDPropDataInfo"), "(^|\\|)" + id + ":(-?\\d+)").Groups[2].Value;
    }

    /// <summary>
    /// Reads the role's x position from the first `role: &lt;name&gt; at (x,` in a dump, parsed
    /// with the invariant culture. For example, "role: R at (-1.5, 0, 2)" gives -1.5.
    /// </summary>
    static float RoleX(string show)
    {
        Match m = Regex.Match(show, @"role: \S+ at \((-?[\d.]+),");
        Assert.True(m.Success, "no role in: " + show);
        return float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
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
        // The start-up gift pop-up (pack 25) stands over it, the loading page is gone, and nothing threw.
        Assert.Contains("panel TDGiftPanel", output);
        Assert.DoesNotContain("panel TDLoadingPanel", output);
        Assert.DoesNotContain("Exception", output);
        // Each currency label must equal its saved count, whatever the new save starts with. This
        // ties the display to the save without fixing a value.
        Assert.Equal(SavedProp(save, 60000), Shown(output, "Energy/Text"));
        Assert.Equal(SavedProp(save, 60001), Shown(output, "Gold/Text"));
        Assert.Equal(SavedProp(save, 60002), Shown(output, "Diamond/Text"));
    }

    [Fact]
    public void Job03_DailySignIn_SevenDaysClaimedOnceAndSaved()
    {
        string save = G.NewSave();
        string output = G.Host(save, "frames 60", "show", "click TDDailyPanel/BG/BtnSure", "frames 10", "show");
        // This is the index of the second "state:", where the second show dump starts, so `before`
        // holds the first dump and `after` holds the second.
        int first = output.IndexOf("state:", output.IndexOf("state:") + 1);
        string before = output.Substring(0, first), after = output.Substring(first);
        Assert.Contains("panel TDDailyPanel", before);
        // Six day items with a count sit in ItemView, and the seventh day has its own view.
        Assert.Equal(6, Regex.Matches(before, @"BG/ItemView/Item0\d/count").Count);
        Assert.Contains("BG/Day7ItemView", before);
        Assert.Contains("panel TDGetPropPanel", after);
        Assert.Equal("500", Shown(after, "Gold/Text"));
        Assert.Equal("500", SavedProp(save, 60001));
        // The claim on a new save leaves 500 gold shown and saved, and marks the sign-in as done
        // in the save.
        Assert.Equal("1", G.Saved(save, "DailyRegistration"));
    }

    [Fact]
    public void Job02_SaveAndLoad_ANewStartReadsTheSave()
    {
        string save = G.NewSave();
        // The first run claims the sign-in, closes the reward, switches role with BtnRight and
        // quits. The second run below reads the same folder.
        G.Host(save, "frames 60", "click TDDailyPanel/BG/BtnSure", "frames 10", "click TDGetPropPanel/Content/BtnSure",
            "click TDMainPanel/BtnRight", "frames 5");
        string role = G.Saved(save, "curRoleID");
        string output = G.Host(save, "frames 60", "show");
        Assert.Equal("500", Shown(output, "Gold/Text"));
        // The sign-in was claimed in the earlier run, so the new start must not offer it again.
        Assert.DoesNotContain("panel TDDailyPanel", output);
        Assert.Equal("500", SavedProp(save, 60001));
        Assert.Equal(role, G.Saved(save, "curRoleID"));
        Assert.Equal("8", G.Saved(save, "MaxPassCount"));
    }

    [Fact]
    public void Job13_Guide_OnANewSaveHoldsControlUntilClicked()
    {
        string save = G.NewSave();
        string output = G.Host(save, "frames 60", "click TDDailyPanel/BG/BtnSure", "frames 10", "click TDGetPropPanel/Content/BtnSure",
            "click BottomBar/BtnNormal", "frames 10", "click PassScrollView/Content/LevelItemEX05", "frames 10",
            "click TDPassSelectPanel/BeginBtn", "frames 150", "show",
            "swipe left", "frames 10", "show", "click TDGuidePanel/BtnMask", "swipe left", "frames 10", "show");
        // A locked level is refused before the tutorial (pass 0, no tile) is played: a tip, no throw.
        Assert.DoesNotContain("Exception", output);
        // Splitting on "scene:" leaves the text before the first dump in shows[0]. The three
        // dumps, taken after the game starts, after the first swipe and after the guide click plus
        // the second swipe, land in shows[1] to shows[3].
        string[] shows = output.Split(new[] { "scene:" }, System.StringSplitOptions.None);
        Assert.Contains("state: GSGame", shows[1]);
        Assert.Contains("panel TDGuidePanel", shows[1]);
        // No control while the guide shows; its click gives it back.
        Assert.Equal(RoleX(shows[1]), RoleX(shows[2]));
        Assert.DoesNotContain("panel TDGuidePanel", shows[3]);
        // A left swipe must lower the role's x once the guide is gone.
        Assert.True(RoleX(shows[3]) < RoleX(shows[2]), "a left swipe after the guide did not change lane");
    }
}
