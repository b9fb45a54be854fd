using System;
using System.Linq;
using Fish;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Catalog = GameServer.Catalog;
using static Tests.SpecialFishTests;

namespace Tests
{
    /// <summary>
    /// The room events of the server stand-in: the golden pig, the gods of wealth and
    /// the bull, the Nian monster, the pinball balls of a pearl task, the competition drops of an
    /// arena and the hunt-shark ranks, each through the real messages and the views the game loads.
    /// </summary>
    public class EventTests
    {
        /// <summary>
        /// Logs in with the events state file (40x gun, the Nian monster's activity, a pearl task of
        /// pinball balls one pearl short) and enters the first room at a table whose time is just
        /// before second "at" of its event cycle.
        /// </summary>
        static Harness EnterRoomBefore(double at, Action<GameServer.User> setup = null)
        {
            // Logs out and clears the client's user list before a new harness is built, so this
            // test's login starts from a logged-out client.
            Me.ForceLogout();
            Global.userList = null;
            return EnterRoom(new Harness(Harness.StateFile("events.json")), s =>
            {
                setup?.Invoke(s.Users.Values.First());
                // The table's start is put at - 2 seconds before the server clock, with EventsAt
                // one second below that. For at = 20 the table started 18 s ago and EventsAt is
                // 17.
                var t = new GameServer.Table(s.FindRoom(28001), s.NextTableId++, s.Clock() - at + 2, s.Seed) { EventsAt = at - 3 };
                s.Tables[t.TableId] = t;
            });
        }

        /// <summary>
        /// Single throws unless the state holds exactly one table, so this helper suits only tests
        /// that create one.
        /// </summary>
        static GameServer.Table Table(Harness h) => h.Server.State.Tables.Values.Single();

        /// <summary>
        /// Yields null when the path is missing or has no Text component, so a Wait comparing it
        /// with a string keeps waiting rather than throwing.
        /// </summary>
        static string Shows(string path) => HostInput.Find(path)?.GetComponent<Text>()?.text;

        [Fact]
        public void GoldenPigsSlotPaysShareOfThePoolItsHitsFilled()
        {
            using var h = EnterRoomBefore(20);
            using var pool = new Heard<MsgGameCoLotteryPool>("game_co_lottery_pool");
            using var reward = new Heard<MsgPigBossKillReward>("game_golden_pig_kill_reward");
            // The pool label shows its digits separated by spaces. The test waits until the pig's
            // title is up before catching.
            Assert.True(Wait(h, () => Shows("Canvas/View/pig_title/pool") == "5 0 0 0 0"));
            Catch(h, 1509);
            Assert.True(Wait(h, () => reward.Msg != null && HostInput.Find("Canvas/Popup/pig_slot") != null));
            // Once the slot pops up after the catch, the pig's title is gone.
            Assert.Null(HostInput.Find("Canvas/View/pig_title"));
            // Each symbol pays its share of the pool the hits before the catch filled.
            long filled = long.Parse(string.Concat(pool.Msg.lotteryPool));
            // The pool's digits are joined back into a number: elements 5, 2, 3, 0, 0 make 52300.
            Assert.True(filled > 50000);
            // Symbols are 1-based indexes into PigSymbolPercent, and long division truncates. For
            // a filled pool of 60000 and a percent of 10, a symbol pays 6000.
            Assert.Equal(reward.Msg.lotteryList.Select(sym => filled * Catalog.PigSymbolPercent[sym - 1] / 100), reward.Msg.lotteryScore.Select(n => (long)n));
            // The chip paid is the sum of the symbol scores times scoreDouble. The following line
            // checks that the client's GoldenPig holds the same total.
            Assert.Equal(reward.Msg.lotteryScore.Sum() * reward.Msg.scoreDouble, reward.Msg.rewardChip);
            Assert.Equal(reward.Msg.rewardChip, GoldenPig.inst.slotRewardChip);
            NoException(h);
        }

        [Fact]
        public void GodOfWealthsHitsRaiseItsValueWhichItsCatchPays()
        {
            using var h = EnterRoomBefore(30);
            using var value = new Heard<MsgFortuneBoss>("fortune_boss_update");
            using var caught = new Heard<MsgCatchBoss>("catch_boss");
            Catch(h, 1512);
            // The hits before the catch have raised the god's value above 300, and the client's
            // Handler keeps the last value sent.
            Assert.True(value.Msg.value > 300);
            Assert.Equal(value.Msg.value, Handler.inst.goldOfWealthValue);
            // The cast to long comes before multiplying by the gun's 40, so a large value cannot
            // overflow int.
            Assert.Equal((long)value.Msg.value * 40, caught.Msg.gain);
            var god = Effect<GameEffectFish1512>(h);
            Transform turntable = Shown(h, god, "turntable_goldgod");
            // Waits until the turntable's label shows the gain in the client's own number format.
            Assert.True(Wait(h, () => Label(turntable) == Utils.GetGainNumberString(caught.Msg.gain)));
            NoException(h);
        }

