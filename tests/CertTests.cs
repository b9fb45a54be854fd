/*
 * Tests real-name certification, phone binding, the minors' play and recharge limits, the rating
 * reward and resource syncing by driving the running game through its UI. Each test builds a
 * Harness for the server and player state, signs in with LogIn or launches to the login scene, and
 * then clicks, types and runs frames until the asserted state appears. LogIn resets the static
 * game state that would otherwise carry over between tests in the same process. The resource tests
 * use TempCdn, an edited copy of the CDN served on its own port, to change or remove files that
 * the game downloads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Path = System.IO.Path;

namespace Tests
{
    /// <summary>
    /// Real-name certification, phone binding, anti-addiction limits, rating, and the resource
    /// downloads (preload, Res groups, PatchDownloaderMgr).
    /// </summary>
    public class CertTests
    {
        /// <summary>
        /// Path prefix of the certification popup's anchor; step1 holds the name and ID form and
        /// step2 the phone form.
        /// </summary>
        const string Cert = "Canvas/Popup/certification/anchor/";
        /// <summary>
        /// Path prefix of the limit tip popup, which has an adult_limit panel and a recharge_limit
        /// panel.
        /// </summary>
        const string Tip = "Canvas/Popup/auth_limit_tip1/anchor/";
        /// <summary>
        /// An adult's ID whose check character matches what IdCard computes for its first 17
        /// digits. The variant ending in 0, used below, fails that check.
        /// </summary>
        const string Adult = "110105199003071239";
        const string Room1 = "Canvas/UI/lobby_mode_new/list/room1";

        /// <summary>
        /// The SDK interface of the running framework. Tests read lastSmsCode from it to type the
        /// code a real user would receive.
        /// </summary>
        static SDKInterface Sdk => Framework4Unity.Instance.sdkInterface;

        [Fact]
        public void CertifyingByNameAndIdPaysTheRewardAndStartsThePhoneCountdown()
        {
            // The seeded player is given 100 Exp, as in every lobby test here.
            using var h = new Harness(s => s.Login("10001").Exp = 100);
            LogIn(h);
            // The gold before certification, so the 10000 reward can be checked as an exact
            // difference.
            long gold = Me.HandlerGetGold();
            ClickCertButton(h);
            Assert.True(HostInput.Find(Cert + "step1").activeSelf);

            // Pressing OK with both fields empty, and then again with an ID that has the wrong
            // check character, must each show the same error tip. That is why the count below is
            // 2.
            HostInput.Click(Cert + "step1/btn_ok");
            HostInput.Type(Cert + "step1/name", "张三");
            HostInput.Type(Cert + "step1/id", "110105199003071230");
            HostInput.Click(Cert + "step1/btn_ok");
            Assert.Equal(2, Tips().Count(t => t == "您输入的实名信息有误，请仔细核对输入是否正确"));

            Certify(h, "张三", Adult);
            // The reward reaches the player asynchronously, so the test runs frames until the
            // balance moves rather than checking it at once.
            Assert.True(h.RunUntil(() => Me.HandlerGetGold() == gold + 10000));
            Assert.True(Certificate.inst.isCertification);
            // The lobby button counts down the half hour left to bind a phone.
            Assert.True(h.RunUntil(() => Certificate.bindNumberleftTime is > 1700 and < 1800));
            // Server-side and SDK-side records are checked as well as the client flags. This shows
            // the certification went through both services.
            Assert.True(h.Server.State.FindUser(Me.userId).Verified);
            Assert.Equal(Adult, (string)SdkAccounts.Get(Me.userId)["idCard"]);
        }

        [Fact]
        public void BindingAPhoneWithItsSmsCodePaysTheReward()
        {
            // The same setup as the test above. The player must be certified first, because the
            // certification button opens step2 only after step1 is done.
            using var h = new Harness(s => s.Login("10001").Exp = 100);
            LogIn(h);
            ClickCertButton(h);
            Certify(h, "张三", Adult);
            ClickCertButton(h);
            Assert.True(HostInput.Find(Cert + "step2").activeSelf);

            HostInput.Type(Cert + "step2/phone", "13800001234");
            HostInput.Click(Cert + "step2/btn_code");
            // The send button's label becoming the 59-second countdown shows that the code request
            // was accepted and the code is available in lastSmsCode.
            Assert.True(h.RunUntil(() => HostInput.Find(Cert + "step2/btn_code/text").GetComponent<UnityEngine.UI.Text>().text == "59秒"));
            HostInput.Type(Cert + "step2/code", Sdk.lastSmsCode);
            HostInput.Click(Cert + "step2/btn_ok");

            // A good code closes the whole certification popup. The asserts after this point read
            // the results on the client, the server and the SDK.
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/certification") == null));
            Assert.True(Certificate.inst.isBindPhone);
            Assert.Equal(13800001234L, Me.mobile);
            Assert.True(h.Server.State.FindUser(Me.userId).PhoneRewarded);
            Assert.Equal("13800001234", (string)SdkAccounts.Get(Me.userId)["mobile"]);
        }

        [Fact]
        public void MinorIsSentBackToLoginWhenTheDaysPlayTimeIsUsed()
        {
            using var h = new Harness(s => s.Login("10001").Exp = 100);
            LogIn(h);
            ClickCertButton(h);
            // IdCard of someone born exactly 12 years ago today, so the verified age is 12 and not
            // 11.
            Certify(h, "李小明", IdCard(DateTime.Today.AddYears(-12)));
            Assert.Equal(12, Me.authenAge);

            // An hour and a half of play today: the SDK's next check finds the limit reached.
            SdkAccounts.Update(Me.userId, r => r["dayStart"] = (long)r["dayStart"] - 5400);
            // Engine.RunUntil with its own arguments is used here instead of the harness's, so the
            // test waits until the SDK's periodic check fires.
            Assert.True(Engine.RunUntil(() => HostInput.Find(Tip + "adult_limit") is GameObject p && p.activeSelf, 400, 1f));
            Assert.Equal(30004, Certificate.inst.loginLimitCode);

            HostInput.Click(Tip + "adult_limit/btn_exit");
            // A count of 2 is expected because the first login-scene load came at launch. The
            // second comes from the exit button.
            Assert.True(h.RunUntil(() => h.Log.Count(l => l.Contains("Scene loaded: login")) == 2));
            Assert.False(NetMonitor.Inst.IsConnected);
        }

        [Fact]
        public void TrialUsedUpOpensACertificationThatCannotBeClosed()
        {
            using var h = new Harness(s => s.Login("10001").Exp = 100);
            LogIn(h);
            // A fresh guest starts with almost the full hour of trial left, that is, more than
            // 3500 s.
            Assert.True(Certificate.leftTime > 3500);

            // The guest's hour of trial is over: the SDK's next check says it must certify.
            SdkAccounts.Update(Me.userId, r => r["created"] = SdkAccounts.Now() - 3600);
            Assert.True(Engine.RunUntil(() => HostInput.Find(Cert + "step1") is GameObject p && p.activeSelf, 400, 1f));
            Assert.Equal(30003, Certificate.inst.loginLimitCode);
            // With the close button hidden, the only way out is to certify.
            Assert.False(HostInput.Find(Cert + "btn_close").activeSelf);
            h.Frames(1);   // the window hooks its fields up in Start
            // The window's mask covers the lobby: a click on a room does not reach it.
            Assert.False(HostInput.Click(Room1));

            Certify(h, "张三", Adult);
            Assert.True(Certificate.inst.isCertification);
            // The same room click that the mask blocked earlier now reaches the lobby and starts a
            // game.
            Assert.True(HostInput.Click(Room1));
            Assert.True(h.RunUntil(() => Global.currentScene == "game"));
        }

        /// <summary>At a table the trial's end opens one certification window, which cannot be
        /// closed and covers the seat's dock; once certified it is gone and the reward paid.</summary>
        [Fact]
        public void TheTrialsEndAtATableOpensOneCertificationWindow()
        {
            using var h = new Harness(s => s.Login("10001").Exp = 100);
            LogIn(h);
            long gold = Me.HandlerGetGold();
            Assert.True(HostInput.Click(Room1));
            // The test waits until a game is running and its loading screen has gone, so the
            // trial's end arrives mid-game.
            Assert.True(h.RunUntil(() => Game.playing && GameObject.Find("Canvas/loading") == null));

            SdkAccounts.Update(Me.userId, r => r["created"] = SdkAccounts.Now() - 3600);
            Assert.True(Engine.RunUntil(() => HostInput.Find(Cert + "step1") is GameObject p && p.activeSelf, 400, 1f));
            // Exactly one Certification component must exist. A second window opened by the
            // table's own check would fail this assert.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<Certification>());
            Assert.False(HostInput.Find(Cert + "btn_close").activeSelf);
            h.Frames(1);   // the window hooks its fields up in Start
            // The certification button in the game dock is under the window's mask, so the click
            // does not land.
            Assert.False(HostInput.Click("Canvas/RootUI/dock_game/top/1/certification_btn"));

            Certify(h, "张三", Adult);
            Assert.True(Certificate.inst.isCertification);
            // In the game scene, the reward is read from HandlerPlayerProperty.inst.gold rather
            // than from Me.
            Assert.True(h.RunUntil(() => HandlerPlayerProperty.inst.gold == gold + 10000));
        }

        /// <summary>A state file does not verify the player: only the certification request the
        /// game sends after the SDK's check does.</summary>
        [Fact]
        public void AStateFileDoesNotPassTheRealNameLock()
        {
            // The state file marks the player Verified and 30 years old. Both asserts show that
            // neither the client nor the server takes this as certification.
            using var h = new Harness(s => s.Apply(JObject.Parse("{\"player\": {\"Exp\": 100, \"Verified\": true, \"Age\": 30}}")));
            LogIn(h);
            Assert.False(Certificate.inst.isCertification);
            Assert.False(h.Server.State.FindUser(Me.userId).Verified);
        }

        [Fact]
        public void TheSdksOwnRealNameViewBlocksTheGameUntilTheSdkVerifiesThePlayer()
        {
            const string View = "SDKAuthView/";
            using var h = new Harness(s => s.Login("10001").Exp = 100);
            // The realNameSdk setting is global and static, so it is saved here and put back in
            // finally for the tests that follow.
            string setting = Global.realNameSdk;
            Global.realNameSdk = "other";   // as ./start --set realNameSdk=other
            try
            {
                // The first login of the day opens the real-name step of the lobby's start-up
                // popups: here the SDK's own view.
                LogIn(h);
                // The SDK view's mask is up and the game's own certification popup is absent. The
                // room click below is blocked by the mask.
                Assert.NotNull(HostInput.Find(View + "mask"));
                Assert.Null(HostInput.Find("Canvas/Popup/certification"));
                Assert.False(HostInput.Click(Room1));

                HostInput.Type(View + "name", "张三");
                HostInput.Type(View + "id", "110105199003071230");
                HostInput.Click(View + "btn_ok");
                // After a wrong check character the view stays, and the game is still not
                // certified, once the two frames have run.
                h.Frames(2);
                Assert.NotNull(HostInput.Find(View + "mask"));
                Assert.False(Certificate.inst.isCertification);

                HostInput.Type(View + "id", Adult);
                HostInput.Click(View + "btn_ok");
                Assert.True(h.RunUntil(() => HostInput.Find(View + "mask") == null && Certificate.inst.isCertification));
                // The SDK's service told the server: the adult's orders are no longer refused.
                lock (h.Server.State.SyncRoot)
                    Assert.True(h.Server.State.FindUser(Me.userId) is { Verified: true, Age: >= 18 });
                Assert.True(HostInput.Click(Room1));
                Assert.True(h.RunUntil(() => Global.currentScene == "game"));
            }
            finally
            {
                Global.realNameSdk = setting;
            }
        }

        /// <summary>
        /// The server knows the age the SDK verified: a minor's order over the cap for that age
        /// is refused before it reaches the SDK, with the message of its code.
        /// </summary>
        [Theory]
        [InlineData(14, 98, "根据国家新闻出版署《关于防止未成年人沉迷网络游戏的通知》要求，您的充值金额已达上限，无法继续充值")]
        [InlineData(6, 6, "根据国家新闻出版署《关于防止未成年人沉迷网络游戏的通知》要求，您未满18周岁，无法进行充值")]
        public void AMinorsOrderIsRefusedWithTheLimitOfTheVerifiedAge(int age, int yuan, string message)
        {
            // Path prefix of the shop's item list. The items are its children.
            const string Content = "Canvas/Popup/newer_shop/anchor/scroll/Viewport/Content/";
            using var h = new Harness(s => s.Login("10001").Exp = 100);
            LogIn(h);
            ClickCertButton(h);
            // Certifies as a minor of the given age, as in the minor test above, so the server
            // holds that verified age.
            Certify(h, "李小明", IdCard(DateTime.Today.AddYears(-age)));
            Assert.True(HostInput.Click("Canvas/UI/lobby/gold"));
            h.Frames(1);
            Assert.True(HostInput.Click("Canvas/Popup/newer_shop/anchor/tabs/btn_coupon"));
            string item = null;
            // The shop fills its list asynchronously. ItemPath returns null until an item of the
            // wanted price exists.
            Assert.True(h.RunUntil(() => (item = ItemPath()) != null));

            Assert.True(HostInput.Click(item));
            Assert.True(h.RunUntil(() => UnityEngine.Object.FindObjectsOfType<MessageBox>().Any(b => b.textContent.text == message)));
            // No SDK order was logged, so the refusal happened before the order reached the SDK.
            Assert.False(h.Logged("SDK: order"));

            // The path of the item of that price: the N-th of the shop's items.
            string ItemPath()
            {
                int n = 0;
                foreach (Transform c in HostInput.Find(Content).transform)
                {
                    if (c.GetComponent<NewerShopItem>() is NewerShopItem i && ShopData.inst.GetProduct(i.id).price == yuan)
                        return Content + c.name + "[" + n + "]/btn_item";
                    if (c.name == "newer_shop_item") n++;
                }
                return null;
            }
        }

        [Fact]
        public void RechargeLimitTipSendsTheUncertifiedPlayerToCertify()
        {
            using var h = new Harness(s => s.Login("10001").Exp = 100);
            bool products = false, giftStore = false;
            // The handlers are kept in variables so the same delegates can be passed to Ignore
            // after login.
            Action<object> onProducts = m => products = true;
            Action<object[]> onGiftStore = a => giftStore = true;
            // The listeners are registered before LogIn because the lobby requests these lists
            // during login.
            NetCenter.Listen("game_u3d_prod_list", onProducts);
            EventCenter.Listen("get_new_gift_store", onGiftStore);
            LogIn(h);
            // The shop opens on the lists that the lobby asks for at login.
            Assert.True(h.RunUntil(() => products && giftStore));
            // The listeners are removed once both lists have arrived, so the closures do not
            // outlive this test.
            NetCenter.Ignore("game_u3d_prod_list", onProducts);
            EventCenter.Ignore("get_new_gift_store", onGiftStore);
            Assert.True(HostInput.Click("Canvas/UI/lobby/gold"));
            h.Frames(1);
            Assert.True(HostInput.Click("Canvas/Popup/newer_shop/anchor/tabs/btn_coupon"));
            h.Frames(1);

            NewerShopItem six = null;
            // Finds the 6-yuan item by its product price rather than by its position in the list.
            Assert.True(h.RunUntil(() => (six = UnityEngine.Object.FindObjectsOfType<NewerShopItem>().FirstOrDefault(i => ShopData.inst.GetProduct(i.id).price == 6)) != null));
            // The item's button is pressed directly instead of through a HostInput click.
            six.btnItem.Press();
            Assert.True(h.RunUntil(() => HostInput.Find(Tip + "recharge_limit") is GameObject p && p.activeSelf));
            HostInput.Click(Tip + "recharge_limit/btn_auth");
            h.Frames(2);
            // The auth button closes the limit tip and opens the certification form at step1, as
            // the player is not yet certified.
            Assert.Null(HostInput.Find("Canvas/Popup/auth_limit_tip1"));
            Assert.True(HostInput.Find(Cert + "step1").activeSelf);
        }

        [Fact]
        public void RatingOpensThePageAndPaysOnlyAfterTheVisitOrHandsFeedbackToHelp()
        {
            const string Main = "Canvas/Popup/rating_main_android/anchor/";
            using var h = new Harness(s => s.Login("10001").Exp = 100);
            LogIn(h);
            long gold = Me.HandlerGetGold();

            AskForRating(h);
            HostInput.Click(Main + "btn_rating");
            // The rating button opens the server's rating URL. Pausing and resuming at once stands
            // for a visit too short to count.
            Assert.True(h.RunUntil(() => Application.lastOpenedURL == h.Server.State.RatingUrl));
            Engine.ApplicationPause(true);
            Engine.ApplicationPause(false);
            // After the short visit, the popup shows the message that the rating must be finished
            // first. Closing it leaves the rating window open.
            Assert.True(h.RunUntil(() => HostInput.Describe("Canvas/Popup").Contains("需要完成评分才能领奖哦！")));
            Assert.True(h.CloseMessageBox());
            Assert.NotNull(HostInput.Find(Main));

            // More than 5 s away (the window measures it on the real clock).
            HostInput.Click(Main + "btn_rating");
            Engine.ApplicationPause(true);
            // A real-clock sleep of 6 s is used, because frame-driven time does not move the
            // window's measurement.
            System.Threading.Thread.Sleep(6000);
            Engine.ApplicationPause(false);
            // Only the long visit pays RatingChip and closes the window.
            Assert.True(h.RunUntil(() => Me.HandlerGetGold() == gold + h.Server.State.RatingChip));
            Assert.True(h.RunUntil(() => HostInput.Find(Main) == null));

            // A second request shows that the feedback button also closes the window, after
            // handing off to the SDK's help view.
            AskForRating(h);
            HostInput.Click(Main + "btn_suggest");
            Assert.True(h.Logged("SDK: ShowElva 0 vip"));
            Assert.True(h.RunUntil(() => HostInput.Find(Main) == null));
        }

        /// <summary>
        /// The server asks for a rating ("game_pop_tu_cao") and the rating loader opens as a boss
        /// catch or a lottery card does when one is asked for; its window comes up 3 s later.
        /// </summary>
        static void AskForRating(Harness h)
        {
            // The message is sent through the player's online connection, as the server would send
            // it, while holding the state lock.
            lock (h.Server.State.SyncRoot)
                h.Server.State.Online[Me.userId].Send("game", "pop_tu_cao", new JObject { ["gameId"] = 28, ["userId"] = Me.userId, ["source"] = 1 });
            // The test waits until the client has handled the request before loading the popup, so
            // the window opens with that source set.
            Assert.True(h.RunUntil(() => Rating.source == Rating.Source.CatchCrocodile));
            UIPopup.Load("ui_rating", "rating");
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/rating_main_android") != null));
        }

        /// <summary>
        /// Fills step1 and submits it, then waits for the certification popup to close. It can only
        /// be used with entries that succeed, because a refused ID leaves the popup open and the
        /// wait fails.
        /// </summary>
        static void Certify(Harness h, string name, string id)
        {
            HostInput.Type(Cert + "step1/name", name);
            HostInput.Type(Cert + "step1/id", id);
            HostInput.Click(Cert + "step1/btn_ok");
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/certification") == null));
        }

        /// <summary>
        /// The button is found by its component and not by a fixed path, so this works wherever the
        /// lobby places it. The two frames after the click let the popup open.
        /// </summary>
        static void ClickCertButton(Harness h)
        {
            CertificationButton button = null;
            Assert.True(h.RunUntil(() => (button = UnityEngine.Object.FindObjectOfType<CertificationButton>()) != null));
            Assert.True(HostInput.Click(HostInput.PathOf(button.transform)));
            h.Frames(2);
        }

        /// <summary>An 18-digit ID number of someone born on that day, with its check character.</summary>
        static string IdCard(DateTime born)
        {
            // The 17 digits are a fixed region, the birth date as yyyyMMdd, and 123.
            string body = "110105" + born.ToString("yyyyMMdd") + "123";
            int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            // Each digit is multiplied by its weight, the products are summed, and the sum modulo
            // 11 indexes the check table. For the body 11010519900307123 the sum is 190. 190 % 11
            // is 3, and index 3 of the table is '9', which gives Adult.
            return body + "10X98765432"[body.Select((c, i) => (c - '0') * weights[i]).Sum() % 11];
        }

        static List<string> Tips()
        {
            // The text of every MessageTip currently in the scene. Tips already dismissed are not
            // counted.
            return UnityEngine.Object.FindObjectsOfType<MessageTip>().Select(t => t.textTips.text).ToList();
        }

        /// <summary>Starts the program and signs in as this device's guest from the login view, to the lobby.</summary>
        static void LogIn(Harness h)
        {
            // Statics of the game survive from the previous test in the same process. These lines
            // clear login, certification, rating, room and quick-start state before each launch.
            Me.ForceLogout();
            Certificate.inst = new Certificate();
            Certificate.bindNumberleftTime = 0;
            Rating.source = 0;
            Logic.enterRoomId = 0;
            RoomList.inst.autoQuickStart = false;
            h.Launch();
            Assert.True(h.LogInAsGuest());
            Assert.True(h.RunUntil(() => h.Logged("Scene loaded: lobby")));
            // Closes the lobby's notices, so later clicks reach the lobby itself.
            h.CloseLobbyNotices();
        }

        // ---- resources

        [Fact]
        public void PreloadSyncsTheNewerCdnFilesRetryingOneTheCdnLostThenBoots()
        {
            using var h = new Harness();
            // The callback appends to two files, so the CDN's copies differ from the ones the game
            // already has and must be synced.
            using var cdn = new TempCdn(root =>
            {
                File.AppendAllText(Path.Combine(root, "config", "loading_tips.txt"), "login\tnew tip\n");
                File.AppendAllText(Path.Combine(root, "ui_rating", "rating.prefab"), "\n");
            });
            // Clears the manifest the game holds, so preload fetches the edited one.
            Res.ResetManifest();
            string lost = Path.Combine(cdn.Root, "ui_rating", "rating.prefab");

            SceneManager.LoadScene("preload");
            Assert.True(h.RunUntil(() => h.Logged("sync manifest return True")));
            // Listed in the manifest, gone when the lobby group (synced after the login bundles) asks for it.
            File.Move(lost, lost + ".away");
            Assert.True(h.RunUntil(() => h.Log.Count(l => l.Contains("sync of lobby failed, retrying")) >= 2));
            Assert.False(h.Logged("Scene loaded: boot"));

            File.Move(lost + ".away", lost);
            Assert.True(h.RunUntil(() => h.Logged("Scene loaded: login")));
            // rating_main.prefab was not edited, but it is still compared, to show the group
            // arrived whole beside the edited file.
            foreach (var file in new[] { "config/loading_tips.txt", "ui_rating/rating.prefab", "ui_rating/rating_main.prefab" })
                Assert.Equal(File.ReadAllBytes(Path.Combine(cdn.Root, file)), File.ReadAllBytes(Path.Combine(h.Persistent, Global.cdnVer, file)));
        }

        [Fact]
        public void RoomPackTheCdnLostIsAskedForAgainUntilTheRoomOpens()
        {
            using var h = new Harness(s => s.Login("10001").Exp = 100);
            // An unedited CDN copy, used so its file can be moved away without touching the shared
            // one.
            using var cdn = new TempCdn(null);
            string file = Path.Combine(cdn.Root, "game2", "pack.txt");
            LogIn(h);
            // This login does not pass the start view, where LoginUI reads the CDN manifest: read it as it does.
            Res.ResetManifest();
            bool read = false;
            Res.SyncManifest(ok => read = ok);
            Assert.True(h.RunUntil(() => read));
            File.Move(file, file + ".away");

            Assert.True(HostInput.Click("Canvas/UI/lobby_mode_new/list/room2"));
            // Two failures are awaited to show that the room request is repeated rather than
            // dropped after one error.
            Assert.True(h.RunUntil(() => h.Log.Count(l => l.Contains("Enter room failed! room=28002")) >= 2));
            Assert.False(h.Logged("Scene loaded: game"));

            File.Move(file + ".away", file);
            Assert.True(h.RunUntil(() => h.Logged("Scene loaded: game")));
            // Once the pack is back, the room that opens is 28002, the one clicked.
            Assert.Equal(28002, Logic.enterRoomId);
        }

        [Fact]
        public void PatchDownloaderTellsTheSizeThenDownloadsTheGroup()
        {
            using var h = new Harness();
            h.Launch();
            Assert.True(h.RunUntil(() => h.Logged("Scene loaded: login")));
            // The totals are computed from the same manifest the CDN serves, so the expected sizes
            // match what the game reads.
            var files = ((JArray)h.Server.Cdn.BuildManifest(1)["files"]).Cast<JObject>().ToList();
            long lobby = files.Where(f => (string)f["group"] == "lobby").Sum(f => (long)f["size"]);
            // At this point nothing outside the base group has been downloaded, so the
            // need-to-download total is the size of every non-base file.
            long notBase = files.Where(f => (string)f["group"] != "base").Sum(f => (long)f["size"]);
            var mgr = PatchDownloaderMgr.Instance;

            Assert.True(lobby > 0);
            Assert.Equal(lobby, mgr.GetPatchDownloadTotalSize(new[] { "lobby" }));
            Assert.Equal(notBase, mgr.GetNeedDownloadTotalSize());

            var progress = new List<float>();
            bool? done = null;
            // BeginPatchDownload returns the bytes it will fetch. Progress goes to progress.Add,
            // and the result to the callback.
            Assert.Equal(lobby, mgr.BeginPatchDownload(new[] { "lobby" }, progress.Add, ok => done = ok));
            Assert.True(h.RunUntil(() => done != null));

            Assert.True(done);
            Assert.Equal(1f, progress.Last());
            Assert.True(File.Exists(Path.Combine(h.Persistent, "Sandbox", "ui_certification", "certification.prefab")));
            // After the download the lobby group needs nothing, so its size is 0.
            Assert.Equal(0, mgr.GetPatchDownloadTotalSize(new[] { "lobby" }));
        }

        [Fact]
        public void PatchDownloaderRetriesAMissingFileWithoutGivingUp()
        {
            using var h = new Harness();
            // A CDN copy of its own, so the file can be taken away without touching the shared
            // one.
            using var cdn = new TempCdn(null);
            h.Launch();
            Assert.True(h.RunUntil(() => h.Logged("Scene loaded: login")));
            string file = Path.Combine(cdn.Root, "ui_certification", "certification.prefab");
            File.Move(file, file + ".away");

            bool? done = null;
            PatchDownloaderMgr.Instance.BeginPatchDownload(new[] { "lobby" }, null, ok => done = ok);
            Assert.True(h.RunUntil(() => h.Logged("try again (3)")));
            // After the third retry the callback still has not been called, so the downloader has
            // not given up.
            Assert.Null(done);

            File.Move(file + ".away", file);
            Assert.True(h.RunUntil(() => done != null));
            Assert.True(done);
        }

        /// <summary>
        /// A CDN of its own for a test: a copy of the served one, changed by the test, served by a
        /// second server stand-in that Global.localCdnUrl points at.
        /// </summary>
        sealed class TempCdn : IDisposable
        {
            /// <summary>
            /// A unique temporary directory per instance. The GUID's N format is 32 hex digits
            /// without dashes.
            /// </summary>
            public readonly string Root = Path.Combine(Path.GetTempPath(), "fish-cdn-" + Guid.NewGuid().ToString("N"));
            readonly GameServer.Server server;

            public TempCdn(Action<string> change)
            {
                // The CDN content shipped beside the test binaries is copied with its relative
                // paths kept.
                string from = Path.Combine(AppContext.BaseDirectory, "cdn");
                foreach (var f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                {
                    string to = Path.Combine(Root, Path.GetRelativePath(from, f));
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    File.Copy(f, to);
                }
                // The edits run before the server starts, so the first file it serves is already
                // changed.
                change?.Invoke(Root);
                server = GameServer.Server.Start(0, Root);
                // The server is started on port 0 and the game is pointed at its HttpPort, so all
                // CDN fetches from then on go to this copy.
                Global.localCdnUrl = "http://127.0.0.1:" + server.HttpPort + "/cdn/";
            }

            public void Dispose()
            {
                // The server is stopped before its root is deleted.
                server.Dispose();
                Directory.Delete(Root, true);
            }
        }
    }
}
