/*
 * Runs the game's start through the launcher: a version check and base download that reach boot, a
 * start from the preload scene to the lobby, and a version reply with a bad sign that stops before
 * Global exists. Test parallelization is turned off for the whole assembly, so tests share the
 * game's static state one at a time.
 */
using System.IO;
using Fish;
using UnityEngine.SceneManagement;
using Xunit;
using Path = System.IO.Path;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void LauncherChecksVersionDownloadsBaseAndStartsBoot()
        {
            // The version set on the server must show up in the log.
            using var h = new Harness(s => s.GameVersion = "5.190.0");
            h.Launch();

            Assert.True(h.RunUntil(() => Global.inst != null && h.Logged("boot: ")));
            Assert.True(h.Logged("5.190.0"));
            Assert.True(File.Exists(Path.Combine(h.Persistent, "Sandbox", "config", "version.txt")));
        }

        [Fact]
        public void StartFromThePreloadSceneReachesTheLobby()
        {
            Me.ForceLogout();
            using var h = new Harness(s => s.Login("10001").Exp = 100);
            SceneManager.LoadScene("preload");

            Assert.True(h.LogInAsGuest());
            Assert.True(h.RunUntil(() => Global.currentScene == "lobby"));
            Assert.True(h.Logged("sync manifest return True"));
        }

        [Fact]
        public void VersionReplyWithoutResultStopsTheStart()
        {
            // A different sign key makes the version reply fail its sign check.
            using var h = new Harness(s => s.SignKey = "another key");
            h.Launch();

            h.RunUntil(() => h.Logged("Parse game version content failed"));
            // Extra frames after the failure show boot is never reached.
            h.Frames(30);

            Assert.Contains(h.Log, l => l.StartsWith("Error: Parse game version content failed") && l.Contains("bad sign"));
            Assert.False(h.Logged("boot: "));
            Assert.Null(UnityEngine.Object.FindObjectOfType<Global>());
        }
    }
}