        [Fact]
        public void CaughtGodOfWealthStaysForItsTurntable()
        {
            // This cycle point (100) puts the 1534 god on the table instead of the 1512 one.
            using var h = EnterRoomBefore(100);
            Catch(h, 1534);
            var god = Effect<GameEffectFish1534>(h);
            Shown(h, god, "turntable_goldgod");
            Assert.NotNull(god.GetComponentInChildren<FishViewGoldGod>());
            NoException(h);
        }

        [Fact]
        public void BullsRoundTakesTheFishAroundIt()
        {
            using var h = EnterRoomBefore(40);
            using var value = new Heard<MsgShenniu>("shenniu_boss_update");
            using var round = new Heard<MsgRoundCatchGain>("round_catch_gain");
            Catch(h, 1525);
            Assert.Equal(value.Msg.value, Handler.inst.shenniuValue);
            Effect<GameEffectFish1525>(h);
            // This wait passes a longer limit, 6000, than the other waits, because the round's
            // message comes only after the effect has played.
            Assert.True(Wait(h, () => round.Msg != null, 6000));
            // The fish the round took (those about the middle) die as the server counted them.
            h.Frames(1);
            // The round's chip must equal the sum over the taken fish of their first item's count.
            Assert.Equal(round.Msg.chip, round.Msg.catchFishes.Values.Sum(items => items[0].itemCount));
            Assert.All(round.Msg.catchFishes.Keys, id => Assert.Null(GameView.inst.GetFishByFishId(id)));
            NoException(h);
        }

        [Fact]
        public void NianMonsterHurtByTheTableDiesAndRewardsWhoHurtIt()
        {
            // Weapon 2122 is strong enough for the single catch to take all 900 hp.
            using var h = EnterRoomBefore(20, u => u.WeaponId = 2122);
            Assert.True(Wait(h, () => Shows("Canvas/View/big_monster_hp/hp") == "900" && HostInput.Find("Canvas/View/big_monster_title") != null));
            Catch(h, 1601);
            // The damage tip shows 900, the whole hp, credited to this player.
            Assert.True(Wait(h, () => Shows("Canvas/Popup/big_monster_tips_3/damage") == "900"));
            Assert.Null(HostInput.Find("Canvas/View/big_monster_hp"));
            Assert.True(Wait(h, () => Shows("Canvas/Popup/reward_5/anchor/bg/1/num") == "1000000"));
            NoException(h);
        }

        [Fact]
        public void NianMonsterThatGetsAwayTellsEachPlayerItsDamage()
        {
            // Weapon 2110 is the 10x gun, so one bullet takes 10 of the monster's 900 hp.
            using var h = EnterRoomBefore(20, u => u.WeaponId = 2110);
            Assert.True(Wait(h, () => Shows("Canvas/View/big_monster_hp/hp") == "900"));
            // One shot of the 10x gun hurts it; a minute later it has gone.
            FishView nian = null;
            Assert.True(Wait(h, () => (nian = UnityEngine.Object.FindObjectOfType<FishView1601>()) != null));
            // Waits until the monster is at least 100 UI units inside the horizontal edge, so the
            // aimed shot can reach it.
            Assert.True(Wait(h, () => Mathf.Abs(GameView.inst.GetFishPosUI(nian.fishId).x) < Position.halfUIWidth - 100));
            Aim(GameView.inst.GetFishPosUI(nian.fishId));
            // The button is held for a single frame and then released, so exactly one bullet is
            // fired and hp goes from 900 to 890.
            Input.SetMouseButton(0, true);
            h.Frames(1);
            Input.ResetInputAxes();
            Assert.True(Wait(h, () => Shows("Canvas/View/big_monster_hp/hp") == "890"));
            lock (h.Server.State.SyncRoot)
            {
                // The old clock is captured in a local; a lambda calling s.Clock itself would
                // recurse forever.
                Func<double> clock = h.Server.State.Clock;
                h.Server.State.Clock = () => clock() + 60;
            }
            // After the one-minute jump the monster has gone, and the tip shows this player's 10
            // damage.
            Assert.True(Wait(h, () => Shows("Canvas/Popup/big_monster_tips_2/damage") == "10"));
            Assert.Null(HostInput.Find("Canvas/View/big_monster_title"));
            NoException(h);
        }

