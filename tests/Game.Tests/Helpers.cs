// Helpers: the one started game shared by in-process tests, clicks by path, and the host as a child process.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}

/// <summary>Starts the game once, as the host does, and brings it to the main menu.</summary>
public class GameFixture
{
    public readonly string Save = Path.Combine(Path.GetTempPath(), "h9-tests-" + Guid.NewGuid().ToString("N"));

    public GameFixture()
    {
        EngineLoop.Configure(AppContext.BaseDirectory, Save);
        new GameObject("GameInterface").AddComponent<GameInterface>();
        G.FramesUntil(() => G.Shown<TDDailyPanel>(), 300);
        G.Frames(30);
        G.Click("TDDailyPanel/BG/BtnSure");
        // A returning player: the first-run guide is done (a new save's guide is tested through the host).
        G.P.TDGuideStep = 3;
        G.ToMain();
    }
}

public static class G
{
    public static PlayerData P { get { return DataCenter.Instance.PlayerData; } }

    public static int Prop(int id)
    {
        int n;
        return P.TDPropDataInfo.TryGetValue(id, out n) ? n : 0;
    }

    /// <summary>The test's own progress: the tutorial pass played, passes below `unlocked` cleared with 3 stars,
    /// `unlocked` open and chosen, the rest locked.</summary>
    public static void Progress(int unlocked)
    {
        PassDataHandle pass = DataCenter.Instance.PassData;
        pass.PassInfo[0] = 3;
        for (int i = 1; i <= pass.MaxPassCount; i++) pass.PassInfo[i] = i < unlocked ? 3 : i == unlocked ? 0 : -1;
        pass.curUnlockPass = unlocked;
        pass.curGamePass = unlocked;
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) EngineLoop.Frame(1f / 30f);
    }

    public static bool FramesUntil(Func<bool> done, int max)
    {
        for (int i = 0; i < max && !done(); i++) EngineLoop.Frame(1f / 30f);
        return done();
    }

    public static GameObject Find(string path)
    {
        return EngineLoop.SceneRoots().SelectMany(r => r.GetComponentsInChildren<Transform>(true))
            .Where(t => t.gameObject.activeInHierarchy)
            .FirstOrDefault(t => Matches("/" + PathOf(t), path))?.gameObject;
    }

    // "A/.../B": B under A at any depth; otherwise the path's end.
    static bool Matches(string full, string path)
    {
        int i = path.IndexOf("/.../");
        if (i < 0) return full.EndsWith("/" + path);
        return full.EndsWith("/" + path.Substring(i + 5)) && full.Contains("/" + path.Substring(0, i) + "/");
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>Clicks the active object at the path (fails when there is none); buttons re-arm after 0.2 s.</summary>
    public static void Click(string path, int frames = 8)
    {
        GameObject go = Find(path);
        Assert.True(go != null, "no active object at " + path + "; open: " + Open());
        EngineInput.Click(go);
        Frames(frames);
    }

    public static void Swipe(Vector2 dir)
    {
        Vector2 from = new Vector2(Screen.width / 2, Screen.height / 2);
        EngineInput.Swipe(from, from + dir * 300);
        Frames(4);
    }

    public static T Page<T>() where T : UIBoxBase
    {
        return UIManager.Instance.GetUIPage<T>();
    }

    public static bool Shown<T>() where T : UIBoxBase
    {
        T p = Page<T>();
        return p != null && p.pIsShow && p.gameObject.activeInHierarchy;
    }

    /// <summary>The open panels, for failure messages.</summary>
    public static string Open()
    {
        GameState gs = GameStateManager.Instance.pCurrentGS;
        return (gs == null ? "none" : gs.GetType().Name) + ": " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<UIBoxBase>()
            .Where(b => b.gameObject.activeInHierarchy && b.pIsShow).Select(b => b.GetType().Name));
    }

    public static string Text(string path)
    {
        GameObject go = Find(path);
        Assert.True(go != null, "no active object at " + path + "; open: " + Open());
        return go.GetComponent<UnityEngine.UI.Text>().text;
    }

    /// <summary>The text of the open tip, or null.</summary>
    public static string Tip()
    {
        return Shown<TDTipPanel>() ? string.Join(" ", Page<TDTipPanel>().GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text)).Trim() : null;
    }

    /// <summary>Back to the main menu with every other panel closed and the clock running.</summary>
    public static void ToMain()
    {
        Time.timeScale = 1f;
        Frames(60);
        if (!(GameStateManager.Instance.pCurrentGS is GSMain))
        {
            ReloadMain();
        }
        if (Shown<TDDailyPanel>()) Click("TDDailyPanel/BG/BtnBack");
        foreach (UIBoxBase b in UnityEngine.Object.FindObjectsOfType<UIBoxBase>().Where(b => b.pIsShow))
        {
            // A page whose hide throws is that page's test's fault; the next test still starts clean.
            try { if (!(b is TDMainPanel || b is TDCommonPanel)) b.Hide(); } catch (Exception) { }
        }
        Frames(2);
        if (!Shown<TDMainPanel>()) Page<TDMainPanel>().Show();
        Frames(2);
    }

    /// <summary>Enters GSMain again (through GSLoading, as the game does) and waits for its main menu. From a run
    /// it leaves as the run's back buttons do (TDPausPanel BackMap: JumpToUI(TDMainPanel)); else GSMain would
    /// reopen the panels open when it was left (TDPassSelectPanel, whose OnShow opens its gift pop-up).</summary>
    public static void ReloadMain()
    {
        if (!(GameStateManager.Instance.pCurrentGS is GSMain)) GSMain.JumpToUI(typeof(TDMainPanel));
        GameStateManager.Instance.ChangeGS<GSMain>();
        FramesUntil(() => GameStateManager.Instance.pCurrentGS is GSMain && Shown<TDMainPanel>(), 300);
        Frames(30);
    }

    /// <summary>Runs the host on its own save folder with the given commands; returns what it printed, its error
    /// output (logs and exceptions) last.</summary>
    public static string Host(string save, params string[] commands)
    {
        string cfg = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
        DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory);
        while (d != null && !File.Exists(Path.Combine(d.FullName, "Game.sln"))) d = d.Parent;
        string dll = Path.Combine(d.FullName, "host", "bin", cfg, "net10.0", "Host.dll");
        Assert.True(File.Exists(dll), "host not built: " + dll);
        ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + dll + "\" \"" + save + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
        };
        using (Process p = Process.Start(psi))
        {
            System.Text.StringBuilder errors = new System.Text.StringBuilder();
            p.ErrorDataReceived += (s, e) => { lock (errors) errors.AppendLine(e.Data); };
            p.BeginErrorReadLine();
            p.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(60000), "host did not end");
            // The wait without a timeout also lets the error output be read to its end.
            p.WaitForExit();
            lock (errors) return output + errors;
        }
    }

    public static string NewSave()
    {
        return Path.Combine(Path.GetTempPath(), "h9-host-" + Guid.NewGuid().ToString("N"));
    }

    /// <summary>The value of a saved field in the host's save file.</summary>
    public static string Saved(string save, string field)
    {
        string xml = File.ReadAllText(Path.Combine(save, "GameRes", "config.xml"));
        int i = xml.IndexOf("<" + field + ">");
        if (i < 0) return null;
        i += field.Length + 2;
        return xml.Substring(i, xml.IndexOf("</" + field + ">", i) - i);
    }
}
