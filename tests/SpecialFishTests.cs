using System;
using System.Linq;
using System.Threading;
using Fish;
using UnityEngine;
using Xunit;
using Catalog = GameServer.Catalog;

namespace Tests
{
    /// <summary>
    /// The special fish and bosses of a room: caught with a real shot, each plays its
    /// effect through the views the game loads, asks the server for its explosion and shows the
    /// gain the server sent.
    /// </summary>
    public class SpecialFishTests
    {
        /// <summary>
        /// Logs in and enters the first room at a table that began so long ago that the server's
        /// group grpId has just come in, or, for a group out of the cycle, at a new table that
        /// brings it in after its first (as --groups does); the gun kills any fish in one shot.
        /// </summary>
        static Harness EnterRoomAt(string grpId, int robots = 0)
        {
            int index = Array.IndexOf(Catalog.Cycle, grpId);
            Me.ForceLogout();
            Global.userList = null;
            var h = new Harness(s =>
            {
                GameServer.User u = s.Login("10001");
                u.Exp = 100;
                u.WeaponId = 2133;
                u.Gold = 100000000;
                s.Robots = robots;
                if (index < 0)
                {
                    s.FirstGroups.Add(grpId);
                    return;
                }
                var t = new GameServer.Table(s.FindRoom(28001), s.NextTableId++, s.Clock() - index * Catalog.GroupInterval - 2, s.Seed);
                s.Tables[t.TableId] = t;
            });
            return EnterRoom(h);
        }

        /// <summary>Starts, logs in as a guest and enters the first room (or the table the buttons
        /// of the way lead to); inLobby runs on the server's state once the lobby shows.</summary>
        internal static Harness EnterRoom(Harness h, Action<GameServer.State> inLobby = null, params string[] way)
        {
            try
            {
                h.Launch();
                Assert.True(h.LogInAsGuest());
                const string room1 = "Canvas/UI/lobby_mode_new/list/room1";
                Assert.True(h.RunUntil(() => Global.currentScene == "lobby" && GameObject.Find("Canvas/loading") == null
                    && HostInput.Find(room1) != null));
                h.CloseLobbyNotices();
                if (inLobby != null)
                    lock (h.Server.State.SyncRoot) inLobby(h.Server.State);
                foreach (string button in way.Length > 0 ? way : new[] { room1 })
                    Assert.True(h.RunUntil(() => HostInput.Click(button)));
                Assert.True(h.RunUntil(() => Game.playing && GameObject.Find("Canvas/loading") == null));
                return h;
            }
            catch
            {
                h.Dispose();
                throw;
            }
        }

        /// <summary>Frames with a little real time each (fish and the drill move on the wall clock).</summary>
        internal static bool Wait(Harness h, Func<bool> condition, int frames = 3000) =>
            h.RunUntil(() => { Thread.Sleep(5); return condition(); }, frames);

        internal static void Aim(Vector2 ui)
        {
            Input.mousePosition = new Vector3((ui.x / Position.uiWidth + 0.5f) * Screen.width, (ui.y / Position.uiHeight + 0.5f) * Screen.height, 0);
        }

        /// <summary>Holds the fire on the fish of that kind until it is caught; returns its id.</summary>
        internal static int Catch(Harness h, int fishResId)
        {
            FishView Target() => GameView.inst.GetComponentsInChildren<FishView>().FirstOrDefault(f => f.fishResId == fishResId
                && GameView.inst.GetFishByFishId(f.fishId) == f && Mathf.Abs(GameView.inst.GetFishPosUI(f.fishId).x) < Position.halfUIWidth - 100
                && Mathf.Abs(GameView.inst.GetFishPosUI(f.fishId).y) < Position.halfUIHeight - 100);
            FishView fish = null;
            Assert.True(Wait(h, () => (fish = Target()) != null));
            int fishId = fish.fishId;
            try
            {
                Input.SetMouseButton(0, true);
                Assert.True(Wait(h, () =>
                {
                    if (GameView.inst.GetFishByFishId(fishId) == null) return true;
                    Aim(GameView.inst.GetFishPosUI(fishId));
                    return false;
                }));
            }
            finally
            {
                Input.ResetInputAxes();
            }
            return fishId;
        }

