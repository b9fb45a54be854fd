using System.IO;
using System.Threading;
using Fish;
using TMPro;
using UnityEngine;
using Xunit;
using Path = System.IO.Path;

namespace Tests
{
    /// <summary>The lobby: landing after login, room packs, entering and leaving rooms, the guide.</summary>
    public class LobbyTests
    {
        const string Mode = "Canvas/UI/lobby_mode_new/list/";
        const string Menu = "Canvas/RootUI/dock_game/leftEdge/1/btnMenu";

        /// <summary>The server's player 10001, the SDK's first guest on a fresh device, with a weapon of multiple 50
        /// (unless more changes it).</summary>
        static Harness Player(long exp, long gold = 50000, string name = "tester", System.Action<GameServer.User> more = null)
        {
            return new Harness(s =>
            {
                var u = s.Login("10001");
                u.Name = name;
                u.Exp = exp;
                u.Gold = gold;
                u.WeaponId = 2114;
                more?.Invoke(u);
            });
        }

        /// <summary>Starts the program and signs in as a guest from the login view.</summary>
        static void LogIn(Harness h)
        {
            Me.ForceLogout();
            Logic.enterRoomId = 0;
            RoomList.inst.autoQuickStart = false;
            h.Launch();
            Assert.True(h.LogInAsGuest());
        }

        static bool InLobby() => Global.currentScene == "lobby" && HostInput.Find("Canvas/loading") == null;

        static string Text(string path) => HostInput.Find(path).GetComponent<TextMeshProUGUI>().text;

        static int Count(Harness h, string text)
        {
            lock (h.Log) return h.Log.FindAll(l => l.Contains(text)).Count;
        }

        static int RoomOf(Harness h)
        {
            lock (h.Server.State.SyncRoot) return h.Server.State.Users["10001"].RoomId;
        }

        [Fact]
        public void LoggedInPlayerLandsInTheLobbyWithNameAndGold()
        {
            using var h = Player(exp: 120, gold: 123456, name: "渔夫甲");
            LogIn(h);

            Assert.True(h.RunUntil(InLobby));
            Assert.Equal("渔夫甲", Text("Canvas/UI/lobby/head/name"));
            Assert.Equal("123456", Text("Canvas/UI/lobby/gold/text"));
            Assert.NotNull(HostInput.Find("Canvas/UI/dock_lobby"));
        }

        [Fact]
        public void ClickingARoomDownloadsItsPackWithProgressThenStartsTheGame()
        {
            using var h = Player(exp: 120);
            LogIn(h);
            Assert.True(h.RunUntil(InLobby));
            h.CloseLobbyNotices();
            Assert.True(HostInput.Find(Mode + "room2/download_waiting").activeSelf);

            Assert.True(HostInput.Click(Mode + "room2"));
            Assert.True(HostInput.Find(Mode + "room2/download_waiting/waiting").activeSelf);
            Assert.Equal("1\nMB", Text(Mode + "room2/download_waiting/sizeText"));

            Assert.True(h.RunUntil(() => Global.currentScene == "game"));
            Assert.True(File.Exists(Path.Combine(h.Persistent, Global.cdnVer, "game2", "pack.txt")));
            Assert.True(h.RunUntil(() => RoomOf(h) == 28002));
        }

        [Fact]
        public void QuickStartSeatsWhereTheServerChoosesAndLeavingGoesBackToTheLobby()
        {
            using var h = Player(exp: 120);
            LogIn(h);
            Assert.True(h.RunUntil(InLobby));
            h.CloseLobbyNotices();
            Assert.True(HostInput.Click("Canvas/UI/lobby/btn_quick_start"));
            Assert.True(h.RunUntil(() => Game.playing && RoomOf(h) != 0 && HostInput.Find(Menu) != null));

            // The room menu's leave entry.
            Assert.True(HostInput.Click(Menu));
            Assert.True(HostInput.Click(Menu + "/menu/btn_leave"));

            Assert.True(h.RunUntil(InLobby));
            Assert.Equal(0, RoomOf(h));
            Assert.False(Game.playing);
        }

