// Part of the game server stand-in (not the real server): product lists, gift stores, orders,
// conch exchanges, real-money delivery (after the SDK stand-in reports a payment) and the minor
// payment limits.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Requests
    {
        static readonly Dictionary<int, string> OrderErrors = new Dictionary<int, string>
        {
            [1] = "商品不存在", [2] = "点券不足", [3] = "该礼包已售罄", [4] = "订单无效", [5] = "该商品需要充值购买",
            [30300] = "请先完成实名认证", [30301] = "未满8周岁无法充值", [30302] = "单次充值金额超过上限", [30303] = "本月充值金额已达上限",
        };

        void AddShop()
        {
            On("game/u3d_prod_list", (s, p) => ShopList(s));
            On("game/prod_list", (s, p) => StoreConfig(s));
            On("game/get_new_gift_store", (s, p) => NewGiftStore(s));
            On("game/get_new_gift_store_shelves", (s, p) => NewGiftStore(s));
            On("game/get_gift_store_shelves", (s, p) => GiftStore(s));
            On("game/gift_store_free_get", GiftFreeGet);
            On("game/get_privilege_add_ratio_info", (s, p) => PrivilegeRatio(s));
            On("game/weapon_privilege", (s, p) => WeaponPrivilege(s));
            On("store_fish/order_transaction", OrderTransaction);
            On("store_fish/buy", StoreBuy);
            On("growth_gift/info", (s, p) => GrowthGiftInfo(s));
            On("game/grow_up_fund_list", (s, p) => GrowUpFund(s));
            On("table_call2/grow_up_fund_list", (s, p) => GrowUpFund(s));
        }

        /// <summary>game_u3d_prod_list: every product as the row the client reads (name, desc,
        /// icon, inner id, first-buy/vip/high-room extras, chip ratio, id, type, "buy" or
        /// "exchange", price, amount).</summary>
        void ShopList(Session s)
        {
            var items = Catalog.Products.Select((pr, i) => new JArray
            {
                pr.Name, pr.Name, "shop_icon_" + pr.Type, i + 1, "", "", "", 0f, pr.Id, pr.Type,
                pr.RealMoney ? "buy" : "exchange", pr.Cost, pr.Content.Select(c => c.Count).FirstOrDefault(),
            });
            Reply(s, "game", "u3d_prod_list", new { tabs = new[] { new { name = "shop", items } } });
        }

        void StoreConfig(Session s)
        {
            var products = Catalog.Products.Select(pr => new { prodId = pr.Id, price = pr.Cost, buyType = pr.RealMoney ? "buy" : "exchange", type = pr.Type });
            Reply(s, "game", "prod_list", new { conch = s.User.Conch, products });
        }

        string GiftKey(Product pr)
        {
            var day = DateTimeOffset.FromUnixTimeSeconds(state.Now);
            string period = pr.Limit == "life" ? "life" : pr.Limit == "perDay" ? day.ToString("yyyyMMdd")
                : pr.Limit == "perWeek" ? (state.Today + 3) / 7 + "w" : day.ToString("yyyyMM");
            return pr.Id + ":" + period;
        }

        int Bought(User u, Product pr) => pr.Limit != null && u.GiftBought.TryGetValue(GiftKey(pr), out int n) ? n : 0;

        /// <summary>A gift store card. label_value names the card's value sprite; empty marks a
        /// free gift (the client's free label and red dots).</summary>
        JObject GiftRow(User u, Product pr) => JObject.FromObject(new
        {
            productId = pr.Id, desc = pr.Name, pic = "gift_" + pr.Id, price = pr.Price, limit_type = pr.Limit,
            all_count = pr.AllCount, bought_count = Bought(u, pr), soldOut = Bought(u, pr) >= pr.AllCount ? 1 : 0,
            addition_chip = 0, tips = new { key = "", type = 0 }, label_value = pr.Price > 0 ? "value_" + pr.Id : "", countdown = 0,
            buy_type = pr.RealMoney ? "buy" : "exchange",
            items = pr.Content.Select(c => new { itemId = c.Name, count = c.Count, special = 0 }),
        });

        void NewGiftStore(Session s)
        {
            int[] types = { Catalog.DailyGift, Catalog.WeeklyGift, Catalog.MonthGift };
            var gift_list = Catalog.Products.Where(pr => types.Contains(pr.Type)).Select(pr => GiftRow(s.User, pr));
            Reply(s, "game", "get_new_gift_store", new { gift_list });
        }

        void GiftStore(Session s)
        {
            var gift_list = Catalog.Products.Where(pr => pr.Type == Catalog.ShopGift && pr.Limit != null).Select(pr => GiftRow(s.User, pr));
            Reply(s, "game", "get_gift_store", new { gift_list });
        }

        /// <summary>gift_store_free_get {productId}: a free gift once per period (code 1: not a
        /// free gift, 2: taken).</summary>
        void GiftFreeGet(Session s, JObject p)
        {
            User u = s.User;
            Product pr = Catalog.FindProduct((string)p["productId"]);
            int code = pr == null || pr.Price != 0 || pr.Limit == null ? 1 : Bought(u, pr) >= pr.AllCount ? 2 : 0;
            JArray rwd = new JArray();
            if (code == 0)
            {
                u.GiftBought[GiftKey(pr)] = Bought(u, pr) + 1;
                rwd = Give(u, pr.Content);
            }
            Reply(s, "game", "gift_store_free_get", new { code, productId = pr?.Id, rwd });
        }

        /// <summary>Extra chip percent on chip purchases: 2% a VIP level plus the 3556 artifact's
        /// 5% a level.</summary>
        static int ArtifactAddition(User u) => u.Artifacts.TryGetValue(3556, out int l) ? 5 * l : 0;
        static int BuyAddition(User u) => 2 * u.Vip + ArtifactAddition(u);

        void PrivilegeRatio(Session s) =>
            Reply(s, "game", "get_privilege_add_ratio_info", new { privilege_add_ratio = BuyAddition(s.User), addition = BuyAddition(s.User), items = new JObject() });

        /// <summary>The weapon privilege pack: what owning cannon 2 unlocks; its product.</summary>
        void WeaponPrivilege(Session s)
        {
            User u = s.User;
            Product pr = Catalog.FindProduct("TY28GUNGIFT001");
            var all = new[] { "狂暴特权", "锁定特权", "金币加成特权" };
            bool owned = u.Cannons.ContainsKey(2);
            Reply(s, "game", "weapon_privilege", new
            {
                privilegeUnlocked = owned ? all : new string[0], privilegelocked = owned ? new string[0] : all, privilegeLoop = all,
                countdown = (int)(86400 - state.Now % 86400), prodId = pr.Id, price = pr.Price, value = pr.Price * 10,
                items = pr.Content.Select(c => new { itemIcon = c.Name, itemCount = (int)c.Count, itemTitle = c.Name, itemDesc = "" }),
            });
        }

        /// <summary>The minor payment limits (0 when the payment is allowed): 30300 not verified,
        /// 30301 under 8, 30302 over the single payment cap (50 yuan under 16, 100 under 18), 30303
        /// over the month cap (200 / 400 yuan). A verified player of unknown age counts as adult.</summary>
        int PaymentLimit(User u, int yuan)
        {
            if (!u.Verified) return 30300;
            if (u.Age < 0 || u.Age >= 18) return 0;
            if (u.Age < 8) return 30301;
            int single = u.Age < 16 ? 50 : 100, month = u.Age < 16 ? 200 : 400;
            if (yuan > single) return 30302;
            int spent = u.RechargeMonth == state.Month ? u.RechargeMonthTotal : 0;
            return spent + yuan > month ? 30303 : 0;
        }

        /// <summary>store_fish/order_transaction {prodId}: opens an order. Real money: the minor
        /// limits apply, the client then pays through the SDK and the goods come with
        /// prod_delivery. Exchange: the conch is checked here and taken by store_fish/buy. Codes: 1
        /// unknown product, 2 conch short, 3 sold out, 30300-30303 payment limits.</summary>
        void OrderTransaction(Session s, JObject p)
        {
            User u = s.User;
            string prodId = (string)p["prodId"] ?? "";
            Product pr = Catalog.FindProduct(prodId);
            int code = pr == null ? 1 : pr.Limit != null && Bought(u, pr) >= pr.AllCount ? 3
                : pr.RealMoney ? PaymentLimit(u, pr.Price) : u.Conch < pr.Cost ? 2 : 0;
            string orderId = "";
            if (code == 0)
            {
                orderId = "TY" + state.Now + "-" + (state.NextOrderId++).ToString("D6");
                u.Orders[orderId] = new Order { Id = orderId, ProdId = prodId };
            }
            Reply(s, "store_fish", "order_transaction", new { code, prodId, orderId, price = pr?.Cost ?? 0, errorInfo = OrderErrors });
        }

        /// <summary>store_fish/buy {prodId, orderId}: finishes a conch exchange (code 4: no such
        /// open order, 2: conch short, 5: a real-money product, 3: sold out).</summary>
        void StoreBuy(Session s, JObject p)
        {
            User u = s.User;
            string prodId = (string)p["prodId"] ?? "";
            Product pr = Catalog.FindProduct(prodId);
            Order order = null;
            int code = pr == null ? 1
                : !u.Orders.TryGetValue((string)p["orderId"] ?? "", out order) || order.Done || order.ProdId != prodId ? 4
                : pr.RealMoney ? 5 : pr.Limit != null && Bought(u, pr) >= pr.AllCount ? 3
                : !Pay(u, Reward.Conch(pr.Cost)) ? 2 : 0;
            if (code != 0)
            {
                Reply(s, "store_fish", "buy", new { code, prodId, errorInfo = OrderErrors });
                return;
            }
            order.Done = true;
            JObject delivered = Deliver(u, pr, order.Id);
            delivered.Merge(JObject.FromObject(new { code, prodId, conch = u.Conch, errorInfo = OrderErrors }));
            Reply(s, "store_fish", "buy", delivered);
        }

        /// <summary>The month card's auto-fire privilege lasts to the end of its last day (unix
        /// seconds; 0 without the card).</summary>
        long AutoFireEnd(User u) => u.MemCardDays > 0 ? (state.Today + u.MemCardDays) * 86400 : 0;

        /// <summary>Gives a product's goods (the penny pack its cannon too); returns chip, content2
        /// and the artifact addition as the delivery replies carry them.</summary>
        JObject Deliver(User u, Product pr, string orderId)
        {
            if (pr.Limit != null) u.GiftBought[GiftKey(pr)] = Bought(u, pr) + 1;
            var content = pr.Content.ToList();
            int addition = pr.Type == Catalog.Chip ? BuyAddition(u) : 0;
            if (addition > 0) content = content.Select(c => c.Name == "user:chip" ? new Reward(c.Name, c.Count * (100 + addition) / 100) : c).ToList();
            switch (pr.Type)
            {
                case Catalog.Member:
                    u.MemCardDays += 30;
                    Changed(u, "gdata");
                    Push(u, "game", "update_auto_fire_end_ts", Body(u, new { auto_fire_end_ts = AutoFireEnd(u) }));
                    break;
                case Catalog.GrowthFund: u.GrowthFund = true; Changed(u, "gdata"); break;
                case Catalog.Pnnney: u.Cannons.TryAdd(Catalog.FirstChargeCannon, 1); Changed(u, "gdata"); break;
                case Catalog.BruptGift: u.DolePending = pr.Id; content.Clear(); break;
            }
            Give(u, content);
            long chip = content.Where(c => c.Name == "user:chip").Sum(c => c.Count);
            var result = JObject.FromObject(new { orderId, chip, content2 = Content(content) });
            if (addition > 0 && ArtifactAddition(u) > 0) result["artifact_addition"] = new JObject { ["itemId"] = "item:13556", ["ratio"] = ArtifactAddition(u) };
            return result;
        }

        /// <summary>Delivers a real-money order the SDK reported paid: the goods, the recharge
        /// (VIP, month total) and the "prod_delivery" push. False when the order is unknown, done
        /// or not a real-money one.</summary>
        public bool DeliverPaidOrder(int userId, string orderId)
        {
            lock (state.SyncRoot)
            {
                User u = state.FindUser(userId);
                if (u == null || orderId == null || !u.Orders.TryGetValue(orderId, out Order order) || order.Done) return false;
                Product pr = Catalog.FindProduct(order.ProdId);
                if (pr == null || !pr.RealMoney) return false;
                order.Done = true;
                if (u.RechargeMonth != state.Month) { u.RechargeMonth = state.Month; u.RechargeMonthTotal = 0; }
                u.RechargeMonthTotal += pr.Price;
                u.RechargeTotal += pr.Price;
                u.Vip = Catalog.VipYuan.Count(y => u.RechargeTotal >= y) - 1;
                JObject delivered = Deliver(u, pr, orderId);
                delivered["prodId"] = pr.Id;
                delivered["isError"] = false;
                Push(u, "prod_delivery", null, Body(u, delivered));
                Flush(u);
                return true;
            }
        }

        /// <summary>Growth gift: a chip package for each 10 weapon steps reached.</summary>
        void GrowthGiftInfo(Session s)
        {
            int steps = s.User.WeaponId - Catalog.FirstWeapon;
            var packages = Enumerable.Range(1, 4).Select(i => new { id = i, needWeapon = Catalog.FirstWeapon + 10 * i, reached = steps >= 10 * i, rewards = List(new[] { Reward.Chip(20000L * i) }) });
            Reply(s, "growth_gift", "info", new { finished = steps >= 40, packages });
        }

        /// <summary>Grow-up fund: a free and a paid (after buying the fund) reward per weapon
        /// milestone; state 0 not reached, 1 can take, 2 taken.</summary>
        void GrowUpFund(Session s)
        {
            User u = s.User;
            int[] milestones = { 2110, 2119, 2127, 2136, 2149 };
            JArray Row(bool paid) => new JArray(milestones.Select((w, i) => JObject.FromObject(new
            {
                id = i + 1 + (paid ? 100 : 0), needWeapon = w, rewards = List(new[] { Reward.Chip((paid ? 100000L : 10000L) * (i + 1)) }),
                state = u.WeaponId < w || (paid && !u.GrowthFund) ? 0 : u.GrowthFundTaken.Contains(i + 1 + (paid ? 100 : 0)) ? 2 : 1,
            })));
            Reply(s, "game", "grow_up_fund_list", new { code = 0, reason = "", isUnlock = u.GrowthFund ? 1 : 0, gunUpReward = Row(false), growUpFundReward = Row(true) });
        }
    }
}
