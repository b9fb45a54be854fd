/*
 * Drives the game through a Harness: each test seeds the server's player or loads a saved state
 * file, logs in as a guest, and opens the bag or the equip window. It then presses buttons by
 * scene path through HostInput, as a user would. Results that depend on a server reply are awaited
 * with RunUntil. They are then checked in the client's statics (Bag, Me, Weapon, Wing) and, where
 * possible, in the server's user record, read under its SyncRoot lock. The server keys an item by
 * the bag's id plus 10000, so seeding 13111 gives what Bag reports as 3111.
 */
using System;
using System.Linq;
using Fish;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The bag (view, use, buy, sell, phone card), cannons (change, upgrade) and forge.
    /// </summary>
    public class BagTests
    {
        const string BagPath = "Canvas/Popup/bag/anchor/";
        const string GunPath = "Canvas/Popup/gun/anchor/changeGun/";

        /// <summary>
        /// Starts the program and signs in as a guest through the login view, as a user clicks it,
        /// into the lobby. setup changes the server's player (10001, the guest's id) before that;
        /// it has played before (exp), so the lobby does not start the tutorial.
        /// </summary>
        static Harness LogIn(Action<GameServer.User> setup = null, string stateFile = null)
        {
            const string login = "Canvas/Popup/login/";
            Me.ForceLogout();
            // A state file replaces the seeding lambda, so setup is never run when stateFile is
            // given.
            var h = new Harness(stateFile != null ? Harness.StateFile(stateFile) : s => { var u = s.Login("10001"); u.Exp = 100; setup?.Invoke(u); });
            h.Launch();
            // LogInAsGuest and RunUntil report success as a bool, so each is wrapped in
            // Assert.True. A login that fails or a wait that never comes true then fails the test
            // here.
            Assert.True(h.LogInAsGuest());
            Assert.True(h.RunUntil(() => Global.currentScene == "lobby" && HostInput.Find("Canvas/Popup") != null));
            h.CloseLobbyNotices();
            return h;
        }

        /// <summary>LobbyUI.OnBtnPack's code (the lobby view has not landed yet).</summary>
        static void OpenBag(Harness h)
        {
            UIPopup.Load("ui_bag", "bag");
            // Two frames pass so the popup can build its cells before a test reads them.
            h.Frames(2);
        }

        /// <summary>LobbyUI.OnBtnGun's code: the equip window opens on the server's battery info.</summary>
        static void OpenEquip(Harness h)
        {
            Equip.showForge = true;
            NetSender.SendFishMsg("game", "get_new_battery_upgarde_info");
            // The window appears only with the reply to this request, so the test waits for the
            // gun popup rather than assuming the send opened it.
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/gun") != null));
            h.Frames(2);
        }

        /// <summary>Clicks the bag cell of an item (the cells follow Bag.itemArr's order).</summary>
        static void ClickCell(int itemId)
        {
            // FindIndex gives -1 when the bag holds no such item, and the assert turns that into a
            // failure naming the id. Otherwise the index picks the child cell; for example, the
            // third entry of itemArr is child 2.
            int index = Bag.itemArr.FindIndex(i => i.itemId == itemId);
            Assert.True(index >= 0, "no cell for " + itemId);
            HostInput.Find(BagPath + "scroll/content").transform.GetChild(index).GetComponent<Button>().Press();
        }

        static string Text(string path)
        {
            var go = HostInput.Find(path);
            // Reads the legacy Text if the object has one, else its TextMesh Pro text, so callers
            // need not know which one the view used.
            return go.GetComponent<Text>()?.text ?? go.GetComponent<TMPro.TMP_Text>().text;
        }

        /// <summary>
        /// True when any open message box shows exactly this text; boxes are checked by their text,
        /// not by their path.
        /// </summary>
        static bool BoxShows(string text) =>
            UnityEngine.Object.FindObjectsOfType<MessageBox>().Any(b => b.textContent.text == text);

        /// <summary>
        /// The bag's count for an item, or 0 when the bag has no entry for it, as after a stack is
        /// sold or used up.
        /// </summary>
        static int Count(int itemId) => Bag.inst.GetItemInfoById(itemId)?.count ?? 0;

        static int ServerCount(Harness h, int serverId)
        {
            // Takes the server-side id (bag id plus 10000) of the logged-in user's item.
            lock (h.Server.State.SyncRoot) return h.Server.State.FindUser(Me.userId).ItemCount(serverId);
        }

        // ---- jobs ----

        [Fact]
        public void BagShowsTheServersItems()
        {
            using var h = LogIn(u => { u.Items[13111] = 12; u.Items[13106] = 3; });
            OpenBag(h);

            Assert.Equal(Bag.itemArr.Count, HostInput.Find(BagPath + "scroll/content").transform.childCount);
            ClickCell(3111);
            Assert.Equal("紫水晶", Text(BagPath + "detail/item_name"));
            Assert.Equal("分解", Text(BagPath + "detail/btn_left/text"));
            Assert.Equal("出售", Text(BagPath + "detail/btn_right/text"));
            Assert.Equal(12, Count(3111));
        }

        [Fact]
        public void ResolvingCrystalsTakesTheServersCounts()
        {
            using var h = LogIn(u => u.Items[13111] = 12);
            OpenBag(h);
            ClickCell(3111);

            Assert.True(HostInput.Click(BagPath + "detail/btn_left"));
            Assert.True(BoxShows("是否分解10个紫水晶？"));
            Assert.True(HostInput.Click("Canvas/Popup/message_box/anchor/btn_ok"));
            Assert.True(h.RunUntil(() => BoxShows("分解成功，获得5个原晶石")));
            Assert.True(h.RunUntil(() => Count(3111) == ServerCount(h, 13111) && Count(3115) == ServerCount(h, 13115)));
            // 12 crystals less the 10 resolved leave 2. The wait before this first lets the bag's
            // counts of 3111 and 3115 match the server's.
            Assert.Equal(2, Count(3111));
        }

        [Fact]
        public void SellingAWholeStackEmptiesItsCell()
        {
            using var h = LogIn(u => { u.Items[13112] = 4; u.Gold = 1000; });
            OpenBag(h);
            int cells = Bag.itemArr.Count;
            ClickCell(3112);

            Assert.True(HostInput.Click(BagPath + "detail/btn_right"));
            Assert.True(HostInput.Click("Canvas/bag_sell/anchor/btn_max"));
            Assert.Equal("4", Text("Canvas/bag_sell/anchor/number"));
            // btn_max puts the whole stack of 4 in the number field. The gain of 8000 is 2000 gold
            // each, and 1000 + 8000 gives the 9000 gold checked after the sale.
            Assert.Equal("8000", Text("Canvas/bag_sell/anchor/gain"));
            Assert.True(HostInput.Click("Canvas/bag_sell/anchor/btn_ok"));

            Assert.True(h.RunUntil(() => Bag.inst.GetItemInfoById(3112) == null));
            Assert.Equal(9000, Me.HandlerGetGold());
            h.Frames(2);
            // Selling the whole stack drops its entry from the bag, so after two frames the list
            // has one cell fewer.
            Assert.Equal(cells - 1, HostInput.Find(BagPath + "scroll/content").transform.childCount);
        }

        [Fact]
        public void BuyingABombBelowVip2IsRefused()
        {
            using var h = LogIn(u => u.Items[13110] = 1);
            OpenBag(h);
            ClickCell(3110);

            Assert.True(HostInput.Click(BagPath + "detail/btn_left"));
            Assert.True(BoxShows("需要VIP2才能购买核弹技能哦"));
            // The refusal comes before any purchase window, so no bag_buy object is made.
            Assert.Null(HostInput.Find("Canvas/bag_buy"));
        }

        [Fact]
        public void PhoneCardIsExchangedForTheTypedNumber()
        {
            using var h = LogIn(stateFile: "player.json");
            OpenBag(h);
            ClickCell(3701);

            Assert.True(HostInput.Click(BagPath + "detail/btn_left"));
            Assert.True(HostInput.Type("Canvas/bag_card_use/anchor/mobile", "13800138000"));
            Assert.True(HostInput.Type("Canvas/bag_card_use/anchor/mobile_again", "13800138000"));
            Assert.True(HostInput.Click("Canvas/bag_card_use/anchor/btn_ok"));

            Assert.True(h.RunUntil(() => UnityEngine.Object.FindObjectsOfType<MessageBox>().Any(b => b.textContent.text.Contains("3个工作日"))));
            // The card is used up on both sides: it is gone from the bag, and the server holds 0
            // under its id 13701.
            Assert.True(h.RunUntil(() => Bag.inst.GetItemInfoById(3701) == null));
            Assert.Equal(0, ServerCount(h, 13701));
        }

        [Fact]
        public void ChangingTheCannonEquipsIt()
        {
            using var h = LogIn(u => u.Cannons[2] = 1);
            OpenEquip(h);
            var list = HostInput.Find(GunPath + "list/content").transform;
            // The cannon list's cells follow Weapon.allGunList, so the list index of cannon 2
            // picks its toggle.
            int index = Weapon.allGunList.IndexOf(2);

            list.GetChild(index).GetComponent<Toggle>().Press();
            Assert.Equal("装备", Text(GunPath + "btn/text"));
            Assert.True(HostInput.Click(GunPath + "btn"));

            Assert.True(h.RunUntil(() => Weapon.inst.gunCrgId == 2));
            Assert.Equal("已装备", Text(GunPath + "btn/text"));
            lock (h.Server.State.SyncRoot) Assert.Equal(2, h.Server.State.FindUser(Me.userId).GunCrgId);
        }

        /// <summary>A cannon's tier list marks the tier held (the first), and a press on the next one
        /// selects it.</summary>
        [Fact]
        public void CannonTierListMarksTheTierHeld()
        {
            using var h = LogIn(u => u.Cannons[2] = 1);
            Assert.True(HostInput.Click("Canvas/UI/lobby/btn_gun"));
            Assert.True(h.RunUntil(() => HostInput.Find(GunPath + "list/content/gun_item") != null));
            // The bracketed number picks, by position, among children of that name, here cannon
            // 2's item.
            Assert.True(HostInput.Click(GunPath + "list/content/gun_item[" + Weapon.allGunList.IndexOf(2) + "]"));
            var levels = HostInput.Find(GunPath + "levels/content").transform;
            // Reads isOn of every tier toggle in child order.
            bool[] Marks() => Enumerable.Range(0, levels.childCount).Select(i => levels.GetChild(i).GetComponent<Toggle>().isOn).ToArray();
            Assert.Equal(new[] { true, false, false }, Marks());

            // The first child named level(Clone) is the second tier, as the marks that follow
            // show.
            Assert.True(HostInput.Click(GunPath + "levels/content/level(Clone)[0]"));
            Assert.Equal(new[] { false, true, false }, Marks());
        }

        /// <summary>The bag's boxes and cannon items (the state file's bag): a wing box gives its
        /// wing, the artifact piece box pieces, a cannon item its cannon.</summary>
        [Fact]
        public void BoxesAndCannonItemsGiveWhatTheyHold()
        {
            using var h = LogIn(stateFile: "player.json");
            OpenBag(h);
            ClickCell(3621);
            Assert.Equal("天使之翼礼盒", Text(BagPath + "detail/item_name"));
            Assert.True(HostInput.Click(BagPath + "detail/btn_left"));
            // The wait ends once the message shows and the box has left the bag. The server then
            // holds wing 3601, keyed by the bag's id and not by the id plus 10000.
            Assert.True(h.RunUntil(() => BoxShows("成功使用翅膀礼盒") && Count(3621) == 0));
            Assert.True(h.CloseMessageBox());
            lock (h.Server.State.SyncRoot) Assert.True(h.Server.State.FindUser(Me.userId).Wings.ContainsKey(3601));

            ClickCell(3558);
            Assert.True(HostInput.Click(BagPath + "detail/btn_left"));
            // The piece box opens a reward_5 window; its pieces (3557) must match the server's
            // 13557, and the box must be used up.
            Assert.True(h.RunUntil(() => Count(3557) > 0 && HostInput.Find("Canvas/Popup/reward_5") != null));
            Assert.Equal(ServerCount(h, 13557), Count(3557));
            Assert.Equal(0, Count(3558));

            ClickCell(3513);
            Assert.True(HostInput.Click(BagPath + "detail/btn_left"));
            Assert.True(h.RunUntil(() => Count(3513) == 0));
            lock (h.Server.State.SyncRoot) Assert.True(h.Server.State.FindUser(Me.userId).Cannons.ContainsKey(3));
        }

        [Fact]
        public void ForgingWithRawCrystalsRaisesTheWeapon()
        {
            using var h = LogIn(u =>
            {
                u.WeaponId = 2136;
                u.Diamond = 100;
                // Five of each of the five crystals; forging with raw crystals should raise weapon
                // 2136 to 2137 and spend 3111 and 3115 down to 0.
                foreach (int c in new[] { 13111, 13112, 13113, 13114, 13115 }) u.Items[c] = 5;
            });
            OpenEquip(h);
            const string forge = "Canvas/Popup/gun/anchor/forge/";
            Assert.NotNull(HostInput.Find(forge));
            // The forge tab's weapon promotion opens over the equip window.
            Assert.True(h.RunUntil(() => HostInput.Click("Canvas/Popup/weapon_promotion/anchor/btn_close")));
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/weapon_promotion") == null));

            Assert.True(HostInput.Click(forge + "raw"));
            Assert.True(HostInput.Click(forge + "btn_forge"));

            Assert.True(h.RunUntil(() => Me.weaponId == 2137));
            Assert.True(h.RunUntil(() => Count(3111) == 0 && Count(3115) == 0));
            Assert.True(HostInput.Click(forge + "btn_skip"));
            // After skip, cur_weapon shows the configured multiple of weapon 2137.
            Assert.Equal(Config.GetWeapon(2137).multiple.ToString(), Text(forge + "cur_weapon"));
        }

        /// <summary>The forge tab opens the weapon promotion while its countdown runs: over the equip
        /// window, so its buy button is reached (an unverified player gets the payment tip).</summary>
        [Fact]
        public void WeaponPromotionOpensOverTheEquipWindow()
        {
            using var h = LogIn(u => u.WeaponId = 2136);
            Assert.True(HostInput.Click("Canvas/UI/lobby/btn_gun"));
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/weapon_promotion") != null));

            Assert.True(HostInput.Click("Canvas/Popup/weapon_promotion/anchor/btn_buy"));
            // ?.activeSelf == true is false both while the tip does not exist and while it is
            // hidden, so the wait needs it built and shown.
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/auth_limit_tip1/anchor/recharge_limit")?.activeSelf == true));
        }

        /// <summary>The laser box and the mech heart (boss.json's bag): the box gives its laser and
        /// gold, the heart raises cannon 2's rare gun 109.</summary>
        [Fact]
        public void LaserBoxAndMechHeartGiveWhatTheyHold()
        {
            using var h = LogIn(stateFile: "boss.json");
            OpenBag(h);
            ClickCell(3560);
            Assert.True(HostInput.Click(BagPath + "detail/btn_left"));
            // The click inside the wait closes the reward window once the laser (3106) has
            // arrived; the next wait checks that the window is gone and the box used up.
            Assert.True(h.RunUntil(() => Count(3106) == 1 && HostInput.Click("Canvas/Popup/reward_5/anchor/btnClose")));
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/reward_5") == null && Count(3560) == 0));

            ClickCell(3590);
            Assert.True(HostInput.Click(BagPath + "detail/btn_left"));
            Assert.True(h.RunUntil(() => BoxShows("炮台升阶成功")));
            Assert.Equal(1, Weapon.rareGunDict["109"]);
        }

        /// <summary>The equip window's wing tab lists the game's wings (WingItem), the held
        /// ones unlocked; a press selects one. The wing held gives the privileges of its rank.</summary>
        [Fact]
        public void WingTabListsTheWingsAndSelectsOne()
        {
            using var h = LogIn(u => u.Wings[3602] = 0);
            OpenEquip(h);
            Assert.True(HostInput.Click("Canvas/Popup/gun/anchor/tabs/btn_wing"));
            var items = HostInput.Find("Canvas/Popup/gun/anchor/wing/list/content").GetComponentsInChildren<WingItem>();

            // Three wings are listed; with only 3602 held, only the second is unlocked.
            Assert.Equal(3, items.Length);
            Assert.Equal(new[] { true, false, true }, items.Select(i => i._lock.gameObject.activeSelf));
            // The privileges go by the wing's rank: the second wing gives the first two.
            Assert.Equal((true, false), (Wing.inst.autoLock, Wing.inst.prolong));
            items[1].GetComponent<Button>().Press();
            Assert.Equal(new[] { false, true, false }, items.Select(i => i._selectLight.gameObject.activeSelf));
        }

        /// <summary>A wing box used from the bag: the wing tab shows its wing held at once, with no
        /// new login (the server follows the box with the wings held).</summary>
        [Fact]
        public void WingFromABoxShowsHeldInTheWingTab()
        {
            using var h = LogIn(u => u.Items[13621] = 1);
            OpenBag(h);
            ClickCell(3621);
            Assert.True(HostInput.Click(BagPath + "detail/btn_left"));
            Assert.True(h.RunUntil(() => BoxShows("成功使用翅膀礼盒")));
            Assert.True(h.CloseMessageBox());
            OpenEquip(h);
            Assert.True(HostInput.Click("Canvas/Popup/gun/anchor/tabs/btn_wing"));
            var items = HostInput.Find("Canvas/Popup/gun/anchor/wing/list/content").GetComponentsInChildren<WingItem>();
            // The first wing, the one the box gave, now shows unlocked without a second login.
            Assert.Equal(new[] { false, true, true }, items.Select(i => i._lock.gameObject.activeSelf));
        }

        // ---- rules ----

        [Fact]
        public void ExpiryShowsTheLargestWholeUnitLeft()
        {
            using var h = LogIn(u =>
            {
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                // Expiry times are absolute Unix seconds. 129600 s is 36 hours, shown as 1 day.
                // 5000 s is 1 h 23 min 20 s, shown as 1 hour. 200 s is 3 min 20 s, shown as 3
                // minutes. An item with no expiry keeps its plain description.
                u.Items[13111] = 1; u.ItemExpiry[13111] = now + 129600;
                u.Items[13112] = 1; u.ItemExpiry[13112] = now + 5000;
                u.Items[13113] = 1; u.ItemExpiry[13113] = now + 200;
                u.Items[13114] = 1;
            });
            OpenBag(h);

            string Des(int id) { ClickCell(id); return Text(BagPath + "detail/item_des"); }
            Assert.EndsWith("（1天后自动销毁）", Des(3111));
            Assert.EndsWith("（1小时后自动销毁）", Des(3112));
            Assert.EndsWith("（3分钟后自动销毁）", Des(3113));
            Assert.Equal(Config.Str("string_item_3114_miaoshu"), Des(3114));
        }

        [Fact]
        public void BuyWindowCountsCostAndResults()
        {
            using var h = LogIn(u => { u.Items[13103] = 1; u.Items[13101] = 999999; u.Diamond = 20; });
            OpenBag(h);

            ClickCell(3101);
            Assert.True(HostInput.Click(BagPath + "detail/btn_left"));
            // The stack of 999999 is at the limit, so buying 3101 is refused with a box.
            Assert.True(BoxShows("道具数量已达上限"));
            Assert.True(h.CloseMessageBox());

            ClickCell(3103);
            Assert.True(HostInput.Click(BagPath + "detail/btn_left"));
            Assert.True(HostInput.Click("Canvas/bag_buy/anchor/btn_add"));
            // One add takes the window to 2 items costing 10 diamonds (5 each), and the stack of 1
            // grows to 3.
            Assert.Equal("10", Text("Canvas/bag_buy/anchor/cost"));
            Assert.True(HostInput.Click("Canvas/bag_buy/anchor/btn_ok"));
            Assert.True(h.RunUntil(() => BoxShows("购买成功") && Count(3103) == 3));
            Assert.True(h.CloseMessageBox());

            Assert.True(HostInput.Click(BagPath + "detail/btn_left"));
            for (int i = 0; i < 2; i++) HostInput.Click("Canvas/bag_buy/anchor/btn_add");
            // Three more cost 15, but only 20 - 10 = 10 diamonds are left, so the purchase is
            // refused and the count stays 3.
            Assert.Equal("15", Text("Canvas/bag_buy/anchor/cost"));
            Assert.True(HostInput.Click("Canvas/bag_buy/anchor/btn_ok"));
            Assert.True(h.RunUntil(() => BoxShows("钻石不足")));
            Assert.Equal(3, Count(3103));
        }

        [Fact]
        public void ActionSwitchBranches()
        {
            using var h = LogIn(u => { u.Items[13113] = 9; u.Items[13110] = 3; u.Items[13511] = 1; u.Items[13554] = 1; });
            OpenBag(h);

            ClickCell(3113);
            HostInput.Click(BagPath + "detail/btn_left");
            // Resolving needs 10 of a crystal, so a stack of 9 is refused with a box.
            Assert.True(BoxShows("您的黄水晶不足10个"));
            Assert.True(h.CloseMessageBox());

            ClickCell(3110);
            HostInput.Click(BagPath + "detail/btn_right");
            // The right button on a bomb stack of 3 is refused the same way.
            Assert.True(BoxShows("您的核弹不足10个"));
            Assert.True(h.CloseMessageBox());

            ClickCell(3511);
            HostInput.Click(BagPath + "detail/btn_left");
            Assert.True(h.RunUntil(() => BoxShows("恭喜您解锁了此绝版炮台") && Bag.inst.GetItemInfoById(3511) == null));
            Assert.True(h.CloseMessageBox());

            ClickCell(3554);
            HostInput.Click(BagPath + "detail/btn_left");
            // 3554 opens the main popup on the lianjinlu artifact, and the bag closes.
            Assert.Equal("lianjinlu", Artifact.initArtifact);
            Assert.NotNull(HostInput.Find("Canvas/Popup/main"));
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/bag") == null));
        }

        [Fact]
        public void CannonButtonFollowsOwnershipLevelAndCrystals()
        {
            using var h = LogIn(u => { u.Cannons[2] = 1; u.Items[13115] = 10; });
            OpenEquip(h);
            var list = HostInput.Find(GunPath + "list/content").transform;
            var levels = HostInput.Find(GunPath + "levels/content").transform;

            // Cannon 3 is not held, so its button offers to get it.
            list.GetChild(Weapon.allGunList.IndexOf(3)).GetComponent<Toggle>().Press();
            Assert.Equal("获取", Text(GunPath + "btn/text"));

            list.GetChild(Weapon.allGunList.IndexOf(2)).GetComponent<Toggle>().Press();
            levels.GetChild(2).GetComponent<Toggle>().Press();
            HostInput.Click(GunPath + "btn");
            // Holding tier 1, the third tier is refused; tiers rise one at a time.
            Assert.True(BoxShows("请先升到2阶"));
            Assert.True(h.CloseMessageBox());

            levels.GetChild(1).GetComponent<Toggle>().Press();
            Assert.Equal("升阶", Text(GunPath + "btn/text"));
            HostInput.Click(GunPath + "btn");
            Assert.True(h.RunUntil(() => BoxShows("升阶成功，当前2阶")));
            Assert.True(h.CloseMessageBox());
            // Raising to tier 2 spends all 10 raw crystals (3115).
            Assert.True(h.RunUntil(() => Count(3115) == 0));

            levels.GetChild(2).GetComponent<Toggle>().Press();
            Assert.Equal("获取", Text(GunPath + "btn/text"));
            HostInput.Click(GunPath + "btn");
            // The third tier needs 20 raw crystals and none are left, so the box names the cost.
            Assert.True(BoxShows("升阶需要原晶石×20"));
        }
    }
}