        /// <summary>
        /// Unlocking a room's weapon (2114 here) in a room opens the unlock box (UnlockFishRoomBox);
        /// its button leaves the table for the next room without the lobby.
        /// </summary>
        [Fact]
        public void UnlockingTheNextRoomsWeaponOpensTheBoxThatGoesThere()
        {
            const string box = "Canvas/Popup/unlock_fish_room_box/anchor/";
            using var h = Player(exp: 120, more: u => u.WeaponId = 2113);
            LogIn(h);
            Assert.True(h.RunUntil(InLobby));
            h.CloseLobbyNotices();
            Assert.True(HostInput.Click(Mode + "room1"));
            Assert.True(h.RunUntil(() => Game.playing && RoomOf(h) == 28001 && HostInput.Find("Canvas/RootUI/dock_game/bottom/2/btnWeaponUpgrade") != null));

            Assert.True(HostInput.Click("Canvas/RootUI/dock_game/bottom/2/btnWeaponUpgrade"));
            Assert.True(h.RunUntil(() => HostInput.Find(box + "btn_go") != null));
            Assert.True(HostInput.Find(box + "times_300show").activeSelf);
            Assert.False(HostInput.Find(box + "times_3000show").activeSelf);

            int lobbies = Count(h, "Scene loaded: lobby");
            Assert.True(HostInput.Click(box + "btn_go"));
            Assert.True(h.RunUntil(() => RoomOf(h) == 28002));
            Assert.Equal("game", Global.currentScene);
            Assert.False(RoomList.inst.autoQuickStart);
            Assert.Equal(lobbies, Count(h, "Scene loaded: lobby"));
        }

        /// <summary>
        /// The lobby's arena button asks for the match, whose window's enter goes to the game for
        /// it; the server seats only a player with the 1000x gun and 100000 gold, else the reason
        /// shows and its box goes back to the lobby.
        /// </summary>
        [Fact]
        public void ArenaWindowEntersTheMatchByTheServersRules()
        {
            const string arena = "Canvas/Popup/arena_main/anchor/";
            using var h = Player(exp: 120, gold: 50000, more: u => u.WeaponId = 2136);
            LogIn(h);
            Assert.True(h.RunUntil(() => InLobby() && HostInput.Find("Canvas/UI/dock_lobby/left/1/arena_btn") != null));
            h.CloseLobbyNotices();
            Assert.True(HostInput.Click("Canvas/UI/dock_lobby/left/1/arena_btn"));
            Assert.True(h.RunUntil(() => HostInput.Find(arena + "rank")?.GetComponent<UnityEngine.UI.Text>().text == "-"));
            Assert.True(HostInput.Click(arena + "btn_yesterday"));
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/arena_yesterday") != null));
            Assert.True(HostInput.Click("Canvas/Popup/arena_yesterday/anchor/btn_close"));
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/arena_yesterday") == null));

            Assert.True(HostInput.Click(arena + "btn_enter"));
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/message_box/anchor/btn_ok") != null));
            Assert.Contains("100000", Text("Canvas/Popup/message_box/anchor/text_content"));
            Assert.True(HostInput.Click("Canvas/Popup/message_box/anchor/btn_ok"));
            Assert.True(h.RunUntil(InLobby));

            lock (h.Server.State.SyncRoot) h.Server.State.Users["10001"].Gold = 100000;
            Assert.True(HostInput.Click("Canvas/UI/dock_lobby/left/1/arena_btn"));
            Assert.True(h.RunUntil(() => HostInput.Find(arena + "btn_enter") != null));
            Assert.True(HostInput.Click(arena + "btn_enter"));
            Assert.True(h.RunUntil(() => Game.playing && RoomOf(h) == 28010));
            Assert.True(Arena.inArena);
        }

