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
        const string Step1 = "Canvas/Popup/certification/anchor/step1/";
        const string Step2 = "Canvas/Popup/certification/anchor/step2/";

        [Fact]
        public void CertifyingByNameAndIdPaysTheRewardAndClosesTheWindow()
        {
            using var h = new Harness(s => s.Login("10001").Exp = 100);
            LogIn(h);
            EventCenter.Trigger("certification_open", 0);
            h.Frames(2);
            Assert.True(HostInput.Find(Step1 + "btn_ok").activeInHierarchy);

            HostInput.Click(Step1 + "btn_ok");
            HostInput.Type(Step1 + "name", "张三");
            HostInput.Type(Step1 + "id", "110105199003071230");
            HostInput.Click(Step1 + "btn_ok");
            Assert.Equal(2, Tips().Count(t => t == "您输入的实名信息有误，请仔细核对输入是否正确"));

            HostInput.Type(Step1 + "id", "110105199003071239");
            HostInput.Click(Step1 + "btn_ok");
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/certification") == null));
            lock (h.Log) System.Console.WriteLine(string.Join("\n", h.Log));
            Assert.True(Certificate.inst.isCertification);
        }

        [Fact]
        public void MinorIsSentBackToLoginWhenTheDaysPlayTimeIsUsed()
        {
            using var h = new Harness(s => s.Login("10001").Exp = 100);
            LogIn(h);
            EventCenter.Trigger("certification_open", 0);
            h.Frames(2);
            HostInput.Type(Step1 + "name", "李小明");
            HostInput.Type(Step1 + "id", IdCard(DateTime.Today.AddYears(-12)));
            HostInput.Click(Step1 + "btn_ok");
            Assert.True(h.RunUntil(() => Me.authenAge == 12));
            Assert.True(Certificate.inst.isCertification);
            Assert.Equal(5400, Certificate.leftTime);

            // An hour and a half of play today: the SDK's next check finds the limit reached.
            SdkAccounts.Update(Me.userId, r => r["dayStart"] = (long)r["dayStart"] - 5400);
            Assert.True(Engine.RunUntil(() => HostInput.Find("Canvas/Popup/auth_limit_tip1") != null, 400, 1f));
            Assert.True(HostInput.Find("Canvas/Popup/auth_limit_tip1/anchor/adult_limit").activeSelf);
            Assert.Equal(30004, Certificate.inst.loginLimitCode);

            HostInput.Click("Canvas/Popup/auth_limit_tip1/anchor/adult_limit/btn_exit");
            Assert.True(h.RunUntil(() => h.Log.Count(l => l.Contains("Scene loaded: login")) == 2));
            Assert.False(NetMonitor.Inst.IsConnected);
        }

        /// <summary>An 18-digit ID number of someone born on that day, with its check character.</summary>
        static string IdCard(DateTime born)
        {
            string body = "110105" + born.ToString("yyyyMMdd") + "123";
            int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            return body + "10X98765432"[body.Select((c, i) => (c - '0') * weights[i]).Sum() % 11];
        }

        static List<string> Tips()
        {
            return UnityEngine.Object.FindObjectsOfType<MessageTip>().Select(t => t.textTips.text).ToList();
        }

        /// <summary>Starts the program and signs in as this device's guest from the login view, to the lobby.</summary>
        static void LogIn(Harness h)
        {
            const string V = "Canvas/Popup/login/";
            Me.ForceLogout();
            h.Launch();
            Assert.True(h.RunUntil(() => HostInput.Find(V + "PrivacyTip") != null));
            HostInput.Click(V + "PrivacyTip/normal/btnAgree");
            Assert.True(h.RunUntil(() => HostInput.Find(V + "LoginView/LoginButtons").activeSelf));
            HostInput.Click(V + "privacy/toggle");
            HostInput.Click(V + "LoginView/LoginButtons/btnRight");
            Assert.True(h.RunUntil(() => h.Logged("Scene loaded: lobby")));
            h.Frames(2);
        }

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
