/*
 * Drives the lobby through a test harness to check the start-up popup queue held by
 * LobbyPopNotice, and profile, mail, check-in, task, achievement and exchange-code flows. Offline
 * tests never reach a server: Sent finds outgoing requests in the log, and Reply feeds made-up
 * replies straight into NetCenter.Dispatch. Lobby tests log a guest into a scripted GameServer, so
 * both the UI and the server's user record can be checked. QuietStart resets the global flags the
 * queue reads, so each offline test turns on only the entries it checks. OnServer reads the
 * server's user under its SyncRoot lock.
 */
using System;
using System.Linq;
using Fish;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Lobby social, profile and rewards.</summary>
    public class SocialTests
    {
        /// <summary>
        /// Root of the popup layer; window paths are built on it, so Popup + "notice" is
        /// "Canvas/Popup/notice".
        /// </summary>
        const string Popup = "Canvas/Popup/";

        // Offline: the login scene (it has the popup layer) with no connection, so requests only
        // show in the log ("not sent: ...") and server replies are handed to NetCenter here.
        static void Offline(Harness h)
        {
            h.Launch();
            // The test fails here unless RunUntil reports that both the login scene and its popup
            // layer came up.
            Assert.True(h.RunUntil(() => Global.currentScene == "login" && HostInput.Find("Canvas/Popup") != null));
        }

        /// <summary>
        /// Builds a reply in the shape Dispatch takes: the anonymous object becomes a JSON object,
        /// gets the action added, and is wrapped under "result" beside the command. For example,
        /// Reply("game", "x", new { a = 1 }) dispatches
        /// {"cmd":"game","result":{"a":1,"action":"x"}}.
        /// </summary>
        static void Reply(string cmd, string action, object result)
        {
            JObject r = JObject.FromObject(result);
            // Setting action after FromObject replaces any action property the anonymous object
            // carries.
            r["action"] = action;
            NetCenter.Dispatch(new JObject { ["cmd"] = cmd, ["result"] = r });
        }

        /// <summary>
        /// Matches only the start of the logged JSON up to the action, so later params are ignored.
        /// This holds only while cmd comes before params and action is the first param.
        /// </summary>
        static bool Sent(Harness h, string cmd, string action) =>
            h.Logged("not sent: {\"cmd\":\"" + cmd + "\",\"params\":{\"action\":\"" + action + "\"");

        /// <summary>
        /// Throws if the path is missing or has no TextMeshProUGUI, so call it only after a wait
        /// that found the object.
        /// </summary>
        static string Text(string path) => HostInput.Find(path).GetComponent<TextMeshProUGUI>().text;

        /// <summary>
        /// A missing object counts as inactive, so this can be polled before a window exists or
        /// after it is gone.
        /// </summary>
        static bool Active(string path) => HostInput.Find(path)?.activeInHierarchy ?? false;

        // The start-up state of a player who is not new: no restriction, certified, nothing queued.
        static void QuietStart()
        {
            // The queue is released before the flags are reset, so nothing queued by an earlier
            // test or an earlier Init is left in it.
            LobbyPopNotice.inst.Release();
            Me.exp = 100;
            Me.monthMemCanCheckin = false;
            Certificate.inst.loginLimitCode = 0;
            Certificate.inst.isCertification = true;
            Certificate.inst.isShowLobbyFirst = false;
            ThreeDayGiftModel.inst.canShow = false;
            Sign.canSign = false;
            Sign.festivalCheckIn = false;
            DoleData.inst.showType = 0;
            NoticeFlapData.inst.needFlapFace = false;
        }

        /// <summary>
        /// Counts the dole popup as tried if its window exists or the log records the ui_dole,
        /// dole_main load.
        /// </summary>
        static bool DoleTried(Harness h) => HostInput.Find(Popup + "dole_main") != null || h.Logged("ui_dole, dole_main");

        [Fact]
        public void StartUpPopupsOpenOneAfterAnotherInQueueOrder()
        {
            using var h = new Harness();
            Offline(h);
            // After QuietStart only check-in, the 3-day gift, the first-fish flag and the hall
            // notice are switched on.
            QuietStart();
            Sign.canSign = true;
            ThreeDayGiftModel.inst.canShow = true;
            ThreeDayGiftModel.inst.isRewardGeted = false;
            LobbyPopNotice.isFirstFish = true;
            LobbyPopNotice.inst.autoHallNotice = true;
            Hall.notice_url = "维护公告";

            // Init builds the queue from the flags just set, and each ShowNotice asks for the next
            // entry. Here the first step sends the pinball request instead of opening a window.
            LobbyPopNotice.inst.Init();
            LobbyPopNotice.inst.ShowNotice();
            Assert.True(Sent(h, "game", "get_pinball_v1_info"));
            // The notice waits for the pinball reply, so it is not open yet.
            Assert.Null(HostInput.Find(Popup + "notice"));
            // No pinball balls: the pinball reply moves the queue on.
            Reply("game", "get_pinball_v1_info", new { ballNum = 0, isReconnect = false });
            Assert.True(h.RunUntil(() => Text(Popup + "notice/anchor/text") == "维护公告"));
            // Only one popup is open at a time: the 3-day gift stays queued behind the open
            // notice.
            Assert.Null(HostInput.Find(Popup + "3day_gift"));

            Assert.True(HostInput.Click(Popup + "notice/anchor/btn_close"));
            Assert.True(h.RunUntil(() => HostInput.Find(Popup + "notice") == null && HostInput.Find(Popup + "3day_gift") != null));
            // Check-in info is not requested while the gift is still queued.
            Assert.False(Sent(h, "month_checkin_fish", "update_new"));

            Assert.True(HostInput.Click(Popup + "3day_gift/anchor/btn_close"));
            // Closing the gift moves the queue on to the check-in request.
            Assert.True(h.RunUntil(() => HostInput.Find(Popup + "3day_gift") == null && Sent(h, "month_checkin_fish", "update_new")));
            Reply("month_checkin_fish", "update_new", new { code = 0, today = 5, checkedToday = 0, days = new int[0], count = 0 });
            // No frames run between Reply and this lookup, so the update reply opens the sign-in
            // window within Dispatch.
            Assert.NotNull(HostInput.Find(Popup + "sign_in"));
        }

        // A restricted login queues only its own popup, and an entry that cannot show (the member
        // reward once the member can no longer check in) holds back everything after it.
        [Fact]
        public void ARestrictionOrAStuckEntryHoldsTheRestOfTheQueue()
        {
            using var h = new Harness();
            Offline(h);
            QuietStart();
            Sign.canSign = true;
            // The restriction code is set on top of a queued check-in.
            Certificate.inst.loginLimitCode = 30004;
            LobbyPopNotice.inst.Init();
            // Several ShowNotice calls show the restriction blocks the other entries outright, not
            // just for one step.
            for (int i = 0; i < 3; i++)
                LobbyPopNotice.inst.ShowNotice();
            Assert.False(Sent(h, "game", "get_pinball_v1_info"));
            Assert.False(Sent(h, "month_checkin_fish", "update_new"));

            // Second case: no restriction, with check-in, the member reward and the dole popup
            // switched on.
            QuietStart();
            Sign.canSign = true;
            Me.monthMemCanCheckin = true;
            DoleData.inst.showType = 1;
            LobbyPopNotice.inst.Init();
            // Two steps are needed before the check-in request goes out.
            LobbyPopNotice.inst.ShowNotice();
            LobbyPopNotice.inst.ShowNotice();
            Assert.True(Sent(h, "month_checkin_fish", "update_new"));
            // Once the member can no longer check in, the member entry cannot show, and three more
            // steps never reach the dole popup behind it.
            Me.monthMemCanCheckin = false;
            for (int i = 0; i < 3; i++)
                LobbyPopNotice.inst.ShowNotice();
            Assert.False(DoleTried(h));
            // Restoring the flag lets the next two steps pass the member entry and reach the dole
            // popup.
            Me.monthMemCanCheckin = true;
            LobbyPopNotice.inst.ShowNotice();
            LobbyPopNotice.inst.ShowNotice();
            Assert.True(DoleTried(h));
        }

        /// <summary>
        /// Root of the lobby's own UI, outside the popup layer.
        /// </summary>
        const string L = "Canvas/UI/lobby/";

        /// <summary>
        /// Player 10001 (老王, not new) as the server knows it after setup, logged in as a guest
        /// through the login view, in the lobby.
        /// </summary>
        static Harness Lobby(Action<GameServer.User> setup = null, string notice = "", bool closeNotices = true, Action<GameServer.State> hall = null)
        {
            // The logged-in player, the user list and the popup queue are static, so they are
            // cleared first to keep earlier tests out. The server setup sets the hall notice, runs
            // hall, creates the user with its name and exp, then runs setup, so setup can override
            // those defaults. If launching or logging in fails, the harness is disposed before
            // rethrowing, because the caller's using never receives it.
            Me.ForceLogout();
            Global.userList = null;
            LobbyPopNotice.inst.Release();
            var h = new Harness(s => { s.HallNotice = notice; hall?.Invoke(s); var u = s.Login("10001"); u.Name = "老王"; u.Exp = 100; setup?.Invoke(u); });
            const string V = "Canvas/Popup/login/";
            try
            {
                h.Launch();
                Assert.True(h.LogInAsGuest());
                // Waiting for the loading overlay to go as well keeps later clicks from landing
                // under the loading screen.
                Assert.True(h.RunUntil(() => Global.currentScene == "lobby" && HostInput.Find("Canvas/loading") == null));
                // Passing closeNotices false leaves the start-up popups open for tests that check
                // the queue itself.
                if (closeNotices) h.CloseLobbyNotices();
                return h;
            }
            catch
            {
                h.Dispose();
                throw;
            }
        }

        static GameServer.User Player(Harness h) => h.Server.State.Users["10001"];

        /// <summary>
        /// The server state is guarded by SyncRoot. The reader should only copy values out, because
        /// it runs inside the lock.
        /// </summary>
        static T OnServer<T>(Harness h, Func<GameServer.User, T> read)
        {
            lock (h.Server.State.SyncRoot) return read(Player(h));
        }

        /// <summary>
        /// The path is the assert message, so a failed click names the control it could not click.
        /// </summary>
        static void Click(string path) => Assert.True(HostInput.Click(path), path);

        [Fact]
        public void PlayerRenamesThemselfInTheProfile()
        {
            using var h = Lobby();
            Click(L + "head");
            // Waits until the profile shows the starting name before typing, so the rename is seen
            // as a change.
            Assert.True(h.RunUntil(() => HostInput.Find(Popup + "user_info") != null && Text(Popup + "user_info/anchor/name") == "老王"));
            Assert.True(HostInput.Type(Popup + "user_info/anchor/rename/input", "海王"));
            Click(Popup + "user_info/anchor/rename/btn_ok");

            // Me.name changing is the signal. The lobby head and the open profile must both show
            // the new name at that point.
            Assert.True(h.RunUntil(() => Me.name == "海王"));
            Assert.Equal("海王", Text(L + "head/name"));
            Assert.Equal("海王", Text(Popup + "user_info/anchor/name"));
        }

        [Fact]
        public void PlayerPicksAHeadInTheProfile()
        {
            using var h = Lobby();
            Click(L + "head");
            Assert.True(h.RunUntil(() => HostInput.Find(Popup + "user_info") != null));
            Click(Popup + "user_info/anchor/heads/head_2");

            // sprite?.name gives null when there is no sprite, so a missing sprite fails the
            // equality instead of throwing.
            Assert.True(h.RunUntil(() => Me.headUrl == "head_2"));
            Assert.Equal("head_2", HostInput.Find(L + "head").GetComponent<Image>().sprite?.name);
            Assert.Equal("head_2", HostInput.Find(Popup + "user_info/anchor/head").GetComponent<Image>().sprite?.name);
        }

        [Fact]
        public void PlayerReadsTheWelcomeMailAndClaimsItsGift()
        {
            using var h = Lobby();
            // Server gold is read before any mail action as the base for the later sums.
            long gold = OnServer(h, u => u.Gold);
            Click(L + "btn_menu");
            Click(L + "menu/list/btn_mail");
            const string M = Popup + "mail/anchor/";
            Assert.True(h.RunUntil(() => Active(M + "list/mail_1")));
            // A fresh welcome mail shows both the new marker and the gift marker.
            Assert.True(Active(M + "list/mail_1/new"));
            Assert.True(Active(M + "list/mail_1/gift"));

            Click(M + "list/mail_1");
            Assert.Equal("欢迎来到捕鱼世界！", Text(M + "detail/content"));
            Assert.True(h.RunUntil(() => !Active(M + "list/mail_1/new")));
            // Opening the mail marks it read on the server as well as clearing the marker.
            Assert.True(OnServer(h, u => u.Mails[0].Read));
            // The attachment only shown leaves the gold as it is.
            h.Frames(45 * 30);
            // 1350 frames run before this check, so a late change to the shown gold would be
            // caught.
            Assert.Equal(gold.ToString(), Text(L + "gold/text"));

            Click(M + "detail/btn_receive");
            Assert.True(h.RunUntil(() => !Active(M + "list/mail_1/gift") && !Active(M + "detail/btn_receive")));
            // The server pays 5000 at once. The client's gold is polled because it updates later.
            Assert.Equal(gold + 5000, OnServer(h, u => u.Gold));
            Assert.True(h.RunUntil(() => Me.HandlerGetGold() == gold + 5000));
        }

        [Fact]
        public void PlayerChecksInForTheDay()
        {
            using var h = Lobby();
            Click(L + "btn_sign");
            const string S = Popup + "sign_in/anchor/";
            // The count starts at 0, since the player has no check-in days yet.
            Assert.True(h.RunUntil(() => HostInput.Find(S + "btn_checkin") != null && Text(S + "count") == "0"));
            Click(S + "btn_checkin");
            Assert.True(h.RunUntil(() => Text(S + "count") == "1"));
            Assert.True(Active(S + "done"));
            // After the check-in, the client can no longer sign and the server holds exactly one
            // day.
            Assert.False(Sign.canSign);
            Assert.Equal(1, OnServer(h, u => u.CheckinDays.Count));
        }

        /// <summary>The menu's dot goes off once the mail's gift is received and the day checked
        /// in, with no new login (the server sends the red dots that changed).</summary>
        [Fact]
        public void MenusDotGoesOffAfterTheMailsGiftAndTheCheckIn()
        {
            using var h = Lobby();
            const string Dot = L + "noticeMenu/dot";
            // The dot is on after login, while the mail gift and the check-in are both pending.
            Assert.True(h.RunUntil(() => Active(Dot)));
            Click(L + "btn_menu");
            Click(L + "menu/list/btn_mail");
            const string M = Popup + "mail/anchor/";
            Assert.True(h.RunUntil(() => Active(M + "list/mail_1")));
            Click(M + "list/mail_1");
            Click(M + "detail/btn_receive");
            Assert.True(h.RunUntil(() => !Active(M + "list/mail_1/gift")));
            Click(M + "btn_close");
            Assert.True(h.RunUntil(() => HostInput.Find(Popup + "mail") == null));
            Click(L + "btn_menu");
            // Receiving the gift alone leaves the dot on, since the check-in is still pending.
            Assert.True(Active(Dot));

            Click(L + "btn_sign");
            const string S = Popup + "sign_in/anchor/";
            Assert.True(h.RunUntil(() => HostInput.Find(S + "btn_checkin") != null));
            Click(S + "btn_checkin");
            // The dot goes off after the check-in with no new login.
            Assert.True(h.RunUntil(() => !Active(Dot)));
        }

        /// <summary>The next check-in's reward, only shown, leaves the gold as the server has it.</summary>
        [Fact]
        public void ShownCheckInRewardLeavesTheGoldAsTheServerHasIt()
        {
            using var h = Lobby();
            Click(L + "btn_sign");
            Assert.True(h.RunUntil(() => HostInput.Find(Popup + "sign_in/anchor/btn_checkin") != null));

            h.Frames(45 * 30);
            // With the check-in window open for 1350 frames, the lobby's gold text still equals
            // the server's gold.
            Assert.Equal(OnServer(h, u => u.Gold).ToString(), Text(L + "gold/text"));
        }

        [Fact]
        public void PlayerClaimsTheFirstDailyTaskBox()
        {
            // Quest 1 (500 gold gained) is done today, so is quest 5 by the login: 40 activity,
            // enough for boxes 1 and 2.
            using var h = Lobby(u => { u.QuestDay = DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400; u.Quests["1"] = 500; });
            // Base gold for the box payout check.
            long gold = OnServer(h, u => u.Gold);
            Click(L + "btn_task");
            const string T = Popup + "daily_task/anchor/";
            Assert.True(h.RunUntil(() => Active(T + "boxes/box1/ready")));
            // 40 activity readies boxes 1 and 2 but not box 3.
            Assert.Equal("40", Text(T + "active"));
            Assert.True(Active(T + "list/task_1/finish") && Active(T + "list/task_5/finish"));
            Assert.True(Active(T + "boxes/box2/ready"));
            Assert.False(Active(T + "boxes/box3/ready"));

            Click(T + "boxes/box1");
            Assert.True(h.RunUntil(() => Active(T + "boxes/box1/got")));
            Assert.False(Active(T + "boxes/box1/ready"));
            // Claiming box 1 adds 5000 gold on the server.
            Assert.Equal(gold + 5000, OnServer(h, u => u.Gold));
        }

        [Fact]
        public void DailyTaskAndAchievementWindowsShowTheirRowsWhenOpenedAgain()
        {
            using var h = Lobby();
            const string T = Popup + "daily_task/anchor/", A = Popup + "achievement_main/anchor/";
            // Each window is opened twice, so the second opening must fill its list too, not only
            // the first.
            for (int i = 0; i < 2; i++)
            {
                Click(L + "btn_task");
                Assert.True(h.RunUntil(() => Active(T + "list/task_1")));
                Click(T + "btn_close");
                Assert.True(h.RunUntil(() => HostInput.Find(Popup + "daily_task") == null));
                Click("Canvas/UI/dock_lobby/bottom/1/btnAchievement");
                Assert.True(h.RunUntil(() => Active(A + "list/main_1")));
                Click(A + "btn_close");
                Assert.True(h.RunUntil(() => HostInput.Find(Popup + "achievement_main") == null));
            }
        }

        [Fact]
        public void StartUpPopupsComeInTheQueueOrderInTheLobbyOnly()
        {
            // The first login of the day (certification, the hall notice) of a new account (3-day
            // gift) with a month card (check-in and member reward).
            using var h = Lobby(u => u.MemCardDays = 30, "维护公告", closeNotices: false);
            // Certification opens first, and the hall notice waits behind it.
            Assert.True(h.RunUntil(() => HostInput.Find(Popup + "certification") != null));
            Assert.Null(HostInput.Find(Popup + "notice"));

            Click(Popup + "certification/anchor/btn_close");
            Assert.True(h.RunUntil(() => HostInput.Find(Popup + "certification") == null && HostInput.Find(Popup + "notice") != null
                && Text(Popup + "notice/anchor/text") == "维护公告"));
            Click(Popup + "notice/anchor/btn_close");
            Assert.True(h.RunUntil(() => HostInput.Find(Popup + "notice") == null && HostInput.Find(Popup + "3day_gift") != null));

            // Going to a room while one is open does not move the queue on there (the game's own
            // way in, as the room buttons go: the window's mask covers them).
            Logic.EnterRoom(28001);
            Assert.True(h.RunUntil(() => Game.playing && HostInput.Find("Canvas/RootUI/dock_game/leftEdge/1/btnMenu") != null));
            // Runs frames in the room so the queue has time to misfire before sign_in is checked.
            h.Frames(30);
            Assert.Null(HostInput.Find(Popup + "sign_in"));

            // Back in the lobby the queue starts again without the popups already queued once.
            Click("Canvas/RootUI/dock_game/leftEdge/1/btnMenu");
            Click("Canvas/RootUI/dock_game/leftEdge/1/btnMenu/menu/btn_leave");
            // Back in the lobby the queue reaches member_reward, and certification and the notice
            // do not open again.
            Assert.True(h.RunUntil(() => Global.currentScene == "lobby" && HostInput.Find(Popup + "member_reward") != null));
            Assert.Null(HostInput.Find(Popup + "certification"));
            Assert.Null(HostInput.Find(Popup + "notice"));
        }

        [Fact]
        public void StartUpPopupsGoOnAfterTheFestivalCheckInAndTheMemberReward()
        {
            // The server has the festival check-in on, one flap notice and a month card, so all
            // five windows below are queued.
            using var h = Lobby(u => u.MemCardDays = 30, closeNotices: false, hall: s => { s.ActivityCheckin = 1; s.FlapNotices.Add("新春活动开启"); });
            // Each window must open in this order, and only after the one before it has closed.
            foreach (string window in new[] { "festival_main", "certification", "3day_gift", "sign_in", "member_reward" })
            {
                Assert.True(h.RunUntil(() => HostInput.Find(Popup + window) != null), window);
                Click(Popup + window + "/anchor/btn_close");
                Assert.True(h.RunUntil(() => HostInput.Find(Popup + window) == null));
            }
            // The last entry, the flap face, downloads the activity group and marks the flap seen.
            Assert.True(h.RunUntil(() => NoticeFlapData.inst.FlapUserId == Me.userId));
        }

        [Fact]
        public void AnExchangeCodePaysOnceAndAWrongOneIsRefused()
        {
            using var h = Lobby();
            long gold = OnServer(h, u => u.Gold);
            Click(L + "btn_menu");
            Click(L + "menu/list/btn_code");
            Assert.True(h.RunUntil(() => HostInput.Find(Popup + "code") != null));
            // A code the server does not know brings up the wrong-code tip.
            Assert.True(HostInput.Type(Popup + "code/anchor/input", "NOPE"));
            Click(Popup + "code/anchor/btn_ok");
            Assert.True(h.RunUntil(() => HostInput.Describe(Popup + "message_tip").Contains("输入的兑换码有误")));

            Assert.True(HostInput.Type(Popup + "code/anchor/input", "fish2024"));
            Click(Popup + "code/anchor/btn_ok");
            // A valid code pays 20000 gold.
            Assert.True(h.RunUntil(() => Me.HandlerGetGold() == gold + 20000));
            // Sending the same code again brings up the already-used tip, and the server gold
            // stays at one payment.
            Click(Popup + "code/anchor/btn_ok");
            Assert.True(h.RunUntil(() => HostInput.Describe(Popup + "message_tip").Contains("您已经使用过这个兑换码了")));
            Assert.Equal(gold + 20000, OnServer(h, u => u.Gold));
        }

        [Fact]
        public void DailyQuestBoxesFollowTheActiveValueAndTheClaimedList()
        {
            using var h = new Harness();
            Offline(h);
            // Quests 1, 2, 3 and 77, a total of 40, and box 1 already claimed.
            Reply("daily_quest", "update", new
            {
                totalValue = 40,
                list = new[] { new { Id = "1", v = 500 }, new { Id = "2", v = 10 }, new { Id = "3", v = 3 }, new { Id = "77", v = 1 } },
                gotReward = new[] { 1 },
            });
            ActivityDailyTask tasks = ActivityDailyTask.inst;
            // Box states are 2 for claimed box 1, 1 for box 2 (reachable with 40) and 0 for the
            // rest. Quest 1 comes last, not in reply order, and unknown id 77 is dropped with a
            // logged warning.
            Assert.Equal(new[] { 2, 1, 0, 0, 0 }, tasks.rewardStatue);
            Assert.Equal(new[] { 2, 3, 1 }, tasks.items.Select(t => t.id));
            Assert.True(h.Logged("Warning: 77"));

            // The claim reply has no active value: the boxes are worked out from the last one.
            Reply("daily_quest", "reward", new
            {
                rewardLevel = 2, position_id = 2, gotReward = new[] { 1, 2 },
                gifts = new[] { new { name = "user:chip", count = 10000 } },
            });
            // Box 2 moves from 1 to 2 through gotReward. The rest stay 0, because the kept active
            // value is still 40.
            Assert.Equal(new[] { 2, 2, 0, 0, 0 }, tasks.rewardStatue);
            // The single chip gift is stored with _id 101.
            Assert.Equal(101, tasks.gifts.Single()._id);
        }

        [Fact]
        public void CheckInInfoOpensTheWindowAndOnlyAnAcceptedCheckInCloses()
        {
            using var h = new Harness();
            Offline(h);
            // An update reply that allows a check-in today opens the sign-in window without any
            // click, showing the two checked days.
            Reply("month_checkin_fish", "update_new", new
            {
                code = 0, today = 5, checkedToday = 0, days = new[] { 1, 2 }, count = 2,
                nextRewards = new[] { new { name = "user:chip", count = 3000 } },
            });
            Assert.True(Sign.canSign);
            Assert.Equal("2", Text(Popup + "sign_in/anchor/count"));
            Assert.True(HostInput.Click(Popup + "sign_in/anchor/btn_checkin"));
            Assert.True(Sent(h, "month_checkin_fish", "checkin_new"));

            // A non-zero code leaves canSign set and sends no refresh.
            Reply("month_checkin_fish", "checkin_new", new { code = 1 });
            Assert.True(Sign.canSign);
            Assert.False(Sent(h, "month_checkin_fish", "update_new"));

            // Code 0 clears canSign and asks the server for fresh check-in info.
            Reply("month_checkin_fish", "checkin_new", new { code = 0, rewards = new[] { new { name = "user:chip", count = 3000 } } });
            Assert.False(Sign.canSign);
            Assert.True(Sent(h, "month_checkin_fish", "update_new"));
            // The refreshed info, with today checked, shows count 3, disables the button and shows
            // the done mark.
            Reply("month_checkin_fish", "update_new", new { code = 0, today = 5, checkedToday = 1, days = new[] { 1, 2, 5 }, count = 3 });
            Assert.Equal("3", Text(Popup + "sign_in/anchor/count"));
            Assert.False(HostInput.Find(Popup + "sign_in/anchor/btn_checkin").GetComponent<Button>().interactable);
            Assert.True(Active(Popup + "sign_in/anchor/done"));
        }
    }
}