        /// <summary>The last message of that name the client received while it was listened to.</summary>
        internal sealed class Heard<T> : IDisposable where T : class
        {
            readonly string name;
            public T Msg;

            public Heard(string name)
            {
                this.name = name;
                NetCenter.Listen(name, OnMsg);
            }

            void OnMsg(object msg) => Msg = (T)msg;

            public void Dispose() => NetCenter.Ignore(name, OnMsg);
        }

        internal static void NoException(Harness h)
        {
            lock (h.Log) Assert.DoesNotContain(h.Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
        }

        internal static string Label(Transform t) => t.GetComponentInChildren<UnityEngine.UI.Text>(true).text;

        /// <summary>Waits for the effect of that type.</summary>
        internal static T Effect<T>(Harness h) where T : Component
        {
            T effect = null;
            Assert.True(Wait(h, () => (effect = UnityEngine.Object.FindObjectOfType<T>()) != null));
            return effect;
        }

        /// <summary>Waits for the view of that path under the effect, among the children it has
        /// (a view's Find makes up a child it lacks).</summary>
        internal static Transform Shown(Harness h, Component effect, string name)
        {
            Transform t = null;
            Assert.True(Wait(h, () => (t = name.Split('/').Aggregate(effect.transform,
                (parent, part) => parent?.Cast<Transform>().FirstOrDefault(c => c.name == part))) != null));
            return t;
        }

        [Fact]
        public void DrillBouncesExplodesAndShowsTheServersGain()
        {
            using var h = EnterRoomAt("special_1401");
            using var explode = new Heard<MsgDrillExplode>("drill_explode");
            Catch(h, 1401);
            var drill = Effect<GameEffectDrill>(h);
            Shown(h, drill, "crab_ztp");
            Assert.True(Game.play.isSkillDrill);

            // Ready at the cannon (its countdown shows): a touch fires it.
            Assert.True(Wait(h, () => drill.transform.Find("drill_timer") != null && drill.transform.Find("crab_ztp") == null));
            Aim(Vector2.zero);
            Input.SetMouseButton(0, true);
            h.Frames(1);
            Input.SetMouseButton(0, false);
            Shown(h, drill, "drill_bullet_1");
            // The countdown goes with the shot.
            Assert.Null(drill.transform.Find("drill_timer"));

            // The server ends its energy after its time (drill_over): it slows, explodes, asks for
            // the gain, and the turntable shows what the server sent.
            Transform turntable = Shown(h, drill, "gold_drill_turntable");
            Assert.Equal(Utils.GetGainNumberString(explode.Msg.gain), Label(turntable));
            Assert.False(Game.play.isSkillDrill);
            NoException(h);
        }

        [Fact]
        public void HammerStrikesAndShowsTheServersGain()
        {
            using var h = EnterRoomAt("special_1403");
            using var fire = new Heard<MsgHammerFire>("drammer_fire");
            Catch(h, 1403);
            var hammer = Effect<GameEffectHammer>(h);
            Shown(h, hammer, "effect_shandian");
            Transform turntable = Shown(h, hammer, "gold_hammer_turntable");
            Assert.Equal(Utils.GetGainNumberString(fire.Msg.gain), Label(turntable));
            NoException(h);
        }

        [Fact]
        public void PalmStrikesAndItsPanelCountsUpToTheServersGain()
        {
            using var h = EnterRoomAt("special_1409");
            using var get = new Heard<MsgRuLaiShenZhangStart>("rulaishenzhang_get");
            using var fire = new Heard<MsgRuLaiShenZhangFire>("rulaishenzhang_fire");
            Catch(h, 1409);
            var palm = Effect<GameEffectRuLaiShenZhang>(h);
            TextMesh gain = Shown(h, palm, "panel_1409").GetComponentInChildren<TextMesh>(true);
            Assert.True(Wait(h, () => fire.Msg != null && gain.text == Utils.GetGainNumberString(get.Msg.chip)));
            Assert.True(Wait(h, () => palm == null));
            NoException(h);
        }

        [Fact]
        public void PhoenixCombosExplodesAndShowsTheBigWin()
        {
            using var h = EnterRoomAt("boss_1501");
            using var caught = new Heard<MsgCatchBoss>("catch_boss");
            using var dead = new Heard<MsgPhoenixExplode>("fire_phoenix_dead");
            Catch(h, 1501);
            var phoenix = Effect<GameEffectFish1501>(h);
            Shown(h, phoenix, "1501_combo");
            // The combo counts up to the win; the panel's number rolls to the gain meanwhile.
            TextMesh gain = Shown(h, phoenix, "panel_1501").GetComponentInChildren<TextMesh>(true);
            Assert.True(Wait(h, () => gain.text == Utils.GetGainNumberString(caught.Msg.gain), 6000));
            var bigwin = Effect<GameEffectBigwin>(h);
            Assert.NotNull(dead.Msg);
            Assert.Equal(caught.Msg.gain, bigwin.gain);
            NoException(h);
        }

        /// <summary>A boss of --groups: its warning shows as it comes; caught, the LED tells
        /// everyone, each of its rounds asks the server for the fish it blew up, whose chip the
        /// panel counts up to, and the big win shows the catch's gain.</summary>
        [Fact]
        public void BossWarnsPlaysItsRoundsAndShowsTheServersGain()
        {
            using var h = EnterRoomAt("boss_1503");
            using var caught = new Heard<MsgCatchBoss>("catch_boss");
            using var round = new Heard<MsgRoundCatchGain>("round_catch_gain");
            Assert.True(Wait(h, () => HostInput.Find("Canvas/Popup/boss_coming_1503") != null));
            Catch(h, 1503);
            string led = Label(Shown(h, GameObject.Find("Canvas/View").GetComponent<LedView>(), "led"));
            Assert.Contains(Me.name, led);
            Assert.Contains("海狮", led);
            Assert.Contains("金币！", led);
            var boss = Effect<GameEffectFish1503>(h);
            TextMesh panel = Shown(h, boss, "panel_1503/panel_round_rolling_number").GetComponent<GameEffectBossPanelRoundGain>().text;
            var bigwin = Effect<GameEffectBigwin>(h);
            Assert.Equal(3, round.Msg.round);
            Assert.Equal(Utils.GetGainNumberString(round.Msg.chip), panel.text);
            Assert.Equal(caught.Msg.gain, bigwin.gain);
            lock (h.Server.State.SyncRoot) Assert.Empty(h.Server.State.Tables.Values.Single().Specials);
            NoException(h);
        }

        /// <summary>The fish a boss's round blew up are published (killedFishes): none is left on
        /// the screen or waiting to come on.</summary>
        [Fact]
        public void BossRoundsFishAreGoneFromTheScreenAndTheQueue()
        {
            using var h = EnterRoomAt("boss_1503");
            using var killed = new Heard<MsgKilledFishes>("killedFishes");
            Catch(h, 1503);
            Assert.True(Wait(h, () => killed.Msg != null));
            Assert.NotEmpty(killed.Msg.fishes);
            lock (h.Server.State.SyncRoot)
                Assert.All(killed.Msg.fishes, id => Assert.False(h.Server.State.Tables.Values.Single().Fishes.ContainsKey(id)));
            Assert.All(killed.Msg.fishes, id => Assert.True(GameView.inst.GetFishByFishId(id) == null && Game.fishManager.GetByFishId(id) == null));
            NoException(h);
        }

        [Fact]
        public void FishBombBurstsAndShowsEachGain()
        {
            using var h = EnterRoomAt("special_1402");
            int bursts = 0;
            Action<object> onBurst = _ => bursts++;
            NetCenter.Listen("sbomb_burst", onBurst);
            try
            {
                Catch(h, 1402);
                var bomb = Effect<GameEffectBomb>(h);
                Shown(h, bomb, "explode_ztp_jinbi");
                Assert.True(Wait(h, () => bomb == null));
                Assert.Equal(3, bursts);
            }
            finally
            {
                NetCenter.Ignore("sbomb_burst", onBurst);
            }
            NoException(h);
        }

        [Fact]
        public void DragonPlateStopsAtTheServersSlotAndCountsItsGain()
        {
            using var h = EnterRoomAt("special_1410");
            using var plate = new Heard<MsgDragonPlate>("dragonplate_get");
            Catch(h, 1410);
            var effect = Effect<GameEffectFishDragonPlate>(h);
            TextMesh gain = Shown(h, effect, "1410_plate/rollingNumber").GetComponentInChildren<TextMesh>(true);
            Assert.True(Wait(h, () => gain.text == Utils.GetGainNumberString(plate.Msg.gain)));
            NoException(h);
        }

        /// <summary>The robot's weapon comes due now (its timer's wait cut short).</summary>
        static void WeaponDue(Harness h, string weapon)
        {
            lock (h.Server.State.SyncRoot)
            {
                GameServer.User robot = h.Server.State.Tables.Values.Single().Players.Single(u => u.RobotHost != 0);
                int i = robot.Weapons.FindIndex(w => w.weapon == weapon);
                robot.Weapons[i] = (0, weapon);
            }
        }

        /// <summary>A robot this client hosts takes up its nuke: the client throws it for the
        /// robot and the fish the server blew up die.</summary>
        [Fact]
        public void HostedRobotsNukeBlowsUpTheServersFish()
        {
            using var h = EnterRoomAt("group_1", robots: 1);
            using var use = new Heard<MsgNbombBegin>("nbomb_use");
            using var explode = new Heard<MsgNbombExplode>("nbomb_explode");
            WeaponDue(h, "nbomb_use");
            // The bomb is thrown as it is taken up; the server's explosion, which may come in that
            // same frame, takes the effect away.
            Assert.True(Wait(h, () => explode.Msg != null && UnityEngine.Object.FindObjectOfType<GameEffectNbomb>() == null));
            Assert.True(use.Msg.reason == 0 && RobotModel.isMyRobot(use.Msg.seatId));
            Assert.NotEmpty(explode.Msg.items);
            Assert.All(explode.Msg.items.Keys, id => Assert.Null(GameView.inst.GetFishByFishId(id)));
            NoException(h);
        }

        /// <summary>A robot's laser, fired by the server: its beam shows from the robot's seat
        /// and the fish it went through die.</summary>
        [Fact]
        public void RobotsLaserShowsAndKillsTheFishItWentThrough()
        {
            using var h = EnterRoomAt("group_1", robots: 1);
            using var hit = new Heard<MsgLaserHit>("laser_penetrate");
            using var end = new Heard<MsgLaserEnd>("laser_release");
            WeaponDue(h, "laser_use");
            var laser = Effect<GameEffectLaser>(h);
            // Its shot at once, before the robot's bullets have caught every fish it could go through.
            WeaponDue(h, "laser_shot");
            // The release may come in the shot's frame and take the beam with the effect: seen as it fires.
            bool beam = false;
            int died = 0;
            Action<object[]> fired = a => beam |= laser.transform.Find("laser_beam") != null;
            Action<object[]> caught = a => { if ((int)a[0] == 4) died = (int)a[3]; };
            EventCenter.Listen("laser_fire", fired);
            EventCenter.Listen("catch_success", caught);
            try
            {
                Assert.True(Wait(h, () => end.Msg != null && laser == null));
            }
            finally
            {
                EventCenter.Ignore("laser_fire", fired);
                EventCenter.Ignore("catch_success", caught);
            }
            Assert.True(beam);
            // Each fish it went through dies as a laser's catch (a fish the client has yet to
            // bring on screen is not there to fall).
            Assert.Equal(hit.Msg.fId, died);
            NoException(h);
        }

        [Fact]
        public void PearlsOfACatchFlyToThePearlButton()
        {
            PearlGiftData.inst = new PearlGiftData();
            using var h = EnterRoomAt("group_4");
            Catch(h, 1110);
            Shown(h, GameEffect.inst, "pearl_fly");
            var slider = UnityEngine.Object.FindObjectOfType<PearlGiftBtn>().GetComponentInChildren<UnityEngine.UI.Slider>(true);
            Assert.True(Wait(h, () => slider.value > 0));
            NoException(h);
        }
    }
}
