// The host: does Unity's part for the game. It fills the scene table (Assets/Scenes.txt), creates the first scene's
// object (GameLauncher), runs frames at 30 a second and takes typed commands on standard input:
//   click PATH        press the button or toggle at PATH (names from a root object, joined by "/")
//   type PATH TEXT    type TEXT into the input field at PATH and end the edit
//   frames N          run N frames (at 30 a second) before the next command
//   show [PATH]       print the object at PATH and what its components hold (no PATH: the roots)
//   quit              stop
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

static class Program
{
    const float Step = 1f / 30f;

    static int Main(string[] args)
    {
        SceneManager.LoadTable(System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", "Scenes.txt"));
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
        if (!HostInput.Click(path)) Console.WriteLine("host: nothing to click at " + path);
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
