/*
 * Shop and payment tests run the real client against the test server in one process. LogIn builds
 * a Harness whose setup lambda shapes player 10001, then goes through the login view into the
 * lobby, requests the shop's products and clears the start-up popups. Each test then opens a shop
 * window, presses product buttons and compares the client's balances in HandlerPlayerProperty with
 * the server's User fields. It reads those fields under the state's SyncRoot through Locked.
 * Purchases for money go through Harness.PayFor, or through the sdkInterface's payAnswer and
 * paidOrders directly, and the test resets both in a finally block. Every EventCenter listener a
 * test adds is removed in a finally block, so a failed assert leaves no handler holding a test's
 * locals.
 */
using System;
using System.Linq;
using Fish;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Shop, payment and currency (jobs 40-52). LogIn signs in as a guest through the login view
    /// into the lobby scene. The lobby views are not written yet, so the test asks for the products
    /// as LobbyUI.Start does and opens the shop through its entry, Shop.ShowWindow (what LobbyUI's
    /// buttons call). The balance the screens show is HandlerPlayerProperty's.
    /// </summary>
    public class ShopTests
    {
        const string Login = "Canvas/Popup/login/";
        const string ShopPath = "Canvas/Popup/newer_shop/anchor/";
        /// <summary>
        /// This is the message box text shown when the SDK ends a recharge cancelled; Boxes counts
        /// it to show that an order reached the SDK.
        /// </summary>
        const string Cancelled = "哎～～充值未能成功！渔场里又少了一个高富帅了！";

        /// <summary>
        /// Starts the program and logs in as a guest (the SDK's first guest is player 10001, made
        /// on the server first: a returning player, so the lobby is not left for the tutorial, and
        /// no lucky-wheel activity, whose views are another job's); account sets the player up.
        /// </summary>
        static Harness LogIn(out GameServer.User user, Action<GameServer.User> account = null, string stateFile = null)
        {
            // The Harness constructor calls the setup lambda synchronously before it starts the
            // server, so made is already assigned when user is set from it below.
            GameServer.User made = null;
            var h = new Harness(s =>
            {
                // The state file is applied first, so the Exp, WheelOpen and account settings
                // below override what it sets for the player.
                if (stateFile != null) Harness.StateFile(stateFile)(s);
                made = s.Login("10001");
                made.Exp = 1000;
                made.WheelOpen = false;
                account?.Invoke(made);
            });
            user = made;
            // Me and ActivityLuckyWheelModel keep static state that outlives a Harness; clearing
            // it here lets each test's login start from the login view with no wheel step.
            Me.ForceLogout();
            ActivityLuckyWheelModel.activityStep = 0;
            // The lobby must be loaded and the gift store reply handled before the shop data
            // request below is sent.
            bool giftStore = false;
            Action<object[]> onGiftStore = a => giftStore = true;
            EventCenter.Listen("get_new_gift_store", onGiftStore);
            try
            {
                h.Launch();
                Assert.True(h.LogInAsGuest());
                Assert.True(h.RunUntil(() => Global.currentScene == "lobby" && giftStore));
                NetSender.SendNewShopData();
                // A non-empty chipList shows that the product reply has been handled; Items and
                // Item depend on it.
                Assert.True(h.RunUntil(() => ShopData.inst.chipList.Count > 0));
                h.CloseLobbyNotices();
            }
            finally
            {
                // Removing the listener here stops the flag from being set by later tests.
                EventCenter.Ignore("get_new_gift_store", onGiftStore);
            }
            return h;
        }

        /// <summary>
        /// The order of the returned cards is the order that the chip and voucher tab test compares
        /// against the product list.
        /// </summary>
        static NewerShopItem[] Items()
        {
            return UnityEngine.Object.FindObjectsOfType<NewerShopItem>();
        }

        /// <summary>
        /// Picks the card whose product costs exactly price, e.g. Item(6) is the 6-price voucher
        /// pack; First throws if no card on the open tab has that price.
        /// </summary>
        static NewerShopItem Item(int price)
        {
            return Items().First(i => ShopData.inst.GetProduct(i.id).price == price);
        }

        /// <summary>
        /// The match is exact, so a count can go up when the same text opens again, as the capped
        /// message does in the minor limits test.
        /// </summary>
        static int Boxes(string text)
        {
            return UnityEngine.Object.FindObjectsOfType<MessageBox>().Count(b => b.textContent.text == text);
        }

        static MessageBox LastBox()
        {
            // Tests call this right after a press that opens a box and treat the result as that
            // box.
            return UnityEngine.Object.FindObjectsOfType<MessageBox>().Last();
        }

        /// <summary>
        /// The server updates its users on its own threads while frames run, so every read of a
        /// User goes through the same lock the server holds.
        /// </summary>
        static T Locked<T>(Harness h, Func<T> read)
        {
            lock (h.Server.State.SyncRoot) return read();
        }

        [Fact]
        public void ShopOpensOnTheChipTabAndTheVoucherTabSellsForMoney()
        {
            using var h = LogIn(out _);

            Shop.ShowWindow("chip");
            h.Frames(1);
            // The chip tab lists cards in chipList order.
            Assert.Equal(ShopData.inst.chipList.Select(p => p.productId), Items().Select(i => i.id));
            // Chip prices are shown with the voucher suffix, while the voucher tab below shows
            // yuan with a leading ￥.
            Assert.Equal(ShopData.inst.chipList[0].price + "点券", Items()[0].textPrice.text);

            Assert.True(HostInput.Click(ShopPath + "tabs/btn_coupon"));
            h.Frames(1);
            Assert.Equal(ShopData.inst.conchList.Select(p => p.productId), Items().Select(i => i.id));
            Assert.Equal("￥" + ShopData.inst.conchList[0].price, Items()[0].textPrice.text);
        }

        [Fact]
        public void BuyingGoldWithVouchersShowsTheServersBalance()
        {
            // The state file gives the player starting data, and Verified lets the purchase for
            // money go through.
            using var h = LogIn(out var user, u => u.Verified = true, stateFile: "player.json");
            Shop.ShowWindow("conch");
            h.Frames(1);
            Assert.True(h.PayFor(() => Item(6).btnItem.Press()));
            // A paid 6-price pack gives 60 vouchers here; the buy that follows is checked against
            // this 60.
            Assert.True(h.RunUntil(() => HandlerPlayerProperty.inst.conch == 60) && h.CloseMessageBox());
            long goldBefore = Locked(h, () => user.Gold);

            Assert.True(HostInput.Click(ShopPath + "tabs/btn_gold"));
            h.Frames(1);
            var product = ShopData.inst.GetProduct(Items()[0].id);
            Items()[0].btnItem.Press();
            Assert.Contains(product.name, LastBox().textContent.text);
            LastBox().btnOk.Press();

            // The expected box text is formatted with the gold actually gained on the server. The
            // vouchers must drop by the product's price, e.g. a 10-voucher product leaves 50.
            Assert.True(h.RunUntil(() => Boxes(string.Format(Config.Str("string_jinbihaoqi"), Locked(h, () => user.Gold) - goldBefore)) == 1
                && HandlerPlayerProperty.inst.conch == 60 - product.price));
            // The client's gold may arrive after the box, so the test waits until it matches the
            // server.
            Assert.True(h.RunUntil(() => HandlerPlayerProperty.inst.gold == Locked(h, () => user.Gold)));
            Assert.Equal(Locked(h, () => user.Conch), HandlerPlayerProperty.inst.conch);
            Assert.True(Locked(h, () => user.Gold) > goldBefore);
        }

        [Fact]
        public void TooFewVouchersAskToRechargeAndToCertify()
        {
            // The player is not verified and has no vouchers, so the first chip card cannot be
            // paid for.
            using var h = LogIn(out var user);
            int tip = 0;
            Action<object[]> onTip = a => tip = (int)a[0];
            EventCenter.Listen("certification_tip", onTip);
            try
            {
                Shop.ShowWindow("chip");
                h.Frames(1);
                Items()[0].btnItem.Press();
                Assert.Equal("点券不足，请充值", LastBox().textContent.text);
                LastBox().btnOk.Press();
                h.Frames(2);

                // Confirming the box raises the certification tip with 2 and switches the shop to
                // the voucher tab, and the server holds no order.
                Assert.Equal(2, tip);
                Assert.Equal(NewerShop.ShopType.Conch, NewerShop.shopType);
                Assert.Empty(Locked(h, () => user.Orders));
            }
            finally
            {
                EventCenter.Ignore("certification_tip", onTip);
            }
        }

        [Fact]
        public void RealMoneyPurchaseEndsCancelledByTheSdk()
        {
            // Verified, but payAnswer is left at Cancelled, so the SDK declines the order after
            // the server has made it.
            using var h = LogIn(out var user, u => u.Verified = true);

            Shop.ShowWindow("conch");
            h.Frames(1);
            string prodId = Items()[0].id;
            Items()[0].btnItem.Press();

            Assert.True(h.RunUntil(() => Boxes(Cancelled) == 1));
            // The server keeps the order under the product's orderId, but no vouchers are credited
            // on either side.
            Assert.True(Locked(h, () => user.Orders.ContainsKey(ShopData.inst.GetProduct(prodId).orderId)));
            Assert.Equal(0, HandlerPlayerProperty.inst.conch);
            Assert.Equal(0, Locked(h, () => user.Conch));
        }

        [Fact]
        public void FreeGiftClaimSellsItOutAndTheGoldComesFromTheServer()
        {
            using var h = LogIn(out var user);
            long goldBefore = Locked(h, () => user.Gold);
            // The server stand-in's free gift is on the older gift store, which the shop shows
            // when the hall data turns the new store off.
            ShopData.inst.isNewStoreOpen = false;

            Shop.ShowWindow("gift");
            // While packages is null, Count is null and the comparison is false, so the wait lasts
            // until the gift data has arrived and every card is built.
            Assert.True(h.RunUntil(() => UnityEngine.Object.FindObjectsOfType<ShopGiftItem>().Length == ShopGiftData.inst.packages?.Count));
            // The card at this index in the scroll view is taken to be the free package's card; if
            // no package has price 0 the index is -1 and GetChild throws.
            int index = ShopGiftData.inst.packages.FindIndex(p => p.price == 0);
            string prodId = ShopGiftData.inst.packages[index].prodId;
            var content = UnityEngine.Object.FindObjectOfType<Shop>().gift.scrollView.transform;
            content.GetChild(index).Find("btn").GetComponent<UnityEngine.UI.Button>().Press();

            Assert.True(h.RunUntil(() => ShopGiftData.inst.packages.Find(p => p.prodId == prodId).soldOut
                && HandlerPlayerProperty.inst.gold == Locked(h, () => user.Gold)));
            Assert.True(Locked(h, () => user.Gold) > goldBefore);
            // One more frame lets the card show its sold-out mark.
            h.Frames(1);
            Assert.True(content.GetChild(index).GetComponent<ShopGiftItem>().soldOut.activeSelf);
        }

        /// <summary>A gift card filled again with a package that has no countdown stops the
        /// countdown it ran, which would mark the new package sold out.</summary>
        [Fact]
        public void ARefilledGiftCardDropsItsOldCountdown()
        {
            using var h = LogIn(out _);
            ShopData.inst.isNewStoreOpen = false;

            Shop.ShowWindow("gift");
            Assert.True(h.RunUntil(() => UnityEngine.Object.FindObjectsOfType<ShopGiftItem>().Length == ShopGiftData.inst.packages?.Count));
            var card = UnityEngine.Object.FindObjectOfType<Shop>().gift.scrollView.transform.GetChild(0).GetComponent<ShopGiftItem>();
            var package = ShopGiftData.inst.packages.Find(p => !p.soldOut);
            package.countdown = 2;
            card.SetData(package);
            package.countdown = 0;
            card.SetData(package);

            // 120 frames at 1/30 s are four seconds of game time, longer than the 2 countdown, so
            // a leftover countdown would have marked the card sold out.
            h.Frames(120);
            Assert.False(card.soldOut.activeSelf);
        }

        /// <summary>The shop's way in from the lobby's gold follows the hall's switches: the newer
        /// first charge before the newer shop, or the penny offer before the old shop (closing the
        /// offer goes on to the shop).</summary>
        [Theory]
        [InlineData("first_charge.json", typeof(FirstChargeNewer), "newer_shop")]
        [InlineData("old_shop.json", typeof(FirstCharge), "shop")]
        public void TheHallsOfferComesBeforeItsShop(string stateFile, Type offer, string shop)
        {
            // The state file sets the hall's switches that pick which offer and which shop the
            // lobby's gold opens.
            using var h = LogIn(out _, stateFile: stateFile);
            Assert.True(HostInput.Click("Canvas/UI/lobby/gold"));
            // The pattern test requires the charge popup to exist and to carry the expected offer
            // component.
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/charge") is GameObject c && c.GetComponent(offer) != null));
            Assert.True(HostInput.Click("Canvas/Popup/charge/anchor/btn_close"));
            // Closing the offer must lead on to the matching shop with the charge popup gone.
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/" + shop) != null && HostInput.Find("Canvas/Popup/charge") == null));
        }

        /// <summary>The newer first charge, its vouchers bought for money (a paid order), gives its
        /// cannon, to which the window changes the player.</summary>
        [Fact]
        public void FirstChargeGivesTheCannonItChangesTo()
        {
            using var h = LogIn(out var user, u => u.Verified = true, stateFile: "first_charge.json");
            Assert.True(HostInput.Click("Canvas/UI/lobby/gold"));
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/charge") != null));
            h.Frames(2);
            // The buy button opens a confirmation box, and its OK starts the order that PayFor
            // answers as paid.
            Assert.True(h.PayFor(() => { HostInput.Click("Canvas/Popup/charge/anchor/btn_buy"); LastBox().btnOk.Press(); }));
            Assert.True(h.RunUntil(() => Weapon.inst.gunCrgId == 100));
            // Both the client's current cannon and the server's record are 100 after delivery.
            Assert.Equal(100, Locked(h, () => user.GunCrgId));
        }

        /// <summary>After the newer first charge (a paid order) the lobby's gift button opens the
        /// newer gifts (NewerShopStateManager); the first is bought with the vouchers left.</summary>
        [Fact]
        public void AfterTheNewerFirstChargeTheGiftButtonSellsTheNewerGifts()
        {
            using var h = LogIn(out var user, u => u.Verified = true, stateFile: "first_charge.json");
            GameObject.Find("charge_btn").GetComponent<UnityEngine.UI.Button>().Press();
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/charge") != null));
            h.Frames(2);
            Assert.True(h.PayFor(() => { HostInput.Click("Canvas/Popup/charge/anchor/btn_buy"); LastBox().btnOk.Press(); }));
            // Once the first charge is recorded, the lobby shows btnCharge, which opens the newer
            // gifts.
            Assert.True(h.RunUntil(() => ShopData.inst.isBuyNewerFirstCharge && GameObject.Find("btnCharge") != null));

            GameObject.Find("btnCharge").GetComponent<UnityEngine.UI.Button>().Press();
            const string gift = "Canvas/Popup/newer_gift/anchor/";
            Assert.True(h.RunUntil(() => HostInput.Find(gift + "item1") != null));
            HostInput.Find(gift + "item1").GetComponent<UnityEngine.UI.Button>().Press();
            HostInput.Find(gift + "item1").GetComponent<UnityEngine.UI.Button>().Press();
            LastBox().btnOk.Press();
            Assert.True(h.RunUntil(() => HostInput.Find(gift + "item1/sold_out").activeSelf));
            // The server holds exactly one of the gift's item after the purchase with the vouchers
            // left from the first charge.
            Assert.Equal(1, Locked(h, () => user.Items[13621]));
        }

        /// <summary>The shop's VIP bar: the yuan recharged (a paid ¥98 pack), of the next level's.</summary>
        [Fact]
        public void TheShopsVipBarCountsTheYuanRecharged()
        {
            using var h = LogIn(out _, u => u.Verified = true);
            Assert.True(HostInput.Click("Canvas/UI/lobby/gold"));
            Assert.True(h.RunUntil(() => HostInput.Find(ShopPath + "vip/info/text_pro") != null));
            Assert.True(HostInput.Click(ShopPath + "tabs/btn_coupon"));
            h.Frames(1);
            // A paid 98-price pack gives vouchers and recharge total.
            Assert.True(h.PayFor(() => Item(98).btnItem.Press()) && h.CloseMessageBox());
            NetSender.UpdateNotify();   // the new udata, as the lobby asks for it when it starts
            // The lobby's update request brings the new VIP level, and only then does the test
            // switch tabs so the bar is drawn from it.
            Assert.True(h.RunUntil(() => Me.vipLevel == 2) && HostInput.Click(ShopPath + "tabs/btn_gold"));
            h.Frames(1);
            Assert.Equal("VIP2", HostInput.Find(ShopPath + "vip/info/text_cur_vip").GetComponent<UnityEngine.UI.Text>().text);
            // The bar shows 98 yuan of the 100 needed for the next level, so 100 - 98 = 2 more is
            // shown below it.
            Assert.Equal("98/100", HostInput.Find(ShopPath + "vip/info/text_pro").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("2", HostInput.Find(ShopPath + "vip/info/text_more_charge").GetComponent<UnityEngine.UI.Text>().text);
        }

        /// <summary>A VIP player (by a paid order) under the VIP gold is filled up to it at the
        /// next day's first login, and the lobby says so.</summary>
        [Fact]
        public void VipPlayerIsFilledUpAtTheNextDaysFirstLogin()
        {
            using var h = LogIn(out var user, u => u.Verified = true);
            Shop.ShowWindow("conch");
            h.Frames(1);
            Assert.True(h.PayFor(() => Item(6).btnItem.Press()) && h.CloseMessageBox());
            Assert.True(HostInput.Click(ShopPath + "btn_close"));
            lock (h.Server.State.SyncRoot)
            {
                // The old clock is copied to a local first, because reading State.Clock inside the
                // new lambda would call the lambda itself; the new clock runs 86400 seconds, one
                // day, ahead of the old one.
                Func<double> clock = h.Server.State.Clock;
                h.Server.State.Clock = () => clock() + 86400;
            }
            // The back button and its confirmation log the player out, and the login that follows
            // counts as the next day's first.
            Assert.True(h.RunUntil(() => HostInput.Click("Canvas/UI/lobby/btn_back")));
            Assert.True(h.RunUntil(() => HostInput.Click("Canvas/Popup/message_box/anchor/btn_ok")));
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/login/LoginView/LoginButtons")?.activeInHierarchy == true));
            Assert.True(HostInput.Click("Canvas/Popup/login/privacy/toggle"));
            Assert.True(HostInput.Click("Canvas/Popup/login/LoginView/LoginButtons/btnRight"));
            Assert.True(h.RunUntil(() => Boxes("VIP加成" + GameServer.Catalog.VipChipFloor + "金币") == 1));
            // The server has raised the player's gold to exactly the VIP floor.
            Assert.Equal(GameServer.Catalog.VipChipFloor, Locked(h, () => user.Gold));
        }

        [Fact]
        public void StoreExBuysVouchersForMoneyOnlyForCertifiedPlayersThenTheProduct()
        {
            using var h = LogIn(out var user, u => u.Verified = true);
            var sdk = Framework4Unity.Instance.sdkInterface;
            var gold = ShopData.inst.chipList[0];
            var pack = ShopData.inst.conchList[0];
            long goldBefore = Locked(h, () => user.Gold);
            int tip = 0;
            Action<object[]> onTip = a => tip = (int)a[0];
            EventCenter.Listen("certification_tip", onTip);
            try
            {
                // The SDK's check says unverified: no order, the certification tip.
                Certificate.inst.SetLoginCertificationData(3600, 0, 30003);
                StoreEx.inst.Buy(gold.productId, gold.name, gold.price);
                h.Frames(2);
                Assert.Equal(2, tip);
                Assert.Empty(Locked(h, () => user.Orders));

                // With certification passed and payAnswer set to Paid, buying gold with no
                // vouchers offers to buy the first voucher pack first.
                Certificate.inst.SetLoginCertificationData(0, 1, 0);
                sdk.payAnswer = SDKInterface.PayAnswer.Paid;
                StoreEx.inst.Buy(gold.productId, gold.name, gold.price);
                Assert.Equal(string.Format(Config.Str("string_dianquanbuzuchongzhichenggonghouzhijiegoumai"), gold.price, pack.name, gold.name),
                    LastBox().textContent.text);
                LastBox().btnOk.Press();
                Assert.True(h.RunUntil(() => sdk.paidOrders.Count > 0));
                var order = sdk.paidOrders.Last();
                // The SDK order is for the voucher pack, not the gold product.
                Assert.Equal(pack.productId, (string)order["productId"]);

                Assert.True(h.Server.DeliverPaidOrder(Me.userId, (string)order["orderId"]));
                Assert.True(h.RunUntil(() => Locked(h, () => user.Gold) > goldBefore && HandlerPlayerProperty.inst.gold == Locked(h, () => user.Gold)));
                Assert.True(h.RunUntil(() => HandlerPlayerProperty.inst.conch == Locked(h, () => user.Conch)));
                // After delivery the pack's vouchers pay for the gold, e.g. a pack of number
                // vouchers minus a gold price leaves that difference.
                Assert.Equal(pack.number - gold.price, HandlerPlayerProperty.inst.conch);
            }
            finally
            {
                // These are reset as PayFor resets them, so a failure leaves no paid answer for
                // later tests.
                sdk.payAnswer = SDKInterface.PayAnswer.Cancelled;
                sdk.paidOrders.Clear();
                EventCenter.Ignore("certification_tip", onTip);
            }
        }

        [Fact]
        public void MinorPaymentLimitsStopTheOrderWithTheirMessages()
        {
            // The player starts unverified, so the first press fails certification.
            using var h = LogIn(out var user);
            const string under18 = "根据国家新闻出版署《关于防止未成年人沉迷网络游戏的通知》要求，您未满18周岁，无法进行充值";
            const string capped = "根据国家新闻出版署《关于防止未成年人沉迷网络游戏的通知》要求，您的充值金额已达上限，无法继续充值";
            int tip = 0;
            Action<object[]> onTip = a => tip = (int)a[0];
            EventCenter.Listen("certification_tip", onTip);
            try
            {
                Shop.ShowWindow("conch");
                h.Frames(1);

                Item(6).btnItem.Press();                       // 30300: not certified
                Assert.True(h.RunUntil(() => tip == 2));

                lock (h.Server.State.SyncRoot) { user.Verified = true; user.Age = 7; }
                Item(6).btnItem.Press();                       // 30301: under 8
                Assert.True(h.RunUntil(() => Boxes(under18) == 1));

                lock (h.Server.State.SyncRoot) user.Age = 15;
                Item(98).btnItem.Press();                      // 30302: over the single payment cap
                Assert.True(h.RunUntil(() => Boxes(capped) == 1));

                // The month total is set for the server's current month, so the 12-price pack goes
                // over the month cap.
                lock (h.Server.State.SyncRoot) { user.Age = 17; user.RechargeMonth = h.Server.State.Month; user.RechargeMonthTotal = 390; }
                Item(12).btnItem.Press();                      // 30303: over the month cap
                Assert.True(h.RunUntil(() => Boxes(capped) == 2));

                Item(6).btnItem.Press();                       // within the caps: on to the SDK
                Assert.True(h.RunUntil(() => Boxes(Cancelled) == 1));
                // The later refusals did not open the under-18 box again.
                Assert.Equal(1, Boxes(under18));
            }
            finally
            {
                EventCenter.Ignore("certification_tip", onTip);
            }
        }
    }
}
