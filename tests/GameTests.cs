using System;
using System.Linq;
using System.Threading;
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Inside a room (issue 8): firing and catching, the gun multiple, skills, chat, the lottery
    /// and the mini game, and the rules they rest on.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// Start → login → the game scene of room 28001. The login goes through the program's own
        /// code as LoginUI does it (the SDK's guest sign-in, SDK.GetConn, NetMonitor.Connect; the
        /// login view is not there yet), then Logic.EnterRoom as LobbyModeNew's room button does.
        /// </summary>
        static void EnterRoom(Harness h, int roomId = 28001)
        {
            h.Launch();
            Assert.True(h.RunUntil(() => Global.currentScene == "login"));
            bool finished = false;
            Action<object[]> onLogin = arr =>
            {
                var args = (JObject)arr[0];
                Me.userId = (int)args["userId"];
                Global.token = (string)args["token"];
                SDK.GetConn((code, json) =>
                {
                    var body = JObject.Parse(json);
                    NetMonitor.Inst.Connect((string)body["ip"], (int)body["port"]);
                });
            };
            Action<object[]> onFinish = arr => finished = true;
            EventCenter.Listen("login_success_ret", onLogin);
            EventCenter.Listen("login_finish", onFinish);
            try
            {
                Framework4Unity.Instance.sdkInterface.loginByType("tyGuest");
                Assert.True(h.RunUntil(() => finished));
            }
            finally
            {
                EventCenter.Ignore("login_success_ret", onLogin);
                EventCenter.Ignore("login_finish", onFinish);
            }
            Logic.EnterRoom(roomId);
            Assert.True(h.RunUntil(() => Game.playing && DockManager.inst != null && GameObject.Find("Canvas/loading") == null));
        }

        /// <summary>Frames until the condition holds; fish swim on the wall clock, so each frame
        /// also lets a little real time pass (at most about 15 s).</summary>
        static bool Wait(Harness h, Func<bool> condition)
        {
            return h.RunUntil(() =>
            {
                Thread.Sleep(5);
                return condition();
            }, 3000);
        }

        /// <summary>A live fish well inside the screen, or null.</summary>
        static FishView FishOnScreen()
        {
            foreach (FishView f in GameView.inst.GetComponentsInChildren<FishView>())
            {
                Vector2 ui = GameView.inst.GetFishPosUI(f.fishId);
                if (GameView.inst.GetFishByFishId(f.fishId) == f
                    && Mathf.Abs(ui.x) < Position.halfUIWidth - 80 && Mathf.Abs(ui.y) < Position.halfUIHeight - 80)
                    return f;
            }
            return null;
        }

        /// <summary>Puts the pointer on a point of UI space.</summary>
        static void Aim(Vector2 ui)
        {
            Input.mousePosition = new Vector3((ui.x / Position.uiWidth + 0.5f) * Screen.width, (ui.y / Position.uiHeight + 0.5f) * Screen.height, 0);
        }

        /// <summary>The first child whose name starts so, or null.</summary>
        static Transform Child(Transform parent, string prefix)
        {
            for (int i = 0; i < parent.childCount; i++)
                if (parent.GetChild(i).name.StartsWith(prefix)) return parent.GetChild(i);
            return null;
        }

        static long ServerGold(GameServer.State state)
        {
            lock (state.SyncRoot) return state.Users.Values.Single().Gold;
        }

        [Fact]
        public void FiresAtAFishAndCatchesItForTheGoldTheServerSent()
        {
            GameServer.State state = null;
            using var h = new Harness(s => state = s);
            EnterRoom(h);
            MsgCatchSuccess caught = null;
            Action<object> onCatch = m =>
            {
                if (((MsgCatchSuccess)m).seatId == Game.seatId) caught = (MsgCatchSuccess)m;
            };
            NetCenter.Listen("catch_success", onCatch);
            try
            {
                // Hold the touch on a fish until a bullet of ours catches one.
                Assert.True(Wait(h, () => FishOnScreen() != null));
                Aim(GameView.inst.GetFishPosUI(FishOnScreen().fishId));
                Input.SetMouseButton(0, true);
                Assert.True(Wait(h, () =>
                {
                    FishView f = FishOnScreen();
                    if (f != null) Aim(GameView.inst.GetFishPosUI(f.fishId));
                    return caught != null;
                }));
                Input.SetMouseButton(0, false);
            }
            finally
            {
                NetCenter.Ignore("catch_success", onCatch);
            }

            // The fish dies, its gold flies to the seat and lands on the shown gold: that is then
            // the server's, shots taken and catches paid.
            Assert.Null(GameView.inst.GetFishByFishId(caught.fishId));
            Assert.True(caught.items.Single(i => i.itemId == 1).itemCount > 0);
            Assert.True(Wait(h, () => HandlerPlayerProperty.inst.evtLists.Count == 0 && HandlerPlayerProperty.inst.gold == ServerGold(state)));
            string seatGold = "Canvas/RootUI/player/battery" + Position.GetRelativeSeat(Game.seatId) + "/seat/gold";
            Assert.Equal(ServerGold(state).ToString(), GameObject.Find(seatGold).GetComponent<UnityEngine.UI.Text>().text);
        }

        [Fact]
        public void ChatTextShowsOverTheSendersSeat()
        {
            using var h = new Harness();
            EnterRoom(h);
            const string chat = "Canvas/RootUI/dock_game/left/1/btnChat";

            Assert.True(HostInput.Click(chat));
            h.Frames(10);
            Assert.True(HostInput.Type(chat + "/panel/input", "好多鱼"));
            Assert.True(HostInput.Click(chat + "/panel/btnSend"));

            // The server hands the line to the table; it shows in a bubble above our seat.
            Transform bubble = null;
            Assert.True(Wait(h, () => (bubble = Child(GameEffect.inst.transform, "msg")) != null));
            Assert.Equal("好多鱼", bubble.GetComponentInChildren<UnityEngine.UI.Text>().text);
            Vector2 seat = Position.GetSeatPositionUI(Position.GetRelativeSeat(Game.seatId));
            Assert.Equal(seat.y + 200, bubble.localPosition.y, 1);
        }
    }
}