        [Fact]
        public void PearlTaskOfPinballBallsOpensThePinballBoardInTheRoom()
        {
            // Replaces the client's PearlGiftData instance before entering, so no earlier test's
            // pearl task carries over.
            PearlGiftData.inst = new PearlGiftData();
            using var h = EnterRoomBefore(22);
            const string button = "Canvas/RootUI/dock_game/left/3/btnPearlGift/progress_bg/img_icon_bg";
            // Catching 1107 supplies the one pearl the state file's task lacks. The button's
            // jinkuang child then turns active.
            Catch(h, 1107);
            Assert.True(Wait(h, () => HostInput.Find(button + "/jinkuang")?.activeSelf == true));
            Assert.True(HostInput.Click(button));
            Assert.True(Wait(h, () => HostInput.Find("Canvas/Popup/ballinko_pro") != null));
            // The pinball board's ball count must match the server's BallsPro.
            Assert.Equal(h.Server.State.Users.Values.First().BallsPro, Ballinko.inst.ballNumPro);
            Assert.True(Ballinko.inst.ballNumPro > 0);
            NoException(h);
        }

        [Fact]
        public void ArenaCatchDropsCompetitionItemsThatFlyToItsButton()
        {
            Me.ForceLogout();
            Global.userList = null;
            using var h = EnterRoom(new Harness(Harness.StateFile("arena.json")), s =>
            {
                // Arena room 28010 gets a table that started 22 s ago. The two paths that follow
                // are clicked, in order, to open the arena and enter it.
                var t = new GameServer.Table(s.FindRoom(28010), s.NextTableId++, s.Clock() - 22, s.Seed);
                s.Tables[t.TableId] = t;
            }, "Canvas/UI/dock_lobby/left/1/arena_btn", "Canvas/Popup/arena_main/anchor/btn_enter");
            using var drop = new Heard<MsgCompetitionDrop>("cmp_rank_competition_drop_info");
            // Catch returns the caught fish's id, which the drop message must name.
            int fishId = Catch(h, 1107);
            Assert.True(Wait(h, () => drop.Msg != null));
            Assert.Equal((fishId, 1, "item:13301"), (drop.Msg.FishId, drop.Msg.Count, drop.Msg.Name));
            Shown(h, GameEffect.inst, "competition_drop_fly_revision");
            var button = UnityEngine.Object.FindObjectOfType<competionBtn>().GetComponent<Animator>();
            // The button's Animator must reach the competition_btn state once the drop has flown
            // to it.
            Assert.True(Wait(h, () => button.currentStateName == "competition_btn"));
            NoException(h);
        }

        /// <summary>
        /// An arena match from arena.json (100 bullets, two players' results today) ends when its
        /// bullets are used up: the end window shows the score the server counted and its rank among
        /// the day's players, and the arena window then holds them.
        /// </summary>
        [Fact]
        public void ArenaMatchEndsWhenItsBulletsAreUsedUpWithItsRankOfTheDay()
        {
            Me.ForceLogout();
            Global.userList = null;
            using var h = EnterRoom(new Harness(Harness.StateFile("arena.json")), null,
                "Canvas/UI/dock_lobby/left/1/arena_btn", "Canvas/Popup/arena_main/anchor/btn_enter");
            using var result = new Heard<MsgArenaMatchResult>("match_result");
            const string end = "Canvas/Popup/arena_end/anchor/", main = "Canvas/Popup/arena_main/anchor/";
            try
            {
                // Holds fire at the screen's centre until the arena's end window appears, allowing
                // a limit of 20000.
                Aim(Vector2.zero);
                Input.SetMouseButton(0, true);
                Assert.True(Wait(h, () => HostInput.Find(end + "btnClose") != null, 20000));
                // The shooter's own bullets count down on its panel too (fire_broadcast to the table).
                Assert.Equal(0, UnityEngine.Object.FindObjectOfType<ArenaPlayerProperties>().curBullet);
            }
            finally
            {
                // Releasing in finally means a failed assertion does not leave the button held for
                // later tests.
                Input.ResetInputAxes();
            }
            // The rank is 1 plus the number of the day's two stored scores (1500 and 20) above
            // this score. A score of 100 ranks 2; a score of 2000 ranks 1.
            int score = result.Msg.score, rank = 1 + new[] { 1500, 20 }.Count(s => s > score);
            lock (h.Server.State.SyncRoot)
                Assert.Equal(score, h.Server.State.ArenaResults.Single(r => r.UserId == Me.userId).Score);
            Assert.True(score > 0);
            Assert.Equal((0, rank.ToString(), score.ToString()), (result.Msg.reason, Shows(end + "rank"), Shows(end + "totalScore")));

            Assert.True(HostInput.Click(end + "btnClose"));
            // Keeps trying until the lobby is loaded and the arena button accepts the click.
            Assert.True(h.RunUntil(() => Global.currentScene == "lobby" && HostInput.Click("Canvas/UI/dock_lobby/left/1/arena_btn")));
            Assert.True(h.RunUntil(() => Shows(main + "rank") == rank.ToString()));
            Assert.Equal(score.ToString(), Shows(main + "score"));
            NoException(h);
        }