        /// <summary>
        /// The lobby's share button opens the share window, whose button asks the server what to
        /// share; the help dock opens the customer service, the VIP one from VIP 3.
        /// </summary>
        [Fact]
        public void ShareAndHelpButtonsReachTheirHandlers()
        {
            // Gold over the VIP gold: no fill-up box at login.
            using var h = Player(exp: 120, more: u => { u.Vip = 3; u.Gold = 200000; });
            LogIn(h);
            Assert.True(h.RunUntil(InLobby));
            h.CloseLobbyNotices();
            ShareMgr.inst.shareInfo = null;

            Assert.True(HostInput.Click("Canvas/UI/lobby/btn_share"));
            Assert.True(HostInput.Click("Canvas/Popup/share/anchor/btn_share"));
            Assert.True(h.RunUntil(() => ShareMgr.inst.shareInfo != null));
            Assert.True(HostInput.Click("Canvas/Popup/share/anchor/btn_close"));
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/share") == null));

            Assert.True(HostInput.Click("Canvas/UI/dock_lobby/bottom/2/btnHelp"));
            Assert.True(h.Logged("SDK: ShowElva 1 vip 3"));
        }

        /// <summary>
        /// A new player is taken through the guide: each mission's prompt stays until a fish of it
        /// is caught (touched until then: fish swim on the wall clock), then comes the server's next
        /// mission, and after the last the lobby. The server has recorded the guide: logged out and
        /// in again, the player stays in the lobby.
        /// </summary>
        [Fact]
        public void NewPlayerGoesThroughTheGuideToTheLobbyAndStaysThereNextTime()
        {
            using var h = Player(exp: 0);
            LogIn(h);
            Assert.True(h.RunUntil(() => Global.currentScene == "guide"));

            foreach (var (prompt, fish) in new[] { ("guide_step_1", "fish_1101"), ("guide_step_2", "fish_1206") })
            {
                Assert.True(h.RunUntil(() => HostInput.Find("Canvas/View/" + prompt) != null));
                Assert.True(h.RunUntil(() =>
                {
                    Thread.Sleep(5);
                    if (Time.frameCount % 10 == 0)
                        HostInput.Click("Root3D/GameView/" + fish);
                    return HostInput.Find("Canvas/View/" + prompt) == null;
                }));
            }
            Assert.True(h.RunUntil(InLobby));
            h.CloseLobbyNotices();

            Assert.True(HostInput.Click("Canvas/UI/lobby/btn_back"));
            Assert.True(h.RunUntil(() => HostInput.Click("Canvas/Popup/message_box/anchor/btn_ok")));
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/login/LoginView/LoginButtons")?.activeInHierarchy == true));
            Assert.True(HostInput.Click("Canvas/Popup/login/privacy/toggle"));
            Assert.True(HostInput.Click("Canvas/Popup/login/LoginView/LoginButtons/btnRight"));
            Assert.True(h.RunUntil(() => Me.userId != 0 && InLobby()));
            h.Frames(30);
            Assert.Equal("lobby", Global.currentScene);
        }

        // CheckAutoQuickStart, offline so that no reply moves the scenes: a new player who skipped
        // the guide goes to the game once; a pending quick start (flag cleared) or room id goes to
        // the game; else the lobby stays.
        [Fact]
        public void LobbyStartsAPendingGameOnceElseStays()
        {
            using var h = Player(exp: 0);
            LogIn(h);
            Assert.True(h.RunUntil(() => Global.currentScene == "guide"));
            h.Server.Socket.Dispose();
            // What the server sent before it closed (the lobby's replies, its game data) is handled first.
            Assert.True(h.RunUntil(() => h.Logged("connection lost")));

            SceneLobby.autoPlayedState = false;
            GuideManager.inst.SetGuideStep(0);
            SceneLoading.LoadScene("lobby");
            Assert.True(h.RunUntil(() => Global.currentScene == "game"));

            SceneLoading.LoadScene("lobby");
            Assert.True(h.RunUntil(InLobby));

            RoomList.inst.autoQuickStart = true;
            SceneLoading.LoadScene("lobby");
            Assert.True(h.RunUntil(() => Global.currentScene == "game"));
            Assert.False(RoomList.inst.autoQuickStart);

            Logic.enterRoomId = 28003;
            SceneLoading.LoadScene("lobby");
            Assert.True(h.RunUntil(() => Global.currentScene == "game"));
        }

