// The host: does Unity's part for the game. It fills the scene table (Assets/Scenes.txt), creates the first scene's
// object (GameLauncher, or the "preload" scene), runs frames at 30 a second and takes typed commands on standard input:
//   click PATH        press the button or toggle at PATH (names from a root object, joined by "/")
//   type PATH TEXT    type TEXT into the input field at PATH and end the edit
//   frames N          run N frames (at 30 a second) before the next command
//   show [PATH]       print the object at PATH and what its components hold (no PATH: the roots)
//   quit              stop
// Options (./start hands these to the host, the rest to the server stand-in):
//   --preload         the first scene is "preload" (ScenePreload) instead of GameLauncher's
//   --platform NAME   the player settings' platform (e.g. WindowsPlayer, for the PC build)
//   --set KEY=VALUE   a game setting (Resources/settings) for this run
//   --phone NUMBER    the device's phone number (the SDK stand-in's one-tap sign-in)
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

static class Program
{
    const float Step = 1f / 30f;

    static int Main(string[] args)
    {
        SceneManager.LoadTable(System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", "Scenes.txt"));
        bool preload = false;
        for (int i = 0; i < args.Length; i++)
        {
            string next = i + 1 < args.Length ? args[i + 1] : null;
            int eq = next == null ? -1 : next.IndexOf('=');
            if (args[i] == "--preload") preload = true;
            else if (args[i] == "--platform" && Enum.TryParse(next, out RuntimePlatform platform)) { Application.platform = platform; i++; }
            else if (args[i] == "--set" && eq > 0) { Fish.Global.Apply(new JObject { [next.Substring(0, eq)] = next.Substring(eq + 1) }); i++; }
            else if (args[i] == "--phone" && next != null) { Fish.SDKInterface.devicePhone = next; i++; }
            else
            {
                Console.Error.WriteLine("usage: Host [--preload] [--platform NAME] [--set KEY=VALUE]... [--phone NUMBER]");
                return 2;
            }
        }
        Fish.SDKInterface.serviceUrl = Fish.Global.srvUrl;
        var commands = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string l;
            while ((l = Console.ReadLine()) != null) commands.Add(l);
            commands.Add("quit");
        }) { IsBackground = true };
        reader.Start();

        if (preload) SceneManager.LoadScene("preload");
        else new GameObject("GameLauncher").AddComponent<GameLauncher>();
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
            case "pause":
            case "resume":
                Engine.ApplicationPause(verb == "pause");
                break;
            default:
                Console.WriteLine("host: unknown command " + verb);
                break;
        }
        return true;
    }

    static void Click(string path)
    {
        if (!HostInput.Click(path)) Console.WriteLine("host: no click reached " + path);
    }

    static void TypeInto(string path, string text)
    {
        if (!HostInput.Type(path, text)) Console.WriteLine("host: no input field at " + path);
    }

    static void Show(string path)
    {
        string text = HostInput.Describe(path);
        Console.Write(text.Length > 0 ? text : "host: no object " + path + "\n");
    }
}
