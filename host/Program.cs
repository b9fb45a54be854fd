// The host: does Unity's part for the game. It fills the scene table, creates the first scene's
// object (GameLauncher), runs frames at 30 a second and takes typed commands on standard input:
//   click PATH        press the button or toggle at PATH (names from a root object, joined by "/")
//   type PATH TEXT    type TEXT into the input field at PATH and end the edit
//   frames N          run N frames (at 30 a second) before the next command
//   show [PATH]       print the object at PATH and what its components hold (no PATH: the roots)
//   quit              stop
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

static class Program
{
    const float Step = 1f / 30f;

    // The scenes: their objects and scripts (format in View.Scene).
    static readonly string[] SceneTable =
    {
        "boot=Global:Fish.Global",
        "preload=Canvas:ScenePreload",
        "login=Canvas:Fish.SceneLogin,Fish.UI;Canvas/Popup:Fish.UIPopup;Canvas/Popup/mask",
        "lobby=Canvas:Fish.SceneLobby,Fish.UI;Canvas/UI;Canvas/Popup:Fish.UIPopup;Canvas/Popup/mask",
        "game=Canvas:Fish.SceneGame,Fish.UI;Canvas/Popup:Fish.UIPopup;Canvas/Popup/mask",
        "guide=Canvas:Fish.SceneGuide,Fish.UI;Canvas/Popup:Fish.UIPopup;Canvas/Popup/mask",
    };

    static int Main(string[] args)
    {
        foreach (var line in SceneTable)
        {
            var parts = line.Split('=', 2);
            SceneManager.scenes[parts[0]] = parts[1];
        }
        var commands = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string l;
            while ((l = Console.ReadLine()) != null) commands.Add(l);
            commands.Add("quit");
        }) { IsBackground = true };
        reader.Start();

        new GameObject("GameLauncher").AddComponent<GameLauncher>();
        while (!Application.quitRequested)
        {
            if (commands.TryTake(out var command))
            {
                if (!Run(command.Trim())) break;
                continue;
            }
            Engine.Frame(Step);
            Thread.Sleep((int)(Step * 1000));
        }
        return 0;
    }

    static bool Run(string command)
    {
        if (command.Length == 0) return true;
        string verb = command.Split(' ')[0];
        string rest = command.Substring(verb.Length).Trim();
        switch (verb)
        {
            case "quit":
                return false;
            case "frames":
                int n = int.TryParse(rest, out var v) ? v : 1;
                for (int i = 0; i < n && !Application.quitRequested; i++)
                {
                    Engine.Frame(Step);
                    Thread.Sleep((int)(Step * 1000));
                }
                break;
            case "click":
                Click(rest);
                break;
            case "type":
                int space = rest.IndexOf(' ');
                TypeInto(space < 0 ? rest : rest.Substring(0, space), space < 0 ? "" : rest.Substring(space + 1));
                break;
            case "show":
                Show(rest);
                break;
            default:
                Console.WriteLine("host: unknown command " + verb);
                break;
        }
        return true;
    }

    static GameObject Find(string path)
    {
        var parts = path.Split('/', 2);
        foreach (var root in Object.FindObjectsOfType<Transform>())
        {
            if (root.parent != null || root.name != parts[0]) continue;
            var t = parts.Length == 1 ? root : root.Find(parts[1]);
            if (t != null) return t.gameObject;
        }
        Console.WriteLine("host: no object " + path);
        return null;
    }

    static void Click(string path)
    {
        var go = Find(path);
        if (go == null) return;
        foreach (var c in go.GetComponents<Component>())
        {
            var press = c.GetType().GetMethod("Press", Type.EmptyTypes);
            if (press != null)
            {
                press.Invoke(c, null);
                return;
            }
        }
        Console.WriteLine("host: nothing to click at " + path);
    }

    static void TypeInto(string path, string text)
    {
        var go = Find(path);
        if (go == null) return;
        foreach (var c in go.GetComponents<Component>())
        {
            var typeText = c.GetType().GetMethod("TypeText", new[] { typeof(string) });
            if (typeText != null)
            {
                typeText.Invoke(c, new object[] { text });
                return;
            }
        }
        Console.WriteLine("host: no input field at " + path);
    }

    static readonly string[] Shown = { "text", "isOn", "value", "interactable", "sprite", "fillAmount" };

    static void Show(string path)
    {
        if (path.Length == 0)
        {
            foreach (var t in Object.FindObjectsOfType<Transform>())
                if (t.parent == null) Console.WriteLine(t.name + (t.gameObject.activeSelf ? "" : " (inactive)"));
            return;
        }
        var go = Find(path);
        if (go != null) Show(go.transform, "");
    }

    static void Show(Transform t, string indent)
    {
        Console.WriteLine(indent + t.name + (t.gameObject.activeSelf ? "" : " (inactive)"));
        foreach (var c in t.GetComponents<Component>())
        {
            if (c is Transform) continue;
            var parts = new List<string>();
            foreach (var name in Shown)
            {
                var p = c.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (p == null || p.GetIndexParameters().Length > 0) continue;
                object v = p.GetValue(c);
                if (v is Object o) v = o == null ? "null" : o.name;
                parts.Add(name + "=" + v);
            }
            Console.WriteLine(indent + "  [" + c.GetType().Name + "] " + string.Join(" ", parts));
        }
        foreach (Transform child in t) Show(child, indent + "  ");
    }
}
