using System;
using System.Linq;
using Fish;
using GameServer;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Activities: hatching eggs, the lucky wheel, the dole wheel, the pearl gift and the
    /// magic box, through their windows as a user clicks them, after logging in by the login view's
    /// clicks and the lobby's controls: the bag's "hatch" action, the shop's gold buy, the magic
    /// box's dock button, the first room (the pearl button, the egg entry). The dole button's dock
    /// shows only once the offer is known, which nothing asks for before the window does: the
    /// button's code (DoleBtn.OnBtnDole) opens it.
    /// </summary>
    public class ActivityTests
    {
        const string P = "Canvas/Popup/";
        const string T = "hatch_main/anchor/hatchTab/";

        /// <summary>Logs player 10001 in as a guest by the login view's clicks and waits for the lobby.</summary>
        /// <summary>Logs in as a guest and runs until the lobby is up, or until the given condition holds.</summary>
        static Harness LogIn(Action<User> setup = null, Action<State> state = null, Func<bool> until = null, string stateFile = null)
        {
            const string L = P + "login/";
            Me.ForceLogout();
            Global.userList = null;
            var h = new Harness(stateFile != null ? Harness.StateFile(stateFile) : s => { var u = s.Login("10001"); u.Exp = 100; setup?.Invoke(u); state?.Invoke(s); });
            h.Launch();
            Assert.True(h.LogInAsGuest());
            Assert.True(h.RunUntil(until ?? (() => Global.currentScene == "lobby" && GameObject.Find("Canvas/loading") == null
                && HostInput.Find("Canvas/UI/lobby") != null)));
            if (until == null) h.CloseLobbyNotices();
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

        /// <summary>
        /// The lobby's bag button, an egg's "hatch" button: the hatch window, its pits and eggs
        /// laid out from the server.
        /// </summary>
        static void OpenHatch(Harness h, string firstPitTime, int eggId = 3726)
        {
            Assert.True(HostInput.Click("Canvas/UI/lobby/btn_pack"));
            h.Frames(2);
            int cell = Bag.itemArr.FindIndex(i => i.itemId == eggId);
            HostInput.Find(P + "bag/anchor/scroll/content").transform.GetChild(cell).GetComponent<Button>().Press();
            Click("bag/anchor/detail/btn_right");
            Assert.True(h.RunUntil(() => Find("bag") == null && Find(T + "eggs/egg1/labNum") is GameObject egg
                && egg.GetComponent<Text>().text != "" && Label(T + "pits/pit1/emptyPit/labTime") == firstPitTime));
        }

        [Fact]
        public void HatchAnEggSpeedItUpAndCollectIt()
        {
            using var h = LogIn(u => u.Diamond = 30);
            OpenHatch(h, "");
            Assert.Equal("1", Label(T + "eggs/egg1/labNum"));
            Click(T + "eggs/egg1/egg");
            Assert.Equal("孵化时间:10分钟", Find("hatch_item_view/anchor/mature").GetComponent<TextMeshProUGUI>().text);
            Click("hatch_item_view/anchor/btnOk");
            // Ten minutes to hatch (the countdown may have ticked already).
            Assert.True(h.RunUntil(() => Label(T + "pits/pit1/emptyPit/labTime") is "00:10:00" or "00:09:59" or "00:09:58"));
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
            // The wallet's new sums come after the reply.
            Assert.True(h.RunUntil(() => HandlerPlayerProperty.inst.diamond == 19 && Me.HandlerGetGold() == 30000));
            Assert.Equal(Server(h, u => u.Gold), Me.HandlerGetGold());
            Assert.Equal(0, Server(h, u => u.Pits.Count));
        }

        /// <summary>
        /// Pit 1 ripe, pit 2 hatching with about 150 s left: no pit is free for another egg; the
        /// ripe one collects for nothing, the hatching one speeds up for 150/60+1 = 3 diamonds (the
        /// shop is offered when they are short) or is destroyed after a confirmation.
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
                u.Pits[2] = new Pit { Egg = 13727, Start = now - 1050, Seconds = 1200 };
            });
            OpenHatch(h, "可孵化", 3727);
            Assert.Equal(1f, Find(T + "pits/pit1/emptyPit/proBar").GetComponent<Image>().fillAmount);
            Assert.False(Find(T + "pits/pit1/emptyPit/btnAcc").activeSelf);
            Assert.StartsWith("00:02:", Label(T + "pits/pit2/emptyPit/labTime"));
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

        /// <summary>The first locked pit opens for 50 conch; the next one costs 100, more than
        /// the player has, and the shop is offered instead of a request.</summary>
        [Fact]
        public void LockedPitsUnlockForTheirConchPrice()
        {
            using var h = LogIn(u => u.Conch = 60);
            OpenHatch(h, "");
            Assert.True(Find(T + "pits/pit3/lockImg").activeSelf);
            Click(T + "pits/pit3/Button");
            Assert.Equal("50", Label("hatch_buy_tip/anchor/labCost"));
            Assert.True(Find("hatch_buy_tip/anchor/conchIcon").activeSelf);
            Click("hatch_buy_tip/anchor/btnOk");
            Assert.True(h.RunUntil(() => !Find(T + "pits/pit3/Button").activeSelf));
            Assert.False(Find(T + "pits/pit3/lockImg").activeSelf);
            Assert.Equal(3, Server(h, u => u.PitsUnlocked));
            Assert.True(h.RunUntil(() => Find("hatch_buy_tip") == null));

            Click(T + "pits/pit4/Button");
            Assert.Equal("100", Label("hatch_buy_tip/anchor/labCost"));
            Click("hatch_buy_tip/anchor/btnOk");
            Assert.Equal("点券不足，是否前往商城购买？", Box);
            h.Frames(10);
            Assert.Equal(3, Server(h, u => u.PitsUnlocked));
        }

        /// <summary>In a room the egg entry asks for the hatch state and the window opens on it,
        /// with the server's pits.</summary>
        [Fact]
        public void TheRoomsEggEntryOpensTheHatchWindow()
        {
            using var h = LogIn(u => u.Pits[1] = new Pit { Egg = 13728, Start = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 2000, Seconds = 1800 });
            Assert.True(HostInput.Click("Canvas/UI/lobby_mode_new/list/room1"));
            Assert.True(h.RunUntil(() => Game.playing && UnityEngine.Object.FindObjectOfType<GameEffectEggDrop>() != null));
            Assert.True(HostInput.Click(HostInput.PathOf(UnityEngine.Object.FindObjectOfType<GameEffectEggDrop>().transform.parent)));
            Assert.True(h.RunUntil(() => Find(T + "pits/pit1/emptyPit/labTime") is GameObject t && t.GetComponent<Text>().text == "可孵化"));
            Assert.True(Find(T + "pits/pit1/emptyPit/stars/star3").activeSelf);
            Assert.False(Hatch.Instance.isShowWindow);
        }

        /// <summary>On the merge tab two 1-star eggs picked from the stock merge; the tip and
        /// the stock follow the server's result (a 2-star egg, or one 1-star egg back).</summary>
        [Fact]
        public void TwoEggsOfOneStarMergeOnTheMergeTab()
        {
            using var h = LogIn(stateFile: "player.json");
            OpenHatch(h, "");
            const string S = "hatch_main/anchor/synthesizeTab/";
            Click("hatch_main/anchor/toggles/toggle2");
            Assert.True(Find(S).activeSelf);
            Assert.Equal("2", Label(S + "eggs/egg1/labNum"));
            Click(S + "eggs/egg1/egg");
            Click(S + "eggs/egg1/egg");
            Assert.Equal("0", Label(S + "eggs/egg1/labNum"));
            Assert.True(Find(S + "slot2/egg").activeSelf);

            Click(S + "btnSynthesize");
            bool up = false;
            Assert.True(h.RunUntil(() => (up = Server(h, u => u.ItemCount(13727)) == 1) || Server(h, u => u.ItemCount(13726)) == 1));
            Assert.True(h.RunUntil(() => HostInput.Describe("Canvas").Contains(up ? "合成成功，获得2星蛋" : "合成失败")));
            Assert.False(Find(S + "slot1/egg").activeSelf);
            Click("hatch_main/anchor/toggles/toggle1");
            Assert.True(Find(T).activeSelf);
            Click("hatch_main/anchor/toggles/toggle2");
            // The bag's new counts come after the merge's reply.
            Assert.True(h.RunUntil(() => Label(S + "eggs/egg1/labNum") == "1"));
        }

        // ---- lucky wheel ----

        const string W = "lucky_wheel_start/";

        /// <summary>
        /// The wheel's way in: with the wheel activity open (pushed at login), a gold pack bought
        /// with vouchers in the shop (the lobby's wheel button opens it on the gold tab) ends in
        /// the wheel's message box, whose click opens the wheel.
        /// </summary>
        static void OpenWheelFromTheShop(Harness h)
        {
            Assert.True(h.RunUntil(() => ActivityLuckyWheelModel.activityStep == 1 && ShopData.inst.chipList.Count > 0));
            Assert.True(HostInput.Click("Canvas/UI/lobby/btn_lucky_wheel"));
            h.Frames(1);
            UnityEngine.Object.FindObjectsOfType<NewerShopItem>().First(i => i.id == "TY28CHIP000010").btnItem.Press();
            Click("message_box/anchor/btn_ok");
            Assert.True(h.RunUntil(() => Find("lucky_wheel_message_box") != null));
            Click("lucky_wheel_message_box");
            Assert.NotNull(Find(W));
            Assert.True(h.RunUntil(() => Find("message_box") == null));
        }

        [Fact]
        public void SpinTheLuckyWheelAndGetTheGoldOfTheServersResult()
        {
            using var h = LogIn(u => { u.WheelOpen = true; u.Conch = 100; });
            OpenWheelFromTheShop(h);
            Assert.True(h.RunUntil(() => Label(W + "wheel/ring1/slot0/text") == "130%"));
            Assert.Equal("60万", Label(W + "right/purchaseGold"));
            Assert.Equal("300%", Label(W + "right/multiple"));

            Click(W + "bottom/btnBuy");
            Assert.Equal("是否花费60点券参与幸运转转转？", Box);
            Click("message_box/anchor/btn_ok");
            Assert.True(h.RunUntil(() => Server(h, u => u.WheelRound) >= 0 && ActivityLuckyWheelModel.activityStep == 2));
            int bonus = Server(h, u => u.WheelBonus);
            long gold = 600000L * (100 + bonus) / 100;
            h.Frames(30);
            Click(W + "wheel/btnStart");
            Assert.True(h.RunUntil(() => Find(W + "result").activeSelf && Label(W + "result/buyMultiple") != ""));
            Assert.Equal((bonus + 100) + "%", Label(W + "result/buyMultiple"));
            Assert.Equal((600000L * (100 + bonus) / 100).ToString("#,0"), Label(W + "result/totleGold"));
            Assert.True(h.RunUntil(() => ActivityLuckyWheelModel.activityStep == 0));

            Assert.True(h.RunUntil(() => Find("reward_5") != null && Find(W) == null));
            Assert.Equal(gold.ToString(), Label("reward_5/anchor/bg/1/num"));
            Assert.Equal(Server(h, u => u.Gold), Me.HandlerGetGold());
            Assert.Equal(-1, Server(h, u => u.WheelRound));
        }

        /// <summary>With vouchers short of the spin, the wheel offers the voucher pack for real
        /// money; the SDK answers cancelled, and nothing is spun.</summary>
        [Fact]
        public void ASpinThatNeedsATopUpEndsCancelledWithoutSpinning()
        {
            using var h = LogIn(u => { u.WheelOpen = true; u.Conch = 10; u.Verified = true; u.Age = 30; });
            OpenWheelFromTheShop(h);
            Click(W + "bottom/btnBuy");
            Click("message_box/anchor/btn_ok");
            Assert.True(h.RunUntil(() => Box == "点券不足60，是否购买60点券？充值成功后直接购买幸运转转转"));
            Click("message_box/anchor/btn_ok");

            Assert.True(h.RunUntil(() => h.Logged("SDK: order ") && Box == "哎～～充值未能成功！渔场里又少了一个高富帅了！"));
            Assert.Equal(1, ActivityLuckyWheelModel.activityStep);
            Assert.Equal(-1, Server(h, u => u.WheelRound));
            Assert.Equal(0, Server(h, u => u.Conch));
            Assert.True(Find(W + "bottom").activeSelf);
        }

        /// <summary>
        /// A spin whose result was not closed (it ran through all three arrows to the jackpot,
        /// round 3) comes back at login: the lobby opens the wheel on the result, which shows the
        /// jackpot's bonus, tells the server it was seen and pays base × (100 + 200)%.
        /// </summary>
        [Fact]
        public void AnOpenJackpotResultIsShownAgainAtLoginAndPaid()
        {
            // The result shows for eleven seconds, which may end before the lobby's loading does.
            using var h = LogIn(u => { u.WheelOpen = true; u.WheelRound = 3; u.WheelIndex = 0; u.WheelBonus = 200; },
                until: () => Find(W + "result") is GameObject r && r.activeSelf && Label(W + "result/buyMultiple") != "");
            Assert.Equal("300%", Label(W + "result/buyMultiple"));
            Assert.Equal("1,800,000", Label(W + "result/totleGold"));
            Assert.True(Find(W + "result/effectHigh").activeSelf);
            Assert.True(h.RunUntil(() => Find("reward_5") != null));
            Assert.Equal("1800000", Label("reward_5/anchor/bg/1/num"));
            Assert.True(h.RunUntil(() => ActivityLuckyWheelModel.activityStep == 0 && Server(h, u => u.WheelRound) == -1));
        }

        // ---- dole ----

        const string D = "dole_main/anchor/";

        /// <summary>DoleBtn.OnBtnDole (the dock's dole button), once the shop's products are known.</summary>
        static void OpenDole(Harness h)
        {
            Assert.True(h.RunUntil(() => ShopData.inst.GetProduct("TY28DOLEGIFT01") != null));
            var button = new GameObject("dole_btn");
            button.SetActive(false);
            button.AddComponent<DoleBtn>().OnBtnDole();
            UnityEngine.Object.Destroy(button);
        }

        /// <summary>The drawn gold once the reel has stopped and the get button is shown.</summary>
        static void DrawAndGet(Harness h)
        {
            Assert.True(h.RunUntil(() => Find("dole_win/anchor/btnGet") is GameObject b && b.activeSelf));
            Click("dole_win/anchor/btnGet");
            Assert.True(h.RunUntil(() => Find("reward_5") != null));
        }

        [Fact]
        public void BuyADoleGiftAndDrawItsExtraGold()
        {
            using var h = LogIn(u => u.Conch = 10);
            OpenDole(h);
            Assert.True(h.RunUntil(() => Label(D + "left/buy") != ""));
            Assert.Equal("5万", Label(D + "left/buy"));
            Assert.Equal("10万", Label(D + "left/extraTxt"));
            Assert.Equal(new[] { "1万", "2.5万", "5万", "10万" }, Enumerable.Range(0, 4).Select(i => Label(D + "left/reel/seg" + i + "/text")));
            Assert.Equal("6", Label(D + "left/btnBuy/price"));

            long before = Server(h, u => u.Gold);
            Click(D + "left/btnBuy");
            Assert.Equal("是否花费6点券购买超值大转盘？", Box);
            Click("message_box/anchor/btn_ok");
            Assert.True(h.RunUntil(() => Find("dole_win") != null && Find("dole_main") == null));
            Assert.Equal("50,000", Label("dole_win/anchor/gold"));
            DrawAndGet(h);

            long total = Server(h, u => u.Gold) - before;
            Assert.Equal(Utils.AbbrWan(total - 50000), Find("dole_win/anchor/extra").GetComponent<TextMeshProUGUI>().text);
            Assert.Equal(total.ToString("#,0"), Label("dole_win/anchor/total"));
            Assert.Equal(total.ToString(), Label("reward_5/anchor/bg/1/num"));
            Assert.Equal(4, Server(h, u => u.Conch));
            Assert.Null(Server(h, u => u.DolePending));
            Assert.True(h.RunUntil(() => Find("dole_win") == null && Find("dole_main") != null));
        }

        /// <summary>A gift bought but not drawn yet (the connection dropped) is drawn as soon as
        /// the offer is asked for again: the win window opens by itself.</summary>
        [Fact]
        public void ABoughtGiftNotDrawnYetIsDrawnWhenTheOfferIsAskedFor()
        {
            using var h = LogIn(u => u.DolePending = "TY28DOLEGIFT01");
            OpenDole(h);
            Assert.True(h.RunUntil(() => Find("dole_win") != null));
            DrawAndGet(h);
            Assert.Null(Server(h, u => u.DolePending));
            Assert.Equal(Server(h, u => u.Gold) - 10000, long.Parse(Label("reward_5/anchor/bg/1/num")));
        }

        // ---- pearl gift ----

        /// <summary>
        /// In a room (entered by the lobby's first room button) the pearl button
        /// comes with the room; with the task's 10 pearls collected its reward is claimed, and the
        /// reward window shows what the server paid; the next task starts.
        /// </summary>
        [Fact]
        public void ClaimThePearlGiftInARoom()
        {
            PearlGiftData.inst = new PearlGiftData();
            using var h = LogIn(u => u.Pearls = 10);
            Assert.True(HostInput.Click("Canvas/UI/lobby_mode_new/list/room1"));
            Assert.True(h.RunUntil(() => Game.playing && UnityEngine.Object.FindObjectOfType<PearlGiftBtn>() != null
                && PearlGiftData.inst.msgPearlGiftTaskInfo != null));
            var button = UnityEngine.Object.FindObjectOfType<PearlGiftBtn>();
            Assert.Equal(10, (int)PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.require_peal_count);

            Assert.True(HostInput.Click(HostInput.PathOf(button.transform.Find("progress_bg/img_icon_bg"))));
            Assert.True(h.RunUntil(() => Find("reward_5") != null));
            Assert.Equal("20000", Label("reward_5/anchor/bg/1/num"));
            Assert.Equal(2, Server(h, u => u.PearlTask));
            Assert.Equal(0, Server(h, u => u.Pearls));
            Assert.Equal(20, PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.require_peal_count);
        }

        // ---- magic box ----

        [Fact]
        public void OpenTheMagicBoxAndSpinItsDailyTry()
        {
            using var h = LogIn(stateFile: "hall.json");
            Assert.True(h.RunUntil(() => UnityEngine.Object.FindObjectOfType<MagicBoxButton>() != null));
            Assert.True(HostInput.Click(HostInput.PathOf(UnityEngine.Object.FindObjectOfType<MagicBoxButton>().transform)));
            const string M = "activity_magicbox/anchor/";
            Assert.True(h.RunUntil(() => Find(M + "slotTimes") is GameObject t && t.GetComponent<Text>().text == "1"));
            Assert.Equal("x2000", Label(M + "grid/box1/num"));
            Assert.Equal("x50", Label(M + "grid/box5/num"));

            Click(M + "btnSlot");
            Assert.True(h.RunUntil(() => Find("reward_5") != null));
            int pos = Server(h, u => u.MagicUsed.Single());
            Assert.True(Find(M + "grid/box" + pos + "/used").activeSelf);
            Assert.Equal(Label(M + "grid/box" + pos + "/num").Substring(1), Label("reward_5/anchor/bg/1/num"));
            Assert.True(h.RunUntil(() => Label(M + "slotTimes") == "0"));

            Click(M + "btnSlot");
            Assert.True(h.RunUntil(() => HostInput.Describe("Canvas").Contains("抽奖次数用完")));
            Assert.Equal(0, Server(h, u => u.MagicSlots));
            Assert.Single(Server(h, u => u.MagicUsed));
        }
    }
}
