using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Path = System.IO.Path;

namespace Tests
{
    /// <summary>
    /// Real-name certification, phone binding, anti-addiction limits, rating, and the resource
    /// downloads (preload, Res groups, PatchDownloaderMgr).
    /// </summary>
    public class CertTests
    {
        // ---- resources

        [Fact]
        public void PreloadSyncsTheNewerFilesOfTheCdnThenBoots()
        {
            using var h = new Harness();
            using var cdn = new TempCdn(root =>
            {
                File.AppendAllText(Path.Combine(root, "config", "loading_tips.txt"), "login\tnew tip\n");
                File.AppendAllText(Path.Combine(root, "ui_rating", "rating.prefab"), "\n");
            });
            Res.ResetManifest();

            SceneManager.LoadScene("preload");
            Assert.True(h.RunUntil(() => h.Logged("Scene loaded: login")));

            foreach (var file in new[] { "config/loading_tips.txt", "ui_rating/rating.prefab", "ui_rating/rating_main.prefab" })
                Assert.Equal(File.ReadAllBytes(Path.Combine(cdn.Root, file)), File.ReadAllBytes(Path.Combine(h.Persistent, Global.cdnVer, file)));
        }

        [Fact]
        public void PreloadRetriesALobbyFileTheCdnLostUntilItIsBack()
        {
            using var h = new Harness();
            using var cdn = new TempCdn(root =>
            {
                File.AppendAllText(Path.Combine(root, "config", "loading_tips.txt"), "login\tnew tip\n");
                File.AppendAllText(Path.Combine(root, "ui_rating", "rating.prefab"), "\n");
            });
            Res.ResetManifest();
            string file = Path.Combine(cdn.Root, "ui_rating", "rating.prefab");

            SceneManager.LoadScene("preload");
            Assert.True(h.RunUntil(() => h.Logged("sync manifest return True")));
            File.Move(file, file + ".away");
            Assert.True(h.RunUntil(() => h.Log.Count(l => l.Contains("sync of lobby failed, retrying")) >= 2));
            Assert.False(h.Logged("Scene loaded: boot"));

            File.Move(file + ".away", file);
            Assert.True(h.RunUntil(() => h.Logged("Scene loaded: login")));
        }

        [Fact]
        public void PatchDownloaderTellsTheSizeThenDownloadsTheGroup()
        {
            using var h = new Harness();
            h.Launch();
            Assert.True(h.RunUntil(() => h.Logged("Scene loaded: login")));
            var files = ((JArray)h.Server.Cdn.BuildManifest(1)["files"]).Cast<JObject>().ToList();
            long lobby = files.Where(f => (string)f["group"] == "lobby").Sum(f => (long)f["size"]);
            long notBase = files.Where(f => (string)f["group"] != "base").Sum(f => (long)f["size"]);
            var mgr = PatchDownloaderMgr.Instance;

            Assert.True(lobby > 0);
            Assert.Equal(lobby, mgr.GetPatchDownloadTotalSize(new[] { "lobby" }));
            Assert.Equal(notBase, mgr.GetNeedDownloadTotalSize());

            var progress = new List<float>();
            bool? done = null;
            Assert.Equal(lobby, mgr.BeginPatchDownload(new[] { "lobby" }, progress.Add, ok => done = ok));
            Assert.True(h.RunUntil(() => done != null));

            Assert.True(done);
            Assert.Equal(1f, progress.Last());
            Assert.True(File.Exists(Path.Combine(h.Persistent, "Sandbox", "ui_certification", "certification.prefab")));
            Assert.Equal(0, mgr.GetPatchDownloadTotalSize(new[] { "lobby" }));
        }

        [Fact]
        public void PatchDownloaderRetriesAMissingFileWithoutGivingUp()
        {
            using var h = new Harness();
            using var cdn = new TempCdn(null);
            h.Launch();
            Assert.True(h.RunUntil(() => h.Logged("Scene loaded: login")));
            string file = Path.Combine(cdn.Root, "ui_certification", "certification.prefab");
            File.Move(file, file + ".away");

            bool? done = null;
            PatchDownloaderMgr.Instance.BeginPatchDownload(new[] { "lobby" }, null, ok => done = ok);
            Assert.True(h.RunUntil(() => h.Logged("try again (3)")));
            Assert.Null(done);

            File.Move(file + ".away", file);
            Assert.True(h.RunUntil(() => done != null));
            Assert.True(done);
        }

        /// <summary>
        /// A CDN of its own for a test: a copy of the served one, changed by the test, served by a
        /// second server stand-in that Global.localCdnUrl points at.
        /// </summary>
        sealed class TempCdn : IDisposable
        {
            public readonly string Root = Path.Combine(Path.GetTempPath(), "fish-cdn-" + Guid.NewGuid().ToString("N"));
            readonly GameServer.Server server;

            public TempCdn(Action<string> change)
            {
                string from = Path.Combine(AppContext.BaseDirectory, "cdn");
                foreach (var f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                {
                    string to = Path.Combine(Root, Path.GetRelativePath(from, f));
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    File.Copy(f, to);
                }
                change?.Invoke(Root);
                server = GameServer.Server.Start(0, Root);
                Global.localCdnUrl = "http://127.0.0.1:" + server.HttpPort + "/cdn/";
            }

            public void Dispose()
            {
                server.Dispose();
                Directory.Delete(Root, true);
            }
        }
    }
}
