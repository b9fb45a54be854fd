using System;
using System.Linq;
using System.Threading;
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using Catalog = GameServer.Catalog;

namespace Tests
{
    /// <summary>
    /// The special fish and bosses of a room (issue 16): caught with a real shot, each plays its
    /// effect through the views the game loads, asks the server for its explosion and shows the
    /// gain the server sent.
    /// </summary>
    public class SpecialFishTests
    {
        /// <summary>
        /// Logs in and enters the first room at a table that began so long ago that the server's
        /// group grpId has just come in; the gun kills any fish in one shot.
        /// </summary>
        static Harness EnterRoomAt(string grpId)
        {
            int index = Array.IndexOf(Catalog.Groups.Keys.ToArray(), grpId);
            Me.ForceLogout();
            Global.userList = null;
            var h = new Harness(s =>
            {
                GameServer.User u = s.Login("10001");
                u.Exp = 100;
                u.WeaponId = 2133;
                u.Gold = 100000000;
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

        /// <summary>Waits for the view of that name under the effect.</summary>
        internal static Transform Shown(Harness h, Component effect, string name)
        {
            Transform t = null;
            Assert.True(Wait(h, () => (t = effect.transform.Find(name)) != null));
            return t;
        }

        [Fact]
        public void DrillBouncesExplodesAndShowsTheServersGain()
        {
            using var h = EnterRoomAt("special_1401");
            using var explode = new Heard<MsgDrillExplode>("drill_explode");
            int crab = Catch(h, 1401);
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

            // The server ends its energy (the stand-in sends no drill_over yet): it slows, explodes,
            // asks for the gain, and the turntable shows what the server sent.
            NetCenter.Dispatch(JObject.Parse("{\"cmd\":\"drill_over\",\"result\":{\"seatId\":" + Game.seatId + ",\"drillFishId\":" + crab + "}}"));
            Transform turntable = Shown(h, drill, "gold_drill_turntable");
            Assert.Equal(Utils.GetGainNumberString(explode.Msg.gain), Label(turntable));
            Assert.False(Game.play.isSkillDrill);
            NoException(h);
        }

        [Fact]
        public void HammerStrikesAndShowsTheServersGain()
        {
            using var h = EnterRoomAt("special_1402");
            using var fire = new Heard<MsgHammerFire>("drammer_fire");
            Catch(h, 1402);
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
