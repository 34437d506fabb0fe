// The start: does the engine's part and no more. It points the stand-in engine at its data and
// save folders, creates the start scene's GameObject with GameInterface, and drives frames while
// reading commands, one a line, from standard input.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each Frame call advances the engine by this fixed step, so 30 frames make one second of game
    /// time and the 7 frames after a click come to about 0.23 s.
    /// </summary>
    const float FrameTime = 1f / 30f;

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        // The save folder is the first argument, or "save" under the working directory; it is
        // created if absent and then passed on as a full path.
        string save = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "save");
        Directory.CreateDirectory(save);
        EngineLoop.Configure(AppContext.BaseDirectory, Path.GetFullPath(save));
        new GameObject("GameInterface").AddComponent<GameInterface>();
        // One frame runs before any command is read, so the scene has already advanced once when
        // the first command arrives.
        Frames(1);

        string line;
        // The loop ends at the end of input, or as soon as the engine reports a quit, for example
        // one frame after the quit command.
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // The line splits into at most two parts, the command word and the rest of the line;
            // for example "click Panel/BtnSure" gives "click" and "Panel/BtnSure".
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "frames": Frames(arg.Length > 0 ? int.Parse(arg) : 1); break;
                case "click": Click(arg); break;
                case "swipe": Swipe(arg); break;
                // The key name is matched to KeyCode without regard to case, so "space" and
                // "Space" are the same key; one frame then runs so the press is processed.
                case "key": EngineInput.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Frames(1); break;
                case "show": Show(); break;
                case "quit": Application.Quit(); Frames(1); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        return 0;
    }

    static void Frames(int n)
    {
        // Stops early once a quit is requested, so no frame runs after the quit.
        for (int i = 0; i < n && !EngineLoop.QuitRequested; i++) EngineLoop.Frame(FrameTime);
    }

    // The active object whose path from its root ends with the given path.
    static GameObject FindByPath(string path)
    {
        // Walks every scene root and all of its children, inactive ones included, then keeps only
        // objects active in the hierarchy. Both paths get a leading "/" before the suffix test, so
        // "Btn" matches "Panel/Btn" but not "Panel/MyBtn". The first match in traversal order
        // wins.
        return EngineLoop.SceneRoots().SelectMany(r => r.GetComponentsInChildren<Transform>(true))
            .Where(t => t.gameObject.activeInHierarchy)
            .FirstOrDefault(t => ("/" + PathOf(t)).EndsWith("/" + path))?.gameObject;
    }

    static string PathOf(Transform t)
    {
        // Builds the slash path from the root down; for example a Btn under Panel under Canvas
        // gives "Canvas/Panel/Btn".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static void Click(string path)
    {
        GameObject go = FindByPath(path);
        if (go == null) { Console.WriteLine("no active object at " + path); return; }
        EngineInput.Click(go);
        Frames(7); // a UIButton re-arms 0.2 s after a click
    }

    static void Swipe(string dir)
    {
        Vector2 from = new Vector2(Screen.width / 2, Screen.height / 2);
        // Any word other than left, right or up is taken as down.
        Vector2 step = dir == "left" ? Vector2.left : dir == "right" ? Vector2.right : dir == "up" ? Vector2.up : Vector2.down;
        // The swipe starts at the screen centre and moves 300 pixels in the chosen direction.
        EngineInput.Swipe(from, from + step * 300);
        Frames(4);
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Application.loadedLevelName + "  frame: " + Time.frameCount + "  time: " + Time.time.ToString("0.0"));
        GameState gs = GameStateManager.Instance.pCurrentGS;
        Console.WriteLine("state: " + (gs == null ? "none" : gs.GetType().Name));
        Role role = RoleService.Instance.GetRunningRole();
        if (role != null)
        {
            Console.WriteLine("role: " + role.name + " at " + role.transform.position + " " + role.pCurAnimState + "  hp " + GameData.Instance.CurHp + "/" + GameData.Instance.MaxHp + "  score " + GameData.Instance.CurScore + "  distance left " + GameData.Instance.Distance.ToString("0"));
        }
        // Lists only roots that are active themselves and carry no hide flags.
        Console.WriteLine("objects: " + string.Join(", ", EngineLoop.SceneRoots().Where(r => r.activeSelf && r.hideFlags == HideFlags.None).Select(r => r.name)));
        foreach (UIBoxBase box in UnityEngine.Object.FindObjectsOfType<UIBoxBase>().Where(b => b.gameObject.activeInHierarchy))
        {
            Console.WriteLine("panel " + box.name);
            foreach (Transform t in box.GetComponentsInChildren<Transform>().Where(x => x.gameObject.activeInHierarchy))
            {
                // Cuts the panel's own path off the front, so each line shows a path relative to
                // the panel, and the panel itself shows an empty path.
                string rel = PathOf(t).Substring(PathOf(box.transform).Length).TrimStart('/');
                Text text = t.GetComponents<Text>().FirstOrDefault(); // GetComponent would add one on a placeholder
                Image image = t.GetComponents<Image>().FirstOrDefault();
                // Text is printed in preference to an image sprite, and newlines are flattened so
                // each element stays on one output line.
                if (text != null && !string.IsNullOrEmpty(text.text)) Console.WriteLine("  " + rel + ": \"" + text.text.Replace("\n", " ") + "\"");
                else if (image != null && image.sprite != null) Console.WriteLine("  " + rel + ": [" + image.sprite.name + "]");
            }
        }
    }
}
