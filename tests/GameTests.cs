using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Inside a room: firing and catching, the gun multiple, skills, chat, the lottery
    /// and the mini game, and the rules they rest on.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// Start → guest login through the login view → lobby → the game scene of the room, as
        /// LobbyModeNew's room buttons enter it (Logic.EnterRoom; the lobby view is not there
        /// yet). The guest is the server's player 10001, past the newbie guide (the lobby would
        /// start it); player may change it further, or an example state file makes it.
        /// </summary>
        static Harness EnterRoom(int roomId = 28001, Action<GameServer.User> player = null, int robots = 0, string stateFile = null)
        {
            const string login = "Canvas/Popup/login/";
            Me.ForceLogout();
            var h = new Harness(stateFile != null ? Harness.StateFile(stateFile) : s =>
            {
                s.Robots = robots;
                GameServer.User u = s.Login("10001");
                u.Exp = 100;
                player?.Invoke(u);
            });
            h.Launch();
            Assert.True(h.LogInAsGuest());
            Assert.True(h.RunUntil(() => Global.currentScene == "lobby"));
            h.CloseLobbyNotices();
            Assert.Equal("lobby", Global.currentScene);

            Logic.EnterRoom(roomId);
            Assert.True(h.RunUntil(() => Game.playing && DockManager.inst != null && GameObject.Find("Canvas/loading") == null));
            return h;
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

        /// <summary>A live fish well inside the screen (of that kind or a later one), or null.</summary>
        static FishView FishOnScreen(int minResId = 0)
        {
            foreach (FishView f in GameView.inst.GetComponentsInChildren<FishView>())
            {
                Vector2 ui = GameView.inst.GetFishPosUI(f.fishId);
                if (GameView.inst.GetFishByFishId(f.fishId) == f && f.fishResId >= minResId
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

        /// <summary>Presses the button named so (the first one found).</summary>
        static void Press(string name)
        {
            Transform t = GameObject.Find(name).transform;
            string path = t.name;
            for (Transform p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
            Assert.True(HostInput.Click(path));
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
            lock (state.SyncRoot) return state.FindUser(Me.userId).Gold;
        }

        [Fact]
        public void FiresAtAFishAndCatchesItForTheGoldTheServerSent()
        {
            using var h = EnterRoom();
            GameServer.State state = h.Server.State;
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
            }
            finally
            {
                NetCenter.Ignore("catch_success", onCatch);
                Input.ResetInputAxes();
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
            using var h = EnterRoom();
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
    
        /// <summary>
        /// Another player at the same table: a bare socket client of the server stand-in that
        /// speaks the client's protocol (4-byte big-endian length, JSON).
        /// </summary>
        sealed class Peer : IDisposable
        {
            readonly TcpClient client;
            readonly NetworkStream stream;
            public readonly BlockingCollection<JObject> Received = new BlockingCollection<JObject>();

            public Peer(int port, string token)
            {
                client = new TcpClient("127.0.0.1", port);
                stream = client.GetStream();
                new Thread(Read) { IsBackground = true }.Start();
                Send("bind_user", null, new JObject { ["token"] = token });
            }

            public void Send(string cmd, string action, JObject param)
            {
                if (action != null) param["action"] = action;
                byte[] body = Encoding.UTF8.GetBytes(new JObject { ["cmd"] = cmd, ["params"] = param }.ToString());
                var frame = new byte[4 + body.Length];
                BinaryPrimitives.WriteInt32BigEndian(frame, body.Length);
                body.CopyTo(frame, 4);
                stream.Write(frame, 0, frame.Length);
            }

            /// <summary>The next message of that name ("cmd" or "cmd_action").</summary>
            public JObject Next(string name)
            {
                while (Received.TryTake(out JObject msg, 5000))
                {
                    string cmd = (string)msg["cmd"], action = (string)msg["result"]?["action"];
                    if (cmd == name || cmd + "_" + action == name) return msg;
                }
                throw new TimeoutException("no " + name);
            }

            void Read()
            {
                var head = new byte[4];
                try
                {
                    while (true)
                    {
                        stream.ReadExactly(head);
                        var body = new byte[BinaryPrimitives.ReadInt32BigEndian(head)];
                        stream.ReadExactly(body);
                        Received.Add(JObject.Parse(Encoding.UTF8.GetString(body)));
                    }
                }
                catch (Exception)
                {
                    // closed
                }
            }

            public void Dispose()
            {
                client.Dispose();
            }
        }

        static UnityEngine.UI.Text SeatText(int seatId, string name)
        {
            return GameObject.Find("Canvas/RootUI/player/battery" + Position.GetRelativeSeat(seatId) + "/seat/" + name).GetComponent<UnityEngine.UI.Text>();
        }

        static int Bullets()
        {
            int n = 0;
            for (int i = 0; i < GameEffect.inst.transform.childCount; i++)
                if (GameEffect.inst.transform.GetChild(i).name.StartsWith("bullet_")) n++;
            return n;
        }

        [Fact]
        public void AnotherSeatsShotsAndCatchesShowButPayOnlyThem()
        {
            using var h = EnterRoom();
            long myGold = HandlerPlayerProperty.inst.gold;
            using var peer = new Peer(h.Server.SocketPort, "777");
            peer.Send("game", "quick_start", new JObject { ["roomId"] = 28001 });
            int peerSeat = (int)peer.Next("table_info")["result"]["seatId"];

            // The newcomer takes a seat on our table.
            Assert.True(Wait(h, () => Game.players.Get(peerSeat) != null && SeatText(peerSeat, "name").text != ""));
            Assert.Equal("渔夫777", SeatText(peerSeat, "name").text);

            // Its shot flies from its seat, and its gold after the shot shows at its seat.
            Assert.True(Wait(h, () => FishOnScreen() != null));
            int fishId = FishOnScreen().fishId;
            peer.Send("table_call", "fire", new JObject { ["bulletId"] = 1, ["x"] = 0, ["y"] = 0 });
            long peerGold = (long)peer.Next("fire_response")["result"]["totalGold"];
            Assert.True(Wait(h, () => Bullets() == 1));
            Assert.Equal(peerGold.ToString(), SeatText(peerSeat, "gold").text);

            // Its catch takes the fish off our table too, but our gold stays.
            JObject caught = null;
            for (int bullet = 2; caught == null && bullet < 10; bullet++)
            {
                peer.Send("table_call", "fire", new JObject { ["bulletId"] = bullet, ["x"] = 0, ["y"] = 0 });
                peer.Send("table_call", "catch", new JObject { ["bulletId"] = bullet, ["fishId"] = fishId });
                while (caught == null && peer.Received.TryTake(out JObject m, 5000) && (string)m["cmd"] != "catch_failed")
                    if ((string)m["cmd"] == "catch_success") caught = m;
            }
            Assert.NotNull(caught);
            Assert.True(Wait(h, () => GameView.inst.GetFishByFishId(fishId) == null));
            h.Frames(120);
            Assert.Equal(myGold, HandlerPlayerProperty.inst.gold);

            // When it leaves, its seat empties and its bullets go.
            peer.Send("table_call", "leave", new JObject());
            Assert.True(Wait(h, () => Game.players.Get(peerSeat) == null));
            h.Frames(1);
            Assert.False(GameObject.Find("Canvas/RootUI/player/battery" + Position.GetRelativeSeat(peerSeat)).transform.Find("seat").gameObject.activeSelf);
            Assert.Equal(0, Bullets());
        }

        /// <summary>
        /// The server seats a robot at the table this client opened and names this client its host
        /// (RobotModel, started with the table view): the robot's shots go from here and are paid
        /// from its gold, not the player's.
        /// </summary>
        [Fact]
        public void RobotsThisClientHostsShootOnTheirOwnGold()
        {
            using var h = EnterRoom(robots: 1);
            GameServer.State state = h.Server.State;
            GameServer.User robot;
            lock (state.SyncRoot) robot = state.Tables.Values.Single().Players.Single(p => p.RobotHost == Me.userId);
            Assert.True(Wait(h, () => RobotModel.isMyRobot(robot.SeatId)));
            long gold = ServerGold(state);

            Assert.True(Wait(h, () =>
            {
                lock (state.SyncRoot) return robot.FireCount > 2 && SeatText(robot.SeatId, "gold").text == robot.Gold.ToString();
            }));
            Assert.Equal(gold, ServerGold(state));
            lock (state.SyncRoot) Assert.Equal(0, state.Users.Values.Single().FireCount);
        }

        [Fact]
        public void ARefusedShotIsTakenBack()
        {
            using var h = EnterRoom();
            GameServer.State state = h.Server.State;
            lock (state.SyncRoot) state.Users.Values.Single().Gold = 0;

            // The client still thinks it has gold and fires; the server refuses the bullet.
            MsgFireResponse response = null;
            Action<object> onFire = m => response = (MsgFireResponse)m;
            NetCenter.Listen("fire_response", onFire);
            try
            {
                Aim(new Vector2(0, Position.halfUIHeight - 10));
                Input.SetMouseButton(0, true);
                Assert.True(Wait(h, () => response != null));
            }
            finally
            {
                NetCenter.Ignore("fire_response", onFire);
                Input.ResetInputAxes();
            }
            Assert.Equal(1, response.reason);
            // Each refused shot is taken back as its answer comes.
            Assert.True(Wait(h, () => Bullets() == 0));
        }

        /// <summary>A client whose clock has fallen 10 s behind the server's is put right by the
        /// table's next fish sync: its clock and its fish follow the server's again.</summary>
        [Fact]
        public void FishSyncPutsRightAClockFallenBehindTheServers()
        {
            using var h = EnterRoom();
            GameServer.State s = h.Server.State;
            lock (s.SyncRoot)
            {
                Func<double> clock = s.Clock;
                s.Clock = () => clock() + 10;
            }
            Assert.True(Wait(h, () => h.Logged("Sync Time Diff")));
            double server;
            lock (s.SyncRoot) server = s.Clock();
            Assert.InRange(Utils.GetServerNowTime() / 1000.0 - server, -1, 1);
        }

        [Fact]
        public void FishManagerQueuesFishByEntryTimeAndDropsDeadGoneAndDeleted()
        {
            using var h = new Harness();
            Utils.SetServerTime(1000, 1000);
            // group_2: 1102 x4 entering 0, 1.5, 3, 4.5 (ids 100-103, 101 dead), then 1104 x3
            // entering 0, 2, 4 (ids 104-106); group_1 entered 30 s ago and its fish have all
            // swum off.
            var info = new MsgTableInfo(JObject.Parse(@"{""result"":{""groups"":[
                {""grpId"":""group_2"",""fishesStartId"":100,""enT"":0,""died"":[101]},
                {""grpId"":""group_1"",""fishesStartId"":200,""enT"":-30,""died"":[]}],""players"":[]}}"));
            var fm = new FishManager(info);

            Assert.Null(fm.GetByFishId(101));
            Assert.Null(fm.GetByFishId(200));
            // Equal entry times: the later wave comes first.
            Assert.Equal(104, fm.Fetch(0).fishId);
            Assert.Equal(100, fm.Fetch(0).fishId);
            Assert.Null(fm.Fetch(0));
            Assert.Null(fm.Fetch(1.9));
            Assert.Equal(105, fm.Fetch(2).fishId);

            fm.DeleteByFishIds(new[] { 103, 999 });
            Assert.Null(fm.GetByFishId(103));
            Assert.Equal(106, fm.GetByFishResId(1104).Single().fishId);

            // A 3 s freeze moves every waiting fish 3 s later: 102 from 3 to 6, 106 from 4 to 7.
            fm.Unfreeze(10, 13);
            Assert.Equal(7, fm.GetByFishId(106).enterTime);
            Assert.Null(fm.Fetch(5.9));
            Assert.Equal(102, fm.Fetch(6).fishId);
        }

        [Fact]
        public void SeatsAreSeenFromTheLocalPlayersSide()
        {
            int saved = Game.seatId;
            try
            {
                Position.Init();
                // Seats 1 and 2 see the table as the server does.
                Game.seatId = 2;
                Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { 1, 2, 3, 4 }.Select(Position.GetRelativeSeat));
                Vector2 ui = Position.Percent2ValueUI(0.25f, -0.5f);
                Assert.Equal(new Vector2(0.25f * Position.uiWidth, -Position.halfUIHeight), ui);

                // Seats 3 and 4 sit across: they see themselves at the bottom and the table turned.
                Game.seatId = 3;
                Assert.Equal(new[] { 3, 4, 1, 2 }, new[] { 1, 2, 3, 4 }.Select(Position.GetRelativeSeat));
                Assert.Equal(-ui, Position.Percent2ValueUI(0.25f, -0.5f));
                Assert.Equal(new Vector2(0.25f, -0.5f), Position.Value2PercentUI(Position.Percent2ValueUI(0.25f, -0.5f)));

                // Relative seats 1, 2 at the bottom, 3, 4 at the top; 1 and 4 on the left.
                Vector2 s1 = Position.GetCannonPositionUI(1), s2 = Position.GetCannonPositionUI(2);
                Vector2 s3 = Position.GetCannonPositionUI(3), s4 = Position.GetCannonPositionUI(4);
                Assert.True(s1.y < 0 && s2.y < 0 && s3.y > 0 && s4.y > 0);
                Assert.True(s1.x < 0 && s4.x < 0 && s2.x > 0 && s3.x > 0);
                Assert.True(Position.GetFirePositionUI(1).y > s1.y && Position.GetFirePositionUI(3).y < s3.y);
            }
            finally
            {
                Game.seatId = saved;
            }
        }

        [Fact]
        public void SeatButtonsStepTheGunMultipleRoundTheUnlockedOnes()
        {
            using var h = EnterRoom(player: u => u.WeaponId = 2110);
            string seat = "Canvas/RootUI/player/battery" + Position.GetRelativeSeat(Game.seatId) + "/seat/";
            Assert.Equal("10", SeatText(Game.seatId, "multiple").text);

            Assert.True(HostInput.Click(seat + "buttons/btnSub"));
            Assert.True(Wait(h, () => SeatText(Game.seatId, "multiple").text == "9"));
            Assert.Equal(2109, Game.players.me.curWeapon.weaponId);
            Assert.True(HostInput.Click(seat + "buttons/btnAdd"));
            Assert.True(Wait(h, () => SeatText(Game.seatId, "multiple").text == "10"));
            // Above the best unlocked weapon the multiple goes round to the table's lowest.
            Assert.True(HostInput.Click(seat + "buttons/btnAdd"));
            Assert.True(Wait(h, () => SeatText(Game.seatId, "multiple").text == "1"));
            Assert.Equal(2110, Game.players.me.maxWeapon.weaponId);
        }

        [Fact]
        public void LockSkillTakesTheTouchedFishAsTarget()
        {
            using var h = EnterRoom();
            Assert.True(HostInput.Click("Canvas/RootUI/dock_game/right/1/btnLock"));
            Assert.True(Wait(h, () => Game.play.isSkillLock));
            Assert.True(HostInput.Find("Canvas/RootUI/dock_game/right/1/btnLock/on").activeSelf);

            Assert.True(Wait(h, () => FishOnScreen() != null));
            int fishId = FishOnScreen().fishId;
            try
            {
                Aim(GameView.inst.GetFishPosUI(fishId));
                Input.SetMouseButton(0, true);
                Assert.True(Wait(h, () => Game.players.me.lockFishId == fishId));
            }
            finally
            {
                Input.ResetInputAxes();
            }
        }

        [Fact]
        public void SummonPlaysItsEffectFromTheSeat()
        {
            using var h = EnterRoom();
            Press("btnSummon");
            Transform star = null;
            Assert.True(Wait(h, () => (star = Child(GameEffect.inst.transform, "e_zhaohuan_fly")) != null));
            h.Frames(15);
            Assert.Equal(Vector3.zero, star.localPosition);
            Assert.NotNull(Child(star, "e_zhaohuan_hit"));
        }

        [Fact]
        public void RoomPearlButtonShowsTheTaskItWasSent()
        {
            using var h = EnterRoom();
            // The task comes with the button's opening, before the dock makes the button.
            Assert.True(Wait(h, () => GameObject.Find("btnPearlGift") != null));
            Transform button = GameObject.Find("btnPearlGift").transform;
            Assert.Equal("0/10", button.Find("precent/txt").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("2万", button.Find("progress_bg/icon/txt_num").GetComponent<UnityEngine.UI.Text>().text);
        }

        [Fact]
        public void LotteryDrawShowsAndPaysThePrizeTheServerGave()
        {
            // 50 bonus fish caught and a pool of grade 2 (from 20000).
            using var h = EnterRoom(stateFile: "lottery.json");
            MsgLotteryTask task = null;
            Action<object> onTask = m => task = (MsgLotteryTask)m;
            Press("btnLottery");
            Assert.True(Wait(h, () => GameObject.Find("Canvas/Popup/lottery") != null));
            h.Frames(2);
            const string window = "Canvas/Popup/lottery/anchor/";
            Assert.Equal(Config.Str("string_dianjichoujiang"), GameObject.Find(window + "btnMain/text").GetComponent<UnityEngine.UI.Text>().text);

            // Draw, confirm, pick a card when they open, take the prize.
            NetCenter.Listen("lottery_task", onTask);
            try
            {
                Assert.True(HostInput.Click(window + "btnMain"));
                Assert.True(Wait(h, () => GameObject.Find("Canvas/Popup/message_box") != null));
                Assert.True(HostInput.Click("Canvas/Popup/message_box/anchor/btn_ok"));
                Assert.True(Wait(h, () => task != null && GameObject.Find(window + "count") != null));
            }
            finally
            {
                NetCenter.Ignore("lottery_task", onTask);
            }
            Assert.True(HostInput.Click(window + "cards/card1/btn"));
            Assert.True(Wait(h, () => GameObject.Find(window + "btnContinue") != null));
            Assert.True(HostInput.Click(window + "btnContinue"));

            // The prize card shows what the server gave (its level counts from 0), and once it
            // has flown to the seat the shown gold and diamonds are the server's; the draw was
            // the server's cue for the rating window.
            GameServer.Reward prize = GameServer.Catalog.LotteryPrize(task.reward.level + 1, int.Parse(task.reward.prize.Substring(5)));
            Assert.True(Wait(h, () => GameObject.Find("Canvas/View/lottery_card") != null));
            Assert.Equal(Utils.MoneyFormat(prize.Count), GameObject.Find("Canvas/View/lottery_card/num").GetComponent<UnityEngine.UI.Text>().text);
            GameServer.User user = h.Server.State.Users.Values.Single();
            Assert.True(Wait(h, () => GameObject.Find("Canvas/View/lottery_card") == null));
            lock (h.Server.State.SyncRoot)
            {
                Assert.Equal(user.Gold, HandlerPlayerProperty.inst.gold);
                Assert.Equal(user.Diamond, HandlerPlayerProperty.inst.diamond);
            }
            Assert.True(Wait(h, () => GameObject.Find("Canvas/Popup/rating") != null));
            // The count starts again from none, as the server's.
            Assert.Equal(0, Lottery.inst.lotteryFishNum);
        }

        [Fact]
        public void MiniGameCardOpensTheMermaidGameThatPaysTheServersTotal()
        {
            using var h = EnterRoom(player: u => u.MiniGameCards = 1);
            MsgMiniGameDraw last = null;
            Action<object> onDraw = m => last = (MsgMiniGameDraw)m;

            // The held card shows as a button; playing it opens the mermaid coins.
            Assert.True(Wait(h, () => GameObject.Find("btnMiniGame") != null));
            Press("btnMiniGame");
            Assert.True(Wait(h, () => GameObject.Find("Canvas/Popup/mermaid_game") != null));
            Assert.Equal(0, MiniGame.Inst.cardNum);
            var game = GameObject.Find("Canvas/Popup/mermaid_game").GetComponent<MermaidGame>();

            // Coins are turned one by one until the witch or the last gold coin ends the game.
            NetCenter.Listen("miniGame_draw", onDraw);
            try
            {
                for (int coin = 0; !game.isEnd; coin++)
                {
                    int turned = game._coinFliped.Count;
                    Assert.True(HostInput.Click("Canvas/Popup/mermaid_game/anchor/coins/coin" + coin + "/btn"));
                    Assert.True(Wait(h, () => game._coinFliped.Count > turned));
                }
            }
            finally
            {
                NetCenter.Ignore("miniGame_draw", onDraw);
            }
            Assert.Equal(1, last.isEnd);
            Assert.Equal(last.totalWin, game.curScore);

            // The total lands on the shown gold after the big win.
            Assert.True(Wait(h, () => GameObject.Find("Canvas/Popup/mermaid_game") == null && HandlerPlayerProperty.inst.evtLists.Count == 0));
            lock (h.Server.State.SyncRoot) Assert.Equal(h.Server.State.Users.Values.Single().Gold, HandlerPlayerProperty.inst.gold);
        }

        [Fact]
        public void LotteryWindowShowsTheBonusFishUntilEnoughAreCaught()
        {
            // One bonus fish (10x and more) short of a draw.
            using var h = EnterRoom(player: u => u.LotteryFish = 49);
            Press("btnLottery");
            Assert.True(Wait(h, () => GameObject.Find("Canvas/Popup/lottery") != null));
            h.Frames(2);
            const string window = "Canvas/Popup/lottery/anchor/";

            // Not enough: the window counts them and offers the fish book instead of a draw.
            Assert.NotNull(GameObject.Find(window + "unenough"));
            Assert.Equal("49/50", GameObject.Find(window + "unenough/sliderText").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(HostInput.Click(window + "btnMain"));
            Assert.True(Wait(h, () => GameObject.Find("Canvas/Popup/fish_book/anchor/pages/page1") != null));
            Assert.True(HostInput.Click("Canvas/Popup/fish_book/anchor/btnClose"));
            Assert.True(HostInput.Click(window + "btnClose"));
            Assert.True(Wait(h, () => GameObject.Find("Canvas/Popup/lottery") == null));

            // The summoned group has 12x, 20x and 50x fish; locked on one, the bullets catch it.
            Press("btnSummon");
            Press("btnLock");
            FishView bonus = null;
            Assert.True(Wait(h, () => (bonus = FishOnScreen(1107)) != null && Game.play.isSkillLock));
            try
            {
                Aim(GameView.inst.GetFishPosUI(bonus.fishId));
                Input.SetMouseButton(0, true);
                Assert.True(Wait(h, () => GameView.inst.GetFishByFishId(bonus.fishId) == null));
            }
            finally
            {
                Input.ResetInputAxes();
            }
            Assert.True(Wait(h, () => Lottery.inst.lotteryFishNum == 50));

            // The catch's count reaches the window: the draw is offered.
            Assert.True(Wait(h, () => GameObject.Find("Canvas/Popup/lottery") == null));
            Press("btnLottery");
            Assert.True(Wait(h, () => GameObject.Find("Canvas/Popup/lottery") != null));
            h.Frames(2);
            Assert.Equal(Config.Str("string_dianjichoujiang"), GameObject.Find(window + "btnMain/text").GetComponent<UnityEngine.UI.Text>().text);
        }

        [Fact]
        public void ArenaRoomShowsTheMatchAndEachSeatsScore()
        {
            using var h = EnterRoom(28010, u => { u.WeaponId = 2136; u.Gold = 200000; });

            Assert.True(Arena.inArena);
            Assert.NotNull(GameObject.Find("Canvas/View/arena_game"));
            var panel = GameObject.Find("Canvas/View/arena_player_properties");
            Assert.Equal(Position.GetPropertyPositionUI(Position.GetRelativeSeat(Game.seatId)), (Vector2)panel.transform.localPosition);
        }

        [Fact]
        public void AutoFireLastsAsLongAsTheMonthCardPrivilege()
        {
            // Auto fire is for players past the newbie tables (as EnterRoom's is).
            using var h = EnterRoom();

            // Without the privilege the button only tells so.
            Press("btnAuto");
            Assert.True(Wait(h, () => GameObject.Find("Canvas/Popup/auto_fire_tip") != null));
            Assert.False(Game.play.isSkillAuto);
            Assert.True(HostInput.Click("Canvas/Popup/auto_fire_tip/anchor/btnClose"));
            Assert.True(Wait(h, () => GameObject.Find("Canvas/Popup/auto_fire_tip") == null));

            // The server grants it for 2 s (as it does for a month card): the cannon fires by
            // itself, then stops and says so when the time is up.
            long end = Utils.GetServerNowTime() / 1000 + 2;
            NetCenter.Dispatch(JObject.Parse("{\"cmd\":\"game\",\"result\":{\"action\":\"update_auto_fire_end_ts\",\"userId\":" + Me.userId + ",\"auto_fire_end_ts\":" + end + "}}"));
            Press("btnAuto");
            Assert.True(Game.play.isSkillAuto);
            Assert.True(Wait(h, () => Bullets() > 0));
            Assert.True(Wait(h, () => !Game.play.isSkillAuto));
            Assert.True(Utils.GetServerNowTime() / 1000 >= end);
            Assert.True(Wait(h, () => GameObject.Find("Canvas/Popup/auto_fire_tip") != null));
        }

        /// <summary>A shot that takes the player to the next level opens the level-up window
        /// (LevelUpView) with the new level; its button closes it.</summary>
        [Fact]
        public void LevelUpOpensItsWindowWithTheNewLevel()
        {
            using var h = EnterRoom(player: u => u.Exp = 999);
            const string window = "Canvas/Popup/level_up";
            try
            {
                Aim(new Vector2(0, Position.halfUIHeight - 10));
                Input.SetMouseButton(0, true);
                Assert.True(Wait(h, () => GameObject.Find(window) != null));
            }
            finally
            {
                Input.ResetInputAxes();
            }
            Assert.Equal("2", GameObject.Find(window + "/level").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(HostInput.Click(window + "/btn_close"));
            Assert.True(Wait(h, () => GameObject.Find(window) == null));
        }

        [Fact]
        public void GraphicsSettingsApplyOnTheirEvent()
        {
            using var h = EnterRoom();
            try
            {
                PlayerPrefs.SetInt("quality_level", 0);
                PlayerPrefs.SetInt("fps_level", 2);
                EventCenter.Trigger("set_graphic_quality");
                Assert.Equal(1, QualitySettings.GetQualityLevel());
                Assert.Equal(150, Shader.globalMaximumLOD);
                Assert.Equal(60, Application.targetFrameRate);

                // A level out of range changes nothing.
                PlayerPrefs.SetInt("quality_level", 7);
                PlayerPrefs.SetInt("fps_level", 7);
                EventCenter.Trigger("set_graphic_quality");
                Assert.Equal(1, QualitySettings.GetQualityLevel());
                Assert.Equal(60, Application.targetFrameRate);
            }
            finally
            {
                PlayerPrefs.DeleteKey("quality_level");
                PlayerPrefs.DeleteKey("fps_level");
            }
        }

        static GameServer.User ServerUser(Harness h) => h.Server.State.FindUser(Me.userId);

        /// <summary>Holds the touch on the fish on screen until the condition holds.</summary>
        static bool FireAtFishUntil(Harness h, Func<bool> condition)
        {
            try
            {
                Input.SetMouseButton(0, true);
                return Wait(h, () =>
                {
                    FishView f = FishOnScreen();
                    if (f != null) Aim(GameView.inst.GetFishPosUI(f.fishId));
                    return condition();
                });
            }
            finally
            {
                Input.ResetInputAxes();
            }
        }

        [Fact]
        public void UnlockingWeapon2114GivesCannon2AndTheSeatTakesIt()
        {
            using var h = EnterRoom(stateFile: "player.json");
            Press("btnWeaponUpgrade");
            Assert.True(Wait(h, () => Me.weaponId == 2114 && Game.players.me.cannonId == 2));
            Assert.True(Wait(h, () => { lock (h.Server.State.SyncRoot) return ServerUser(h).GunCrgId == 2; }));
        }

        /// <summary>The room's forge button (from weapon 2136, arena.json) opens the forge, whose
        /// raw crystals (5 a step, as the server takes) make the forge sure.</summary>
        [Fact]
        public void TheRoomsForgeButtonForgesTheNextWeapon()
        {
            using var h = EnterRoom(28002, stateFile: "arena.json");
            Press("btnForge");
            Assert.True(h.RunUntil(() => HostInput.Click("Canvas/Popup/weapon_promotion/anchor/btn_close")));
            const string forge = "Canvas/Popup/gun/anchor/forge/";
            Assert.Equal("5", HostInput.Find(forge + "raw/need").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(h.RunUntil(() => HostInput.Click(forge + "raw")) && HostInput.Click(forge + "btn_forge"));
            Assert.True(Wait(h, () => Me.weaponId == 2137));
            lock (h.Server.State.SyncRoot) Assert.Equal(2137, ServerUser(h).WeaponId);
        }

        /// <summary>A mystical egg in a pit (tier 7, cost_type "chip") shows over its player's seat
        /// and fills with the gold the player bets there; full, the client collects it there: the
        /// egg opens with its rewards, whose gold the seat has at once.</summary>
        [Fact]
        public void TheMysticalEggFillsWithTheBetsAndIsCollected()
        {
            using var h = EnterRoom(28002, u =>
            {
                (u.WeaponId, u.Gold, u.Exp, u.Level) = (2133, 10000000, 1200000, 40);
                u.Pits[1] = new GameServer.Pit { Egg = 13732, Start = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), Seconds = 4200 };
            });
            Assert.True(Wait(h, () => UnityEngine.Object.FindObjectOfType<HatchMystical>() != null));
            Assert.True(FireAtFishUntil(h, () => { lock (h.Server.State.SyncRoot) return !ServerUser(h).Pits.ContainsKey(1); }));
            Assert.True(Wait(h, () => UnityEngine.Object.FindObjectOfType<HatchOpenEggCommon>() != null));
            Assert.True(Wait(h, () => HandlerPlayerProperty.inst.evtLists.Count == 0 && SeatText(Game.seatId, "gold").text == ServerGold(h.Server.State).ToString()));
            SpecialFishTests.NoException(h);
        }

        /// <summary>Shots give experience, whose level-up chip reaches the seat's gold; catches
        /// count the gold won towards the daily task, which the lobby's task list then has done
        /// (with the day's login, 40 active).</summary>
        [Fact]
        public void TheLevelUpsGoldAndTheDailyTasksGoldWonComeFromPlay()
        {
            using var h = EnterRoom(stateFile: "player.json");
            Assert.True(FireAtFishUntil(h, () => Me.level == 2));
            Assert.True(FireAtFishUntil(h, () => { lock (h.Server.State.SyncRoot) return ServerUser(h).Quests.TryGetValue("1", out int v) && v >= 500; }));
            Assert.True(Wait(h, () => HandlerPlayerProperty.inst.evtLists.Count == 0 && HandlerPlayerProperty.inst.gold == ServerGold(h.Server.State)));

            NetSender.LeaveGame();
            Assert.True(h.RunUntil(() => Global.currentScene == "lobby" && GameObject.Find("Canvas/loading") == null));
            // The task window's ask (DailyTaskView.Start): a second task window in one run meets the
            // engine stand-in's shared-field fault, and SocialTests opens it.
            NetSender.SendFishMsg("daily_quest", "update");
            Assert.True(h.RunUntil(() => ActivityDailyTask.inst.items.Exists(i => i.id == 1 && i.finish)));
            Assert.Equal(40, ActivityDailyTask.inst.activeValue);
        }

        /// <summary>Seated with less gold than the room's lowest bet: bankrupt (the relief popup
        /// and the dole's button show), and the relief comes after its countdown.</summary>
        [Fact]
        public void ABankruptSeatGetsTheDoleAndTheRelief()
        {
            using var h = EnterRoom(stateFile: "broke.json");
            Assert.True(Wait(h, () => Benefit.isBankrupt));
            Assert.True(Wait(h, () => HostInput.Find("Canvas/Popup/benefit") != null));
            Assert.True(Wait(h, () => GameObject.Find("dole_btn") != null));
            Assert.True(Wait(h, () => HostInput.Find("Canvas/Popup/reward_5") != null));
            Assert.True(Wait(h, () => HandlerPlayerProperty.inst.gold == ServerGold(h.Server.State) && ServerGold(h.Server.State) >= 3000));
        }

        /// <summary>The dole's gift bought with vouchers (the test's own, as only a paid order gives
        /// them) at a bankrupt seat and drawn: the seat holds the drawn gold back while the reward
        /// window shows it, then ends at the server's gold.</summary>
        [Fact]
        public void ADoleDrawAtTheSeatEndsAtTheServersGold()
        {
            const string P = "Canvas/Popup/";
            using var h = EnterRoom(player: u => { u.Gold = 0; u.Conch = 10; });
            Assert.True(Wait(h, () => HostInput.Click(P + "benefit/anchor/btn_close")));
            Assert.True(Wait(h, () => GameObject.Find("dole_btn") is GameObject b && HostInput.Click(HostInput.PathOf(b.transform))));
            Assert.True(Wait(h, () => HostInput.Click(P + "dole_main/anchor/left/btnBuy")));
            Assert.True(h.CloseMessageBox());
            Assert.True(Wait(h, () => HostInput.Find(P + "dole_win/anchor/btnGet") is GameObject b && b.activeSelf));
            Assert.Equal("0", SeatText(Game.seatId, "gold").text);
            Assert.True(HostInput.Click(P + "dole_win/anchor/btnGet"));
            Assert.True(Wait(h, () => HostInput.Find(P + "dole_win") == null && HandlerPlayerProperty.inst.evtLists.Count == 0));
            Assert.Equal(ServerGold(h.Server.State).ToString(), SeatText(Game.seatId, "gold").text);
        }
}
}
