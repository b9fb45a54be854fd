// Part of the game server stand-in (not the real server): the bag (list, buy, sell, use, open,
// compose), cannons and weapons (change, upgrade, forge), wings and artifacts.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Requests
    {
        void AddBag()
        {
            On("item/list", (s, p) => ItemList(s));
            On("item/fish_buy", ItemBuy);
            On("item/fish_recycle", ItemSell);
            On("item/fish_exchange", ItemExchange);
            On("item/openrandom", ItemOpenRandom);
            On("game/user_laser_box", LaserBox);
            On("game/deal_new_battery_level_up", RareGunLevelUp);
            On("game/batteryItemUse", CannonItemUse);
            On("game/crystal_resolve", CrystalResolve);
            On("user/synthetic_bomb", SyntheticBomb);
            On("game/artifact_piece_compose", ArtifactCompose);
            On("game/use_wing_box", WingBox);
            On("game/update_wing_info", (s, p) => WingInfo(s));
            On("game/chgGunCrg", (s, p) => ChangeGun(s, p, false));
            On("table_call/chgGunCrg", (s, p) => ChangeGun(s, p, true));
            On("game/chg_new_battery", (s, p) => ChangeBattery(s, p, false));
            On("table_call/chg_new_battery", (s, p) => ChangeBattery(s, p, true));
            On("game/get_new_battery_upgarde_info", (s, p) => BatteryInfo(s));
            On("game/upgrade_new_battery", UpgradeBattery);
            On("game/weapon_forge", Forge);
            On("game/weapon_forge_fish", Forge);
            On("game/get_artifact_upgrade_conf", (s, p) => ArtifactConfig(s));
            On("game/get_artifact_info", (s, p) => ArtifactInfo(s));
        }

        /// <summary>A client item id (3106) or a server one (13106) as the server id.</summary>
        static int Sid(JToken id) => (int?)id is int n ? (n < 10000 ? n + 10000 : n) : 0;

        // ---- bag ----

        void ItemList(Session s)
        {
            User u = s.User;
            long now = state.Now;
            foreach (int id in u.ItemExpiry.Where(kv => kv.Value <= now).Select(kv => kv.Key).ToList())
                Add(u, "item:" + id, -u.ItemCount(id));
            var items = u.Items.Where(kv => kv.Value > 0).Select(kv => new
            {
                id = kv.Key, kindId = kv.Key, name = "item:" + kv.Key, count = kv.Value,
                actions = state.ItemActions.TryGetValue(kv.Key - 10000, out string[] actions) ? actions : new string[0],
                expires = u.ItemExpiry.TryGetValue(kv.Key, out long end) ? end : 0, special = "",
            });
            Reply(s, "item", "list", new { tabs = new[] { new { name = "bag", items } } });
        }

        /// <summary>item/fish_buy {itemId, count}: paid in diamonds (code 1: not for sale, 2:
        /// diamonds short, 3: over the stack limit, 4: VIP too low).</summary>
        void ItemBuy(Session s, JObject p)
        {
            User u = s.User;
            int id = Sid(p["itemId"]);
            int count = Math.Max(1, (int?)p["count"] ?? 1);
            int code = !Catalog.ItemPrices.TryGetValue(id, out int price) ? 4
                : Catalog.ItemVip.TryGetValue(id, out int vip) && u.Vip < vip ? 2
                : u.ItemCount(id) + count > Catalog.MaxItemCount ? 6
                : !Pay(u, Reward.Diamond((long)price * count)) ? 1 : 0;
            if (code == 0) Add(u, "item:" + id, count);
            Reply(s, "item", "fish_buy", new { code, itemId = id, count = u.ItemCount(id) });
        }

        /// <summary>item/fish_recycle {itemId, count}: sold for chip (code 1: too few, 2: not
        /// owned, 3: cannot be sold).</summary>
        void ItemSell(Session s, JObject p)
        {
            User u = s.User;
            int id = Sid(p["itemId"]);
            int count = Math.Max(1, (int?)p["count"] ?? 1);
            int code = !Catalog.SellPrices.TryGetValue(id, out int price) ? 3 : u.ItemCount(id) == 0 ? 2 : u.ItemCount(id) < count ? 1 : 0;
            long chip = 0;
            if (code == 0)
            {
                chip = (long)price * count;
                Add(u, "item:" + id, -count);
                Add(u, "user:chip", chip);
            }
            Reply(s, "item", "fish_recycle", new { code, gain = new { chip } });
        }

        /// <summary>item/fish_exchange {itemId, mobile}: a phone-credit card for an 11-digit
        /// number (code 1: no card, 2: bad number).</summary>
        void ItemExchange(Session s, JObject p)
        {
            User u = s.User;
            int id = Sid(p["itemId"]);
            string mobile = (string)p["mobile"] ?? "";
            int code = u.ItemCount(id) == 0 ? 1 : mobile.Length != 11 || !mobile.All(char.IsDigit) ? 2 : 0;
            if (code == 0) Add(u, "item:" + id, -1);
            Reply(s, "item", "fish_exchange", new { code, itemId = id - 10000 });
        }

        /// <summary>item/openrandom {itemId}: an artifact piece box gives 1 to 3 pieces (code 1:
        /// no box).</summary>
        void ItemOpenRandom(Session s, JObject p)
        {
            User u = s.User;
            int id = Sid(p["itemId"]);
            var got = new List<string>();
            if (id == Catalog.ArtifactBox && u.ItemCount(id) > 0)
            {
                Add(u, "item:" + id, -1);
                int n = 1 + u.Rng.Next(3);
                for (int i = 0; i < n; i++) got.Add("item:" + Catalog.ArtifactPiece);
                Add(u, "item:" + Catalog.ArtifactPiece, n);
            }
            Reply(s, "item", "openrandom", new { code = got.Count > 0 ? 0 : 1, got_list = got });
        }

        /// <summary>user_laser_box {box, itemId}: opens a laser box (a hall reply, gameId 9999;
        /// code 1: no box or unknown box).</summary>
        void LaserBox(Session s, JObject p)
        {
            User u = s.User;
            string box = (string)p["box"] ?? "";
            int id = Sid(p["itemId"]);
            bool ok = Catalog.LaserBoxes.TryGetValue(box, out Reward[] rewards) && u.ItemCount(id) > 0;
            JArray reward = new JArray();
            if (ok)
            {
                Add(u, "item:" + id, -1);
                reward = Give(u, rewards);
            }
            Reply(s, "game", "user_laser_box", new { code = ok ? 0 : 1, boxType = box, reward }, state.HallGameId);
        }

        /// <summary>deal_new_battery_level_up {itemId, rareGunId}: a mech heart raises rare gun
        /// 109 (needs cannon 2) or 110 (needs cannon 3). Codes: 1 prerequisite, 2 at max, 3 unknown
        /// gun, 4 no item.</summary>
        void RareGunLevelUp(Session s, JObject p)
        {
            User u = s.User;
            int gun = (int?)p["rareGunId"] ?? 0;
            int id = Sid(p["itemId"]);
            int need = gun == 109 ? 2 : gun == 110 ? 3 : 0;
            int code = need == 0 ? 3 : !u.Cannons.ContainsKey(need) ? 1 : u.RareGuns.ContainsKey(gun.ToString()) ? 2 : u.ItemCount(id) == 0 ? 4 : 0;
            if (code == 0)
            {
                Add(u, "item:" + id, -1);
                u.RareGuns[gun.ToString()] = 1;
                Changed(u, "gdata");
            }
            Reply(s, "game", "deal_new_battery_level_up", new { code, rareGunId = gun });
        }

        /// <summary>batteryItemUse {itemId = cannon id}: the cannon's item unlocks it (code 1:
        /// already owned or no item).</summary>
        void CannonItemUse(Session s, JObject p)
        {
            User u = s.User;
            int crg = (int?)p["itemId"] ?? 0;
            bool ok = Catalog.CannonItems.TryGetValue(crg, out int item) && !u.Cannons.ContainsKey(crg) && u.ItemCount(item) > 0;
            if (ok)
            {
                Add(u, "item:" + item, -1);
                u.Cannons[crg] = 1;
            }
            Reply(s, "game", "batteryItemUse", new { code = ok ? 0 : 1, crgId = crg });
        }

        /// <summary>crystal_resolve {itemId}: ten crystals of a colour become five raw crystals
        /// ("spar"); reason 1 when short.</summary>
        void CrystalResolve(Session s, JObject p)
        {
            User u = s.User;
            int id = Sid(p["itemId"]);
            bool ok = Catalog.Crystals.Contains(id) && Pay(u, Reward.Item(id, 10));
            if (ok) Add(u, "item:" + Catalog.RawCrystal, 5);
            Reply(s, "crystalResolve", null, new { reason = ok ? 0 : 1, spar = ok ? 5 : 0, total = u.ItemCount(Catalog.RawCrystal) });
        }

        /// <summary>synthetic_bomb: ten nuclear bombs become one super bomb (code 1 when short).</summary>
        void SyntheticBomb(Session s, JObject p)
        {
            bool ok = Pay(s.User, Reward.Item(Catalog.Bomb, 10));
            if (ok) Add(s.User, "item:" + Catalog.SuperBomb, 1);
            Reply(s, "user", "synthetic_bomb", new { code = ok ? 0 : 1 });
        }

        /// <summary>artifact_piece_compose {itemId}: ten pieces make the first artifact not yet
        /// owned (code 1: too few pieces, 2: all owned).</summary>
        void ArtifactCompose(Session s, JObject p)
        {
            User u = s.User;
            int piece = Sid(p["itemId"]);
            int artifact = Catalog.Artifacts.FirstOrDefault(a => !u.Artifacts.ContainsKey(a));
            int code = piece != Catalog.ArtifactPiece || u.ItemCount(piece) < 10 ? 1 : artifact == 0 ? 2 : 0;
            if (code == 0)
            {
                Add(u, "item:" + piece, -10);
                Add(u, "item:" + (artifact + 10000), 1);
                u.Artifacts[artifact] = 1;
                Changed(u, "gdata");
            }
            Reply(s, "game", "artifact_piece_compose", new { ret = new { code, itemId = artifact } });
        }

        // ---- wings ----

        void DropExpiredWings(User u)
        {
            long now = state.Now;
            foreach (int w in u.Wings.Where(kv => kv.Value != 0 && kv.Value <= now).Select(kv => kv.Key).ToList())
            {
                u.Wings.Remove(w);
                if (u.DressWing == w) u.DressWing = 0;
            }
        }

        /// <summary>use_wing_box {itemId}: adds the box's days to its wing, or makes it permanent
        /// (code 1: no box, 2: the wing is already permanent); the wings held follow
        /// (game_update_wing_info).</summary>
        void WingBox(Session s, JObject p)
        {
            User u = s.User;
            int id = Sid(p["itemId"]);
            DropExpiredWings(u);
            (int wing, int days) box = default;
            int code = !Catalog.WingBoxes.TryGetValue(id, out box) || u.ItemCount(id) == 0 ? 1
                : u.Wings.TryGetValue(box.wing, out long end) && end == 0 ? 2 : 0;
            if (code == 0)
            {
                Add(u, "item:" + id, -1);
                u.Wings[box.wing] = box.days == 0 ? 0 : Math.Max(state.Now, u.Wings.TryGetValue(box.wing, out long e) ? e : 0) + box.days * 86400L;
            }
            Reply(s, "game", "use_wing_box", new { code, wingId = code == 0 ? box.wing : 0 });
            if (code == 0) WingInfo(s);
        }

        void WingInfo(Session s)
        {
            User u = s.User;
            DropExpiredWings(u);
            Reply(s, "game", "update_wing_info", new
            {
                code = 0,
                wingExpire = u.Wings.ToDictionary(kv => kv.Key.ToString(), kv => kv.Value),
                wingState = u.Wings.ToDictionary(kv => kv.Key.ToString(), kv => kv.Key == u.DressWing ? 1 : 0),
            });
        }

        // ---- cannons and weapons ----

        /// <summary>chgGunCrg {crgId}: selects an owned cannon (reason 1 otherwise); in a room the
        /// whole table hears it.</summary>
        void ChangeGun(Session s, JObject p, bool inRoom)
        {
            User u = s.User;
            int crg = (int?)p["crgId"] ?? 0;
            int reason = u.Cannons.TryGetValue(crg, out int level) ? 0 : 1;
            if (reason == 0) { u.GunCrgId = crg; u.GunCrgLevel = level; }
            JObject body = Body(u, new { reason, seatId = u.SeatId, crgId = reason == 0 ? crg : u.GunCrgId });
            if (inRoom && reason == 0 && TableOf(u) is Table t) Broadcast(t, "chgGunCrg", null, body);
            else s.Send(inRoom ? "chgGunCrg" : "game", inRoom ? null : "chgGunCrg", body);
        }

        /// <summary>chg_new_battery {crgId, level}: selects an owned cannon at an owned level.</summary>
        void ChangeBattery(Session s, JObject p, bool inRoom)
        {
            User u = s.User;
            int crg = (int?)p["crgId"] ?? 0;
            int level = (int?)p["level"] ?? 1;
            int code = u.Cannons.TryGetValue(crg, out int owned) && level >= 1 && level <= owned ? 0 : 1;
            if (code == 0) { u.GunCrgId = crg; u.GunCrgLevel = level; }
            if (!inRoom)
            {
                Reply(s, "game", "chg_new_battery", new { ret = new { code, cur_battery = new JObject { [u.GunCrgId.ToString()] = u.GunCrgLevel } } });
                return;
            }
            JObject body = Body(u, new { reason = code, seatId = u.SeatId, batteryId = u.GunCrgId, level = u.GunCrgLevel });
            if (code == 0 && TableOf(u) is Table t) Broadcast(t, "chg_new_battery", null, body);
            else s.Send("chg_new_battery", null, body);
        }

        /// <summary>The request is spelled "upgarde"; the reply goes out under the name the lobby
        /// listens for, get_new_battery_upgrade_info.</summary>
        void BatteryInfo(Session s)
        {
            User u = s.User;
            var ids = u.Cannons.Keys.OrderBy(k => k).ToList();
            Reply(s, "game", "get_new_battery_upgrade_info", new
            {
                ret = new
                {
                    new_batterys = ids,
                    upgraded_levels = ids.Select(id => u.Cannons[id]),
                    consumes = ids.Select(id => Catalog.CannonCosts[id].Length == 0 ? new JObject()
                        : new JObject { ["item:" + Catalog.RawCrystal] = new JArray(Catalog.CannonCosts[id]) }),
                    cur_battery = new JObject { [u.GunCrgId.ToString()] = u.GunCrgLevel },
                },
            });
        }

        /// <summary>upgrade_new_battery {batteryId}: the next level for raw crystals (code 1: not
        /// owned, 2: at max, 3: crystals short).</summary>
        void UpgradeBattery(Session s, JObject p)
        {
            User u = s.User;
            int crg = (int?)p["batteryId"] ?? 0;
            int[] costs = Catalog.CannonCosts.TryGetValue(crg, out var c) ? c : new int[0];
            int code = !u.Cannons.TryGetValue(crg, out int level) ? 1 : level > costs.Length ? 2
                : !Pay(u, Reward.Item(Catalog.RawCrystal, costs[level - 1])) ? 3 : 0;
            if (code == 0) u.Cannons[crg] = ++level;
            Reply(s, "game", "upgrade_new_battery", new { ret = new { code, batteryId = crg, new_level = level } });
        }

        /// <summary>weapon_forge / weapon_forge_fish {useRaw}: forges the next weapon from 1000x
        /// up for 20 diamonds and 5×step crystals of each colour. Without raw crystals it succeeds
        /// with 60% - 2% a step (at least 20%, rolled from the seed; reason 1 on a miss, the cost
        /// is kept); with useRaw 5×step raw crystals make it sure (reason 2 when short). Reason 3:
        /// crystals or diamonds short, 4: not forgeable.</summary>
        void Forge(Session s, JObject p)
        {
            User u = s.User;
            bool useRaw = ((int?)p["useRaw"] ?? 0) == 1;
            int step = u.WeaponId - Catalog.ForgeWeapon + 1;
            var cost = Catalog.Crystals.Select(c => Reward.Item(c, 5 * step)).Append(Reward.Diamond(20)).ToArray();
            int reason = step < 1 || u.WeaponId >= Catalog.MaxWeapon ? 4
                : useRaw && u.ItemCount(Catalog.RawCrystal) < 5 * step ? 2
                : !Pay(u, cost) ? 3 : 0;
            if (reason == 0)
            {
                if (useRaw) Add(u, "item:" + Catalog.RawCrystal, -5 * step);
                else if (u.Rng.Next(100) >= Math.Max(20, 60 - 2 * step)) reason = 1;
                if (reason == 0) { u.WeaponId++; Changed(u, "gdata"); }
            }
            var errorInfo = new Dictionary<int, string> { [1] = "锻造失败", [2] = "原晶石不足", [3] = "水晶或钻石不足", [4] = "无法锻造" };
            Reply(s, "wpForge", null, new { reason, level = u.WeaponId, errorInfo });
        }

        // ---- artifacts ----

        static Reward ArtifactCost(int level) => Reward.Item(Catalog.ArtifactPiece, 10 * level);

        void ArtifactConfig(Session s)
        {
            var dict = Catalog.Artifacts.ToDictionary(a => a.ToString(), a => Enumerable.Range(1, Catalog.ArtifactMaxLevel)
                .ToDictionary(l => l.ToString(), l => new { itemId = ArtifactCost(l).Name, count = ArtifactCost(l).Count, addition = 5 * l }));
            var desc = Catalog.Artifacts.ToDictionary(a => a.ToString(), a => "string_item_" + a + "_miaoshu");
            Reply(s, "game", "get_artifact_upgrade_conf", new { dict, desc });
        }

        /// <summary>state 0 not owned, 2 owned and working (its addition, 5% a level).</summary>
        void ArtifactInfo(Session s)
        {
            User u = s.User;
            var items = Catalog.Artifacts.Select(a => u.Artifacts.TryGetValue(a, out int l) && l > 0
                ? new { itemId = a, state = 2, addition = 5 * l, level = l }
                : new { itemId = a, state = 0, addition = 0, level = 0 });
            Reply(s, "game", "get_artifact_info", new { items });
        }
    }
}