        [Fact]
        public void FailedPackDownloadRetriesUntilTheRoomIsEntered()
        {
            using var h = Player(exp: 120);
            LogIn(h);
            Assert.True(h.RunUntil(InLobby));
            h.CloseLobbyNotices();
            string cdn = Global.localCdnUrl;
            Global.localCdnUrl = "http://127.0.0.1:1/cdn/";
            try
            {
                Assert.True(HostInput.Click(Mode + "room3"));
                Assert.True(h.RunUntil(() => h.Logged("Enter room failed! room=28003")));
                h.Frames(30);
                Assert.Equal("lobby", Global.currentScene);
                Assert.True(HostInput.Find(Mode + "room3/download_waiting/waiting").activeSelf);
            }
            finally
            {
                Global.localCdnUrl = cdn;
            }

            Assert.True(h.RunUntil(() => Global.currentScene == "game"));
            Assert.True(File.Exists(Path.Combine(h.Persistent, Global.cdnVer, "game3", "pack.txt")));
        }
    
        /// <summary>Rooms above the player's weapon show their lock; a room shows its own sea (the
        /// long room id of table_info picks the background).</summary>
        [Fact]
        public void RoomsAboveTheWeaponAreLockedAndEachRoomHasItsSea()
        {
            using var h = new Harness(Harness.StateFile("player.json"));
            LogIn(h);
            Assert.True(h.RunUntil(InLobby));
            h.CloseLobbyNotices();
            Assert.False(HostInput.Find(Mode + "room2/lock").activeSelf);
            Assert.True(HostInput.Find(Mode + "room3/lock").activeSelf);

            Assert.True(HostInput.Click(Mode + "room2"));
            Assert.True(h.RunUntil(() => Game.playing && HostInput.Find("Root3D/scene_bg_2") != null));
            Assert.Null(HostInput.Find("Root3D/scene_bg_1"));
        }

        /// <summary>A state file sets nothing that only a real-money purchase gives (vouchers, VIP,
        /// the month card, the wheel's spin); its other fields stay (the wheel is offered, step 1).</summary>
        [Fact]
        public void AStateFileGivesNothingThatOnlyAPurchaseGives()
        {
            using var h = new Harness(s => s.Apply(Newtonsoft.Json.Linq.JObject.Parse(
                "{\"player\": {\"Exp\": 100, \"Gold\": 200000, \"conch\": 500, \"Vip\": 3, \"RechargeTotal\": 100, \"MemCardDays\": 30, \"WheelOpen\": true, \"WheelRound\": 3}}")));
            ActivityLuckyWheelModel.activityStep = 0;
            LogIn(h);
            Assert.True(h.RunUntil(InLobby));
            h.CloseLobbyNotices();
            Assert.Equal(200000, HandlerPlayerProperty.inst.gold);
            Assert.Equal(0, HandlerPlayerProperty.inst.conch);
            Assert.Equal(0, Me.vipLevel);
            Assert.Equal(0, Me.monthMemRemainDays);
            Assert.Equal(1, ActivityLuckyWheelModel.activityStep);
        }

        [Fact]
        public void UnreadMailAndTheDaysCheckInLightTheMenusDot()
        {
            using var h = Player(exp: 120);
            LogIn(h);
            Assert.True(h.RunUntil(() => InLobby() && HostInput.Find("Canvas/UI/lobby/noticeMenu/dot").activeSelf));
            Assert.True(GameNotify.Inst.GetNotify("message") && GameNotify.Inst.GetNotify("checkin"));
        }

        /// <summary>The hall's open activities and the achievements show their lobby buttons; the
        /// menu's notice shows the hall's notice.</summary>
        [Fact]
        public void TheHallsActivitiesAndNoticeShowInTheLobby()
        {
            using var h = new Harness(Harness.StateFile("hall.json"));
            LogIn(h);
            Assert.True(h.RunUntil(() => InLobby() && GameObject.Find("btnMagicBox") != null && Hall.notice_url != ""));
            h.CloseLobbyNotices();
            foreach (string button in new[] { "btnLuckyStrike", "btnHuntShark", "btnMonster", "btnAchievement", "festival_btn" })
                Assert.True(GameObject.Find(button) != null, button);

            Assert.True(HostInput.Click("Canvas/UI/lobby/btn_menu"));
            Assert.True(HostInput.Click("Canvas/UI/lobby/menu/list/btn_notice"));
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/notice") != null));
            h.Frames(1);
            Assert.Equal("今晚24点停服维护一小时", Text("Canvas/Popup/notice/anchor/text"));
        }
}
}
