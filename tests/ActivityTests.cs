using System;
using System.Linq;
using Fish;
using GameServer;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    /// <summary>
    /// Activities (issue 12): hatching eggs, the lucky wheel, the dole wheel, the pearl gift and the
    /// magic box, through their windows as a user clicks them. The lobby views are not in main yet:
    /// each activity is opened by its entry code (UserBag's "hatch" action, Shop.OnEnable's wheel
    /// start, DoleBtn, MagicBoxButton) after logging in by the login view's clicks.
    /// </summary>
    public class ActivityTests
    {
        readonly ITestOutputHelper o;
        public ActivityTests(ITestOutputHelper o) { this.o = o; }

        const string P = "Canvas/Popup/";
        const string T = "hatch_main/anchor/hatchTab/";

        /// <summary>Logs player 10001 in as a guest by the login view's clicks and waits for the lobby.</summary>
        static Harness LogIn(Action<User> setup = null)
        {
            const string L = P + "login/";
            Me.ForceLogout();
            Global.userList = null;
            var h = new Harness(s => { var u = s.Login("10001"); u.Exp = 100; setup?.Invoke(u); });
            h.Launch();
            Assert.True(h.RunUntil(() => HostInput.Find(L + "PrivacyTip") != null));
            Assert.True(HostInput.Click(L + "PrivacyTip/normal/btnAgree"));
            Assert.True(h.RunUntil(() => HostInput.Find(L + "LoginView/LoginButtons").activeSelf));
            Assert.True(HostInput.Click(L + "privacy/toggle"));
            Assert.True(HostInput.Click(L + "LoginView/LoginButtons/btnRight"));
            Assert.True(h.RunUntil(() => Global.currentScene == "lobby" && GameObject.Find("Canvas/loading") == null));
            return h;
        }

        static User Player(Harness h) => h.Server.State.Users["10001"];
        static T Server<T>(Harness h, Func<User, T> read)
        {
            lock (h.Server.State.SyncRoot) return read(Player(h));
        }

        static void Click(string path) => Assert.True(HostInput.Click(P + path), path);
        static GameObject Find(string path) => HostInput.Find(P + path);
        static string Label(string path) => Find(path).GetComponent<Text>().text;
        static string Box => Find("message_box/anchor/text_content").GetComponent<TextMeshProUGUI>().text;

        /// <summary>UserBag's "hatch" action: the hatch window, its pits laid out from the server.</summary>
        static void OpenHatch(Harness h, string firstPitTime)
        {
            UIPopup.Load("ui_hatch", "hatch_main", false);
            Assert.True(h.RunUntil(() => Label(T + "pits/pit1/emptyPit/labTime") == firstPitTime));
        }

        [Fact]
        public void HatchAnEggSpeedItUpAndCollectIt()
        {
            using var h = LogIn(u => u.Diamond = 30);
            OpenHatch(h, "");
            Assert.True(h.RunUntil(() => Label(T + "eggs/egg1/labNum") == "1"));
            Click(T + "eggs/egg1/egg");
            Assert.Equal("孵化时间:10分钟", Find("hatch_item_view/anchor/mature").GetComponent<TextMeshProUGUI>().text);
            Click("hatch_item_view/anchor/btnOk");
            Assert.True(h.RunUntil(() => Label(T + "pits/pit1/emptyPit/labTime") == "00:10:00"));
            Assert.Equal("0", Label(T + "eggs/egg1/labNum"));

            Click(T + "pits/pit1/emptyPit/btnAcc");
            Assert.Equal("11", Label("hatch_buy_tip/anchor/labCost"));
            Click("hatch_buy_tip/anchor/btnOk");
            Assert.True(h.RunUntil(() => Find("hatch_open_lottery") != null));
            Assert.Equal("2万", Label("hatch_open_lottery/anchor/wheel/slot3/text"));
            Assert.Equal("1", Label("hatch_open_lottery/anchor/wheel/slot4/text"));
            Assert.True(h.RunUntil(() => Find("reward_5") != null));
            Assert.Equal("20000", Label("reward_5/anchor/bg/1/num"));
            Assert.Equal("1", Label("reward_5/anchor/bg/2/num"));

            Assert.False(Find(T + "pits/pit1/emptyPit").activeSelf);
            Assert.Equal(19, HandlerPlayerProperty.inst.diamond);
            Assert.Equal(Server(h, u => u.Gold), Me.HandlerGetGold());
            Assert.Equal(30000, Me.HandlerGetGold());
            Assert.Equal(0, Server(h, u => u.Pits.Count));
        }

        /// <summary>
        /// Pit 1 ripe, pit 2 hatching with 125 s left: no pit is free for another egg; the ripe one
        /// collects for nothing, the hatching one speeds up for 125/60+1 = 3 diamonds (the shop is
        /// offered when they are short) or is destroyed after a confirmation.
        /// </summary>
        [Fact]
        public void RipeAndHatchingPitsCollectSpeedUpOrDestroy()
        {
            using var h = LogIn(u =>
            {
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                u.Diamond = 2;
                u.Items[13727] = 1;
                u.Pits[1] = new Pit { Egg = 13726, Start = now - 700, Seconds = 600 };
                u.Pits[2] = new Pit { Egg = 13727, Start = now - 1075, Seconds = 1200 };
            });
            OpenHatch(h, "可孵化");
            Assert.Equal(1f, Find(T + "pits/pit1/emptyPit/proBar").GetComponent<Image>().fillAmount);
            Assert.False(Find(T + "pits/pit1/emptyPit/btnAcc").activeSelf);
            Assert.StartsWith("00:02:0", Label(T + "pits/pit2/emptyPit/labTime"));
            Assert.True(Find(T + "pits/pit2/emptyPit/stars/star2").activeSelf);

            Click(T + "eggs/egg2/egg");
            Click("hatch_item_view/anchor/btnOk");
            Assert.True(h.RunUntil(() => HostInput.Describe("Canvas").Contains("孵化位已满，放入失败。")));

            Click(T + "pits/pit2/emptyPit/btnAcc");
            Assert.Equal("3", Label("hatch_buy_tip/anchor/labCost"));
            Click("hatch_buy_tip/anchor/btnOk");
            Assert.Equal("钻石不足", Box);
            Click("message_box/anchor/btn_cancel");
            Assert.True(h.RunUntil(() => Find("message_box") == null));

            Click(T + "pits/pit1/Button");
            Assert.True(h.RunUntil(() => Find("hatch_open_egg") != null));
            Assert.Equal(2, HandlerPlayerProperty.inst.diamond);

            Click(T + "pits/pit2/Button");
            Assert.Equal("您确定要销毁这个蛋吗", Box);
            Click("message_box/anchor/btn_ok");
            Assert.True(h.RunUntil(() => !Find(T + "pits/pit2/emptyPit").activeSelf));
            Assert.Equal(0, Server(h, u => u.Pits.Count));
            Assert.Equal(1, Server(h, u => u.ItemCount(13727)));
        }

        /// <summary>The first locked pit opens for 50 conch; the next one costs 100, and with
        /// the 10 left the shop is offered instead of a request.</summary>
        [Fact]
        public void LockedPitsUnlockForTheirConchPrice()
        {
            using var h = LogIn(u => u.Conch = 60);
            OpenHatch(h, "");
            Assert.True(Find(T + "pits/pit3/lockImg").activeSelf);
            Click(T + "pits/pit3/Button");
            Assert.Equal("50", Label("hatch_buy_tip/anchor/labCost"));
            Assert.True(Find("hatch_buy_tip/anchor/conchIcon").activeSelf);
            o.WriteLine("conch " + HandlerPlayerProperty.inst.conch);
            Click("hatch_buy_tip/anchor/btnOk");
            h.RunUntil(() => !Find(T + "pits/pit3/Button").activeSelf, 100);
            o.WriteLine(HostInput.Describe("Canvas"));
            Assert.True(h.RunUntil(() => !Find(T + "pits/pit3/Button").activeSelf));
            Assert.False(Find(T + "pits/pit3/lockImg").activeSelf);
            Assert.Equal(3, Server(h, u => u.PitsUnlocked));
            Assert.True(h.RunUntil(() => HandlerPlayerProperty.inst.conch == 10));

            Click(T + "pits/pit4/Button");
            Assert.Equal("100", Label("hatch_buy_tip/anchor/labCost"));
            Click("hatch_buy_tip/anchor/btnOk");
            Assert.Equal("点券不足，是否前往商城购买？", Box);
            h.Frames(10);
            Assert.Equal(3, Server(h, u => u.PitsUnlocked));
        }
    }
}
