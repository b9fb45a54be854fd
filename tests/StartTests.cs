using System;
using System.Collections.Generic;
using System.IO;
using Fish;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Path = System.IO.Path;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class StartTests
    {
        static readonly string Cdn = Path.Combine(AppContext.BaseDirectory, "cdn");

        static List<string> Start(GameServer.Server server, string persistent)
        {
            var log = new List<string>();
            Application.logMessageReceived += (text, stack, type) => { lock (log) log.Add(type + ": " + text); };
            Application.persistentDataPath = persistent;
            Global.srvUrl = "http://127.0.0.1:" + server.HttpPort + "/";
            Global.localCdnUrl = Global.srvUrl + "cdn/";
            SceneManager.scenes["boot"] = "Global:Fish.Global";
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            return log;
        }

        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fish-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void LauncherChecksVersionDownloadsBaseAndStartsBoot()
        {
            Engine.Reset();
            using var server = GameServer.Server.Start(0, Cdn);
            server.State.GameVersion = "5.190.0";
            string persistent = NewFolder();
            var log = Start(server, persistent);

            Assert.True(Engine.RunUntil(() => Global.currentScene == "boot", 3000));
            Assert.Same(Global.inst, UnityEngine.Object.FindObjectOfType<Global>());
            Assert.Contains(log, l => l.Contains("5.190.0"));
            Assert.True(File.Exists(Path.Combine(persistent, "Sandbox", "config", "version.txt")));
        }

        [Fact]
        public void VersionReplyWithoutResultStopsTheStart()
        {
            Engine.Reset();
            using var server = GameServer.Server.Start(0, Cdn);
            server.State.SignKey = "another key";
            var log = Start(server, NewFolder());

            Engine.RunUntil(() => log.Exists(l => l.Contains("Parse game version content failed")), 3000);
            for (int i = 0; i < 30; i++) Engine.Frame(1f / 30f);

            Assert.Contains(log, l => l.StartsWith("Error: Parse game version content failed") && l.Contains("bad sign"));
            Assert.NotEqual("boot", Global.currentScene);
            Assert.Null(UnityEngine.Object.FindObjectOfType<Global>());
        }
    }
}
