using System.Linq;
using Fish;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Lobby social, profile and rewards (issue 11).</summary>
    public class SocialTests
    {
        const string Popup = "Canvas/Popup/";

        // Offline: the login scene (it has the popup layer) with no connection, so requests only
        // show in the log ("not sent: ...") and server replies are handed to NetCenter here.
        static void Offline(Harness h)
        {
            h.Launch();
            Assert.True(h.RunUntil(() => Global.currentScene == "login" && HostInput.Find("Canvas/Popup") != null));
        }

        static void Reply(string cmd, string action, object result)
        {
            JObject r = JObject.FromObject(result);
            r["action"] = action;
            NetCenter.Dispatch(new JObject { ["cmd"] = cmd, ["result"] = r });
        }

        static bool Sent(Harness h, string cmd, string action) =>
            h.Logged("not sent: {\"cmd\":\"" + cmd + "\",\"params\":{\"action\":\"" + action + "\"");

        static string Text(string path) => HostInput.Find(path).GetComponent<TextMeshProUGUI>().text;

        static bool Active(string path) => HostInput.Find(path)?.activeInHierarchy ?? false;

        // The start-up state of a player who is not new: no restriction, certified, nothing queued.
        static void QuietStart()
        {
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

        static bool DoleTried(Harness h) => HostInput.Find(Popup + "dole_main") != null || h.Logged("ui_dole, dole_main");

        [Fact]
        public void StartUpPopupsOpenOneAfterAnotherInQueueOrder()
        {
            using var h = new Harness();
            Offline(h);
            QuietStart();
            Sign.canSign = true;
            ThreeDayGiftModel.inst.canShow = true;
            ThreeDayGiftModel.inst.isRewardGeted = false;
            LobbyPopNotice.isFirstFish = true;
            LobbyPopNotice.inst.autoHallNotice = true;
            Hall.notice_url = "维护公告";

            LobbyPopNotice.inst.Init();
            LobbyPopNotice.inst.ShowNotice();
            Assert.True(Sent(h, "game", "get_pinball_v1_info"));
            Assert.Null(HostInput.Find(Popup + "notice"));
            // No pinball balls: the pinball reply moves the queue on.
            Reply("game", "get_pinball_v1_info", new { ballNum = 0, isReconnect = false });
            Assert.True(h.RunUntil(() => Text(Popup + "notice/anchor/text") == "维护公告"));
            Assert.Null(HostInput.Find(Popup + "3day_gift"));

            Assert.True(HostInput.Click(Popup + "notice/anchor/btn_close"));
            Assert.True(h.RunUntil(() => HostInput.Find(Popup + "notice") == null && HostInput.Find(Popup + "3day_gift") != null));
            Assert.False(Sent(h, "month_checkin_fish", "update_new"));

            Assert.True(HostInput.Click(Popup + "3day_gift/anchor/btn_close"));
            Assert.True(h.RunUntil(() => HostInput.Find(Popup + "3day_gift") == null && Sent(h, "month_checkin_fish", "update_new")));
            Reply("month_checkin_fish", "update_new", new { code = 0, today = 5, checkedToday = 0, days = new int[0], count = 0 });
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
            Certificate.inst.loginLimitCode = 30004;
            LobbyPopNotice.inst.Init();
            for (int i = 0; i < 3; i++)
                LobbyPopNotice.inst.ShowNotice();
            Assert.False(Sent(h, "game", "get_pinball_v1_info"));
            Assert.False(Sent(h, "month_checkin_fish", "update_new"));

            QuietStart();
            Sign.canSign = true;
            Me.monthMemCanCheckin = true;
            DoleData.inst.showType = 1;
            LobbyPopNotice.inst.Init();
            LobbyPopNotice.inst.ShowNotice();
            LobbyPopNotice.inst.ShowNotice();
            Assert.True(Sent(h, "month_checkin_fish", "update_new"));
            Me.monthMemCanCheckin = false;
            for (int i = 0; i < 3; i++)
                LobbyPopNotice.inst.ShowNotice();
            Assert.False(DoleTried(h));
            Me.monthMemCanCheckin = true;
            LobbyPopNotice.inst.ShowNotice();
            LobbyPopNotice.inst.ShowNotice();
            Assert.True(DoleTried(h));
        }

        [Fact]
        public void DailyQuestBoxesFollowTheActiveValueAndTheClaimedList()
        {
            using var h = new Harness();
            Offline(h);
            Reply("daily_quest", "update", new
            {
                totalValue = 40,
                list = new[] { new { Id = "1", v = 500 }, new { Id = "2", v = 10 }, new { Id = "3", v = 3 }, new { Id = "77", v = 1 } },
                gotReward = new[] { 1 },
            });
            ActivityDailyTask tasks = ActivityDailyTask.inst;
            Assert.Equal(new[] { 2, 1, 0, 0, 0 }, tasks.rewardStatue);
            Assert.Equal(new[] { 2, 3, 1 }, tasks.items.Select(t => t.id));
            Assert.True(h.Logged("Warning: 77"));

            // The claim reply has no active value: the boxes are worked out from the last one.
            Reply("daily_quest", "reward", new
            {
                rewardLevel = 2, position_id = 2, gotReward = new[] { 1, 2 },
                gifts = new[] { new { name = "user:chip", count = 10000 } },
            });
            Assert.Equal(new[] { 2, 2, 0, 0, 0 }, tasks.rewardStatue);
            Assert.Equal(101, tasks.gifts.Single()._id);
        }

        [Fact]
        public void CheckInInfoOpensTheWindowAndOnlyAnAcceptedCheckInCloses()
        {
            using var h = new Harness();
            Offline(h);
            Reply("month_checkin_fish", "update_new", new
            {
                code = 0, today = 5, checkedToday = 0, days = new[] { 1, 2 }, count = 2,
                nextRewards = new[] { new { name = "user:chip", count = 3000 } },
            });
            Assert.True(Sign.canSign);
            Assert.Equal("2", Text(Popup + "sign_in/anchor/count"));
            Assert.True(HostInput.Click(Popup + "sign_in/anchor/btn_checkin"));
            Assert.True(Sent(h, "month_checkin_fish", "checkin_new"));

            Reply("month_checkin_fish", "checkin_new", new { code = 1 });
            Assert.True(Sign.canSign);
            Assert.False(Sent(h, "month_checkin_fish", "update_new"));

            Reply("month_checkin_fish", "checkin_new", new { code = 0, rewards = new[] { new { name = "user:chip", count = 3000 } } });
            Assert.False(Sign.canSign);
            Assert.True(Sent(h, "month_checkin_fish", "update_new"));
            Reply("month_checkin_fish", "update_new", new { code = 0, today = 5, checkedToday = 1, days = new[] { 1, 2, 5 }, count = 3 });
            Assert.Equal("3", Text(Popup + "sign_in/anchor/count"));
            Assert.False(HostInput.Find(Popup + "sign_in/anchor/btn_checkin").GetComponent<Button>().interactable);
            Assert.True(Active(Popup + "sign_in/anchor/done"));
        }
    }
}