        /// <summary>A match still played at the day's end is told of it (the nearly-end banner with
        /// the minutes left) and at midnight ends unfinished: the box goes back to the lobby and
        /// no result joins the day's ranking.</summary>
        [Fact]
        public void ArenaMatchUnfinishedAtMidnightEndsWithoutAResult()
        {
            Me.ForceLogout();
            Global.userList = null;
            using var h = EnterRoom(new Harness(Harness.StateFile("arena.json")), s =>
            {
                Func<double> clock = s.Clock;
                // Shifts the clock to 20 s before the next day's start, taking Today as a count of
                // days. For Today = 2, the target is 3 * 86400 - 20 = 259180.
                double shift = (s.Today + 1) * 86400 - 20 - clock();
                s.Clock = () => clock() + shift;
            }, "Canvas/UI/dock_lobby/left/1/arena_btn", "Canvas/Popup/arena_main/anchor/btn_enter");
            // The nearly-end banner counts down whole minutes, so 20 s left shows "1".
            Assert.True(Wait(h, () => UnityEngine.Object.FindObjectOfType<ArenaNearlyEnd>()?.textMinute.text == "1"));
            Assert.True(Wait(h, () => HostInput.Find("Canvas/Popup/message_box/anchor/btn_ok") != null, 20000));
            Assert.Contains("24:00", HostInput.Find("Canvas/Popup/message_box/anchor/text_content").GetComponent<TMPro.TMP_Text>().text);
            Assert.True(HostInput.Click("Canvas/Popup/message_box/anchor/btn_ok"));
            Assert.True(h.RunUntil(() => Global.currentScene == "lobby"));
            lock (h.Server.State.SyncRoot)
                Assert.DoesNotContain(h.Server.State.ArenaResults, r => r.UserId == Me.userId);
            NoException(h);
        }

        [Fact]
        public void HuntSharkRanksCountTheDamageOfTodayAndYesterday()
        {
            Me.ForceLogout();
            Global.userList = null;
            using var h = EnterRoom(new Harness(Harness.StateFile("events.json")));
            GameServer.State s = h.Server.State;
            // Catching 1101 adds to the user's day damage, which is read under the lock after
            // leaving the room.
            Catch(h, 1101);
            Assert.True(HostInput.Click("Canvas/RootUI/dock_game/leftEdge/1/btnMenu"));
            Assert.True(HostInput.Click("Canvas/RootUI/dock_game/leftEdge/1/btnMenu/menu/btn_leave"));
            long damage;
            lock (s.SyncRoot) damage = s.Users.Values.First().CnyDayDamage;
            Assert.True(damage > 0);
            // OpenHuntShark presses the button on every frame until the rank window exists. Then
            // both the max-hurt label and the hero's score must show the damage.
            Assert.True(h.RunUntil(() => OpenHuntShark() && Shows(Rank + "hurt/maxHurt") == damage.ToString()));
            Assert.Equal(damage.ToString(), Shows(Rank + "hero/myScore"));

            // A day later today's ranking starts again (the hero window shows its date) and
            // yesterday's holds the damage.
            lock (s.SyncRoot)
            {
                Func<double> clock = s.Clock;
                // Moves the clock forward one whole day, again keeping the old clock in a local.
                s.Clock = () => clock() + 86400;
            }
            Assert.True(HostInput.Click(Rank + "btn_close"));
            // Waits for the window to be fully gone, so the reopened window loads the new day's
            // data.
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/rank") == null));
            Assert.True(h.RunUntil(OpenHuntShark));
            Assert.True(h.RunUntil(() => Shows(Rank + "hurt/maxHurt") == "0"));
            // The hero window's date must be the hurt panel's month and day joined with 月 and 日.
            Assert.Equal(Shows(Rank + "hurt/month") + "月" + Shows(Rank + "hurt/day") + "日", Shows(Rank + "hero/date"));
            Assert.True(HostInput.Click(Rank + "hurt/btn_yesterday"));
            Assert.True(h.RunUntil(() => HostInput.Find("Canvas/Popup/yesterday") != null));
            // Yesterday's list holds one entry, whose score is the damage dealt before the jump.
            Assert.Equal(damage, ActivityHuntShark.inst.yesterday.Single().score);
            NoException(h);
        }

        const string Rank = "Canvas/Popup/rank/anchor/";

        /// <summary>Presses the lobby's hunt-shark button once it shows.</summary>
        static bool OpenHuntShark()
        {
            // True once the rank window exists. Until then the button is pressed if it exists yet,
            // and false lets RunUntil try again on the next frame.
            if (HostInput.Find("Canvas/Popup/rank") != null) return true;
            GameObject.Find("btnHuntShark")?.GetComponent<Button>().Press();
            return false;
        }
    }
}
