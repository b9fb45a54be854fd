using System;
using System.Collections.Generic;
using System.IO;
using Fish;
using UnityEngine;
using UnityEngine.SceneManagement;
using Path = System.IO.Path;

namespace Tests
{
    /// <summary>
    /// The program as the host runs it, against the server stand-in on free loopback ports: the
    /// scene table, GameLauncher, frames, typed input, and the log.
    /// </summary>
    public sealed class Harness : IDisposable
    {
        public const float Step = 1f / 30f;
        public readonly GameServer.Server Server;
        public readonly List<string> Log = new List<string>();
        public readonly string Persistent;

        public Harness(Action<GameServer.State> setup = null)
        {
            Engine.Reset();
            // A new start: no manifest yet, and none being fetched (Reset dropped that coroutine).
            Res.ResetManifest();
            var state = new GameServer.State();
            setup?.Invoke(state);
            Server = GameServer.Server.Start(0, Path.Combine(AppContext.BaseDirectory, "cdn"), state);
            Persistent = Path.Combine(Path.GetTempPath(), "fish-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Persistent);
            Application.persistentDataPath = Persistent;
            Application.logMessageReceived += OnLog;
            Global.srvUrl = "http://127.0.0.1:" + Server.HttpPort + "/";
            SDKInterface.serviceUrl = Global.srvUrl;
            Global.localCdnUrl = Global.srvUrl + "cdn/";
            Global.privacyVersionUrl = Global.srvUrl + "agreement/ty/byVersion.json";
            Global.socketPort = Server.SocketPort;
            SceneManager.LoadTable(Path.Combine(AppContext.BaseDirectory, "Assets", "Scenes.txt"));
        }

        /// <summary>A server state read from an example state file (stubs/GameServer/examples), as
        /// ./start --state FILE reads it.</summary>
        public static Action<GameServer.State> StateFile(string example)
        {
            return s => s.Apply(Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "examples", example))));
        }

        void OnLog(string text, string stack, LogType type)
        {
            lock (Log) Log.Add(type + ": " + text);
        }

        public bool Logged(string part)
        {
            lock (Log) return Log.Exists(l => l.Contains(part));
        }

        /// <summary>Creates the first scene's object, as the host does.</summary>
        public void Launch()
        {
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
        }

        /// <summary>
        /// Logs in through the login view as a user does: agrees to the privacy tip, ticks the
        /// box and presses the guest button (the right one).
        /// </summary>
        public bool LogInAsGuest()
        {
            const string login = "Canvas/Popup/login/";
            return RunUntil(() => HostInput.Find(login + "PrivacyTip")?.activeSelf == true)
                && HostInput.Click(login + "PrivacyTip/normal/btnAgree")
                && RunUntil(() => HostInput.Find(login + "LoginView/LoginButtons").activeSelf)
                && HostInput.Click(login + "privacy/toggle")
                && HostInput.Click(login + "LoginView/LoginButtons/btnRight");
        }

        /// <summary>
        /// In the lobby after a login: the lobby's start-up popups open one after another over the
        /// lobby (for the server stand-in's players: the real-name window, the hall notice, the
        /// festival check-in, the three-day gift, the check-in), each after a reply of the server;
        /// closes each as the player does. Each round asks the server for its change notes
        /// (update_notify), whose reply comes after those of every request sent before it, and runs
        /// 30 frames more. It is done after two rounds in a row in which no popup came and nothing
        /// else was asked.
        /// </summary>
        public void CloseLobbyNotices()
        {
            bool answered = false;
            Action<object> onAnswer = _ => answered = true;
            NetCenter.Listen("update_notify", onAnswer);
            try
            {
                for (int quiet = 0, rounds = 0; quiet < 2 && rounds < 100; rounds++)
                {
                    int asked = Server.Socket.Requests.Received;
                    bool closed = false;
                    int after = 0;
                    answered = false;
                    NetSender.UpdateNotify();
                    RunUntil(() =>
                    {
                        foreach (var window in new[] { "certification", "notice", "festival_main", "3day_gift", "sign_in" })
                            if (HostInput.Find("Canvas/Popup/" + window) != null)
                            {
                                HostInput.Click("Canvas/Popup/" + window + "/anchor/btn_close");
                                closed = true;
                            }
                        return answered && ++after >= 30;
                    });
                    quiet = !closed && Server.Socket.Requests.Received == asked + 1 ? quiet + 1 : 0;
                }
            }
            finally
            {
                NetCenter.Ignore("update_notify", onAnswer);
            }
        }

        /// <summary>
        /// Presses a button of the message box (once no request's waiting mask covers it), which
        /// covers what is under it until it has gone.
        /// </summary>
        public bool CloseMessageBox(string button = "btn_ok")
        {
            return RunUntil(() => HostInput.Click("Canvas/Popup/message_box/anchor/" + button))
                && RunUntil(() => HostInput.Find("Canvas/Popup/message_box") == null);
        }

        /// <summary>A real-money purchase, as only a test makes one: the billing stand-in answers
        /// the order the action makes paid, and the server delivers it.</summary>
        public bool PayFor(Action order)
        {
            var sdk = Framework4Unity.Instance.sdkInterface;
            sdk.payAnswer = SDKInterface.PayAnswer.Paid;
            try
            {
                order();
                return RunUntil(() => sdk.paidOrders.Count > 0) && Server.DeliverPaidOrder(Me.userId, (string)sdk.paidOrders[^1]["orderId"]);
            }
            finally
            {
                sdk.payAnswer = SDKInterface.PayAnswer.Cancelled;
                sdk.paidOrders.Clear();
            }
        }

        /// <summary>Runs frames until the condition holds: at most maxFrames frames, or more while
        /// the wall clock has not yet run thirty seconds (the server's replies come in real time,
        /// which a busy machine stretches).</summary>
        public bool RunUntil(Func<bool> condition, int maxFrames = 3000)
        {
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (!Engine.RunUntil(condition, maxFrames, Step))
                if (DateTime.UtcNow > deadline)
                    return false;
            return true;
        }

        public void Frames(int n)
        {
            for (int i = 0; i < n; i++) Engine.Frame(Step);
        }

        public void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            NetMonitor.Inst.Close();
            Engine.Reset();
            Server.Dispose();
            try { Directory.Delete(Persistent, true); } catch (IOException) { }
        }
    }
}
