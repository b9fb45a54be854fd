using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Builds and sends the client's requests, {"cmd":C,"params":{"action":A,"userId":..,"gameId":..,...}}.
    /// Table requests also carry roomId, tableId and seatId. The named helpers send the request
    /// whose reply the client listens for (the reply name is given beside each).
    /// </summary>
    public class NetSender
    {
        /// <summary>
        /// A request being built: SetParam adds to its "params" before NetCenter.Send(jobj).
        /// </summary>
        public class JObjectWrapper
        {
            public JObject jobj;

            public JObjectWrapper(JObject jobj)
            {
                this.jobj = jobj;
            }

            public void SetParam(string key, object val)
            {
                ((JObject)jobj["params"])[key] = val == null ? JValue.CreateNull() : JToken.FromObject(val);
            }
        }

        static JObjectWrapper Wrap(string cmd, string action)
        {
            var param = new JObject();
            if (action != null)
                param["action"] = action;
            param["userId"] = Me.userId;
            param["gameId"] = Global.gameId;
            return new JObjectWrapper(new JObject { ["cmd"] = cmd, ["params"] = param });
        }

        public static JObjectWrapper WrapFishMsg(string cmd, string action)
        {
            return Wrap(cmd, action);
        }

        public static JObjectWrapper WrapTableMsg(string cmd, string action)
        {
            JObjectWrapper msg = Wrap(cmd, action);
            msg.SetParam("roomId", Game.roomId);
            msg.SetParam("tableId", Game.tableId);
            msg.SetParam("seatId", Game.seatId);
            return msg;
        }

        public static void SendFishMsg(string cmd, string action)
        {
            NetCenter.Send(Wrap(cmd, action).jobj);
        }

        public static void SendFishMsg(string cmd, string action, string key, object val)
        {
            JObjectWrapper msg = Wrap(cmd, action);
            msg.SetParam(key, val);
            NetCenter.Send(msg.jobj);
        }

        public static void SendHallMsg(string cmd)
        {
            NetCenter.Send(Wrap(cmd, null).jobj);
        }

        public static void SendHallMsg(string cmd, string action)
        {
            NetCenter.Send(Wrap(cmd, action).jobj);
        }

        public static void SendHallMsg(string cmd, string action, string key, int val)
        {
            SendFishMsg(cmd, action, key, val);
        }

        public static void SendTableMsg(string cmd, string action)
        {
            NetCenter.Send(WrapTableMsg(cmd, action).jobj);
        }

        /// <summary>kv holds extra params as key, value, key, value...</summary>
        public static void SendTableMsg(string cmd, string action, object[] kv)
        {
            JObjectWrapper msg = WrapTableMsg(cmd, action);
            for (int i = 0; i + 1 < kv.Length; i += 2)
                msg.SetParam((string)kv[i], kv[i + 1]);
            NetCenter.Send(msg.jobj);
        }

        static void GameMsg(string action, params object[] kv)
        {
            JObjectWrapper msg = Wrap("game", action);
            for (int i = 0; i + 1 < kv.Length; i += 2)
                msg.SetParam((string)kv[i], kv[i + 1]);
            NetCenter.Send(msg.jobj);
        }

        // In-room requests; the reply name is the action unless noted.
        static void TableCall(string action, params object[] kv)
        {
            SendTableMsg("table_call", action, kv);
        }

        // ---- session, lobby ----

        /// <summary>update_notify</summary>
        public static void UpdateNotify()
        {
            SendHallMsg("update_notify");
        }

        /// <summary>menu_list</summary>
        public static void GetMenuList()
        {
            SendHallMsg("menu", "list");
        }

        /// <summary>game_get_game_config</summary>
        public static void GetGameConfig(string configType)
        {
            GameMsg("get_game_config", "configType", configType);
        }

        /// <summary>message_list</summary>
        public static void RequestMailInfo()
        {
            SendHallMsg("message", "list", "typeid", 1);
        }

        /// <summary>month_checkin_fish_update_new</summary>
        public static void SignInInfo()
        {
            SendFishMsg("month_checkin_fish", "update_new");
        }

        /// <summary>fish_benefits_yesterday_send (the relief handed out since the last login)</summary>
        public static void SendLoginBenefit()
        {
            SendFishMsg("fish_benefits", "yesterday_send");
        }

        /// <summary>get_share_info_get</summary>
        public static void SendShareInfo(string shareType, object from, int bossId)
        {
            JObjectWrapper msg = Wrap("get_share_info", "get");
            msg.SetParam("shareType", shareType);
            msg.SetParam("from", from);
            msg.SetParam("bossId", bossId);
            NetCenter.Send(msg.jobj);
        }

        /// <summary>module_tip_report: the module's red dot was seen.</summary>
        public static void ReportNotify(string module)
        {
            SendFishMsg("module_tip", "report", "module", module);
        }

        /// <summary>game_certificationReward, with the age the SDK's identity check verified.</summary>
        public static void CertificationReward()
        {
            GameMsg("certificationReward", "age", Me.authenAge);
        }

        /// <summary>game_bindPhoneReward</summary>
        public static void BindPhoneReward()
        {
            GameMsg("bindPhoneReward");
        }

        /// <summary>game_update_lottery_types</summary>
        public static void UpdateLotteryTypes()
        {
            GameMsg("update_lottery_types");
        }

        // ---- bag, weapons, wings ----

        /// <summary>item_list</summary>
        public static void BagInfo()
        {
            SendHallMsg("item", "list");
        }

        /// <summary>game_user_laser_box</summary>
        public static void BagUseLaserBox(string box, int itemId)
        {
            GameMsg("user_laser_box", "box", box, "itemId", itemId);
        }

        /// <summary>game_deal_new_battery_level_up</summary>
        public static void BatteryUpgrade(int itemId, int rareGunId)
        {
            GameMsg("deal_new_battery_level_up", "itemId", itemId, "rareGunId", rareGunId);
        }

        /// <summary>game_batteryItemUse</summary>
        public static void WeaponUseFromBag(object itemId)
        {
            GameMsg("batteryItemUse", "itemId", itemId);
        }

        /// <summary>crystalResolve</summary>
        public static void RequestResolve(int itemId)
        {
            GameMsg("crystal_resolve", "itemId", itemId);
        }

        /// <summary>user_synthetic_bomb (ten nuclear bombs into one)</summary>
        public static void ComboNbomb()
        {
            SendFishMsg("user", "synthetic_bomb");
        }

        /// <summary>game_artifact_piece_compose</summary>
        public static void ComboArtifact(int itemId)
        {
            GameMsg("artifact_piece_compose", "itemId", itemId);
        }

        /// <summary>game_use_wing_box</summary>
        public static void SendUseWingBox(int itemId)
        {
            GameMsg("use_wing_box", "itemId", itemId);
        }

        /// <summary>game_update_wing_info</summary>
        public static void GetWingInfo()
        {
            GameMsg("update_wing_info");
        }

        /// <summary>chgGunCrg in a room, game_chgGunCrg elsewhere</summary>
        public static void ChangeWeapon(int crgId)
        {
            if (Game.playing)
                TableCall("chgGunCrg", "crgId", crgId);
            else
                GameMsg("chgGunCrg", "crgId", crgId);
        }

        /// <summary>chg_new_battery in a room, game_chg_new_battery elsewhere</summary>
        public static void ChangeWeaponNew(int crgId, int level)
        {
            if (Game.playing)
                TableCall("chg_new_battery", "crgId", crgId, "level", level);
            else
                GameMsg("chg_new_battery", "crgId", crgId, "level", level);
        }

        /// <summary>wpForge</summary>
        public static void WeaponForge(int useRawCrystal)
        {
            GameMsg("weapon_forge", "useRaw", useRawCrystal);
        }

        /// <summary>wpForge, paid with fish crystals</summary>
        public static void WeaponForgeFish(int useRawCrystal)
        {
            GameMsg("weapon_forge_fish", "useRaw", useRawCrystal);
        }

        // ---- shop ----

        /// <summary>game_u3d_prod_list</summary>
        public static void SendNewShopData()
        {
            GameMsg("u3d_prod_list");
        }

        /// <summary>game_prod_list</summary>
        public static void RequestStoreConfig()
        {
            GameMsg("prod_list");
        }

        /// <summary>game_get_new_gift_store</summary>
        public static void RequestNewGiftStoreConfig()
        {
            GameMsg("get_new_gift_store");
        }

        /// <summary>store_fish_order_transaction</summary>
        public static void OrderTransaction(string prodId)
        {
            SendFishMsg("store_fish", "order_transaction", "prodId", prodId);
        }

        /// <summary>store_fish_buy</summary>
        public static void StoreFishBuy(string prodId, string orderId)
        {
            JObjectWrapper msg = Wrap("store_fish", "buy");
            msg.SetParam("prodId", prodId);
            msg.SetParam("orderId", orderId);
            NetCenter.Send(msg.jobj);
        }

        // ---- activities ----

        /// <summary>game_discount_gift_bkrpt, table_call2_discount_gift_bkrpt in a room</summary>
        public static void DoleUpdate()
        {
            if (Game.playing)
                SendTableMsg("table_call2", "discount_gift_bkrpt");
            else
                GameMsg("discount_gift_bkrpt");
        }

        /// <summary>game_discount_gift_lottery, table_call2_discount_gift_lottery in a room</summary>
        public static void DoleLottery()
        {
            if (Game.playing)
                SendTableMsg("table_call2", "discount_gift_lottery");
            else
                GameMsg("discount_gift_lottery");
        }

        /// <summary>game_peal_present_reward (cmd and action come from the caller)</summary>
        public static void FinishPearlTask(string cmd, string action, object taskId)
        {
            SendFishMsg(cmd, action, "task_id", taskId);
        }

        /// <summary>game_get_magicbox_info</summary>
        public static void RequestMagicInfo()
        {
            GameMsg("get_magicbox_info");
        }

        /// <summary>game_get_magicbox_rewards</summary>
        public static void RequestMagicRewardList()
        {
            GameMsg("get_magicbox_rewards");
        }

        /// <summary>game_luck_roulette_buy</summary>
        public static void LuckyWheelBuy()
        {
            GameMsg("luck_roulette_buy");
        }

        /// <summary>game_abandon_luck_roulette</summary>
        public static void LuckyWheelAbondon()
        {
            GameMsg("abandon_luck_roulette");
        }

        /// <summary>game_close_luck_roulette_settle_tip</summary>
        public static void LuckyWheelFinish()
        {
            GameMsg("close_luck_roulette_settle_tip");
        }

        /// <summary>game_second_anniversary_lottery (its reply handlers are not registered in Handler)</summary>
        public static void LuckyStrikeDraw(int type)
        {
            GameMsg("second_anniversary_lottery", "type", type);
        }

        /// <summary>game_get_pinball_info</summary>
        public static void SendBallInkoHeatInfo()
        {
            GameMsg("get_pinball_info");
        }

        /// <summary>game_get_pinball_v1_info</summary>
        public static void SendBallInkoHeatProInfo()
        {
            SendBallInkoHeatProInfo(false);
        }

        /// <summary>game_get_pinball_v1_info; isReconnect after a reconnect</summary>
        public static void SendBallInkoHeatProInfo(bool isReconnect)
        {
            GameMsg("get_pinball_v1_info", "isReconnect", isReconnect);
        }

        // ---- hatch ----

        /// <summary>egg_collect_get_total_info</summary>
        public static void GetHatchTotalInfo()
        {
            SendFishMsg("egg_collect", "get_total_info");
        }

        /// <summary>egg_collect_start_hatch; useConch pays to hatch at once</summary>
        public static void GetStartHatch(int position, int eggId, bool useConch)
        {
            JObjectWrapper msg = Wrap("egg_collect", "start_hatch");
            msg.SetParam("position", position);
            msg.SetParam("eggId", eggId);
            msg.SetParam("useConch", useConch);
            NetCenter.Send(msg.jobj);
        }

        /// <summary>egg_collect_get_hatch_rewards; useConch pays to finish at once</summary>
        public static void GetHatchRewards(int position, bool useConch)
        {
            JObjectWrapper msg = Wrap("egg_collect", "get_hatch_rewards");
            msg.SetParam("position", position);
            msg.SetParam("useConch", useConch);
            NetCenter.Send(msg.jobj);
        }

        /// <summary>egg_collect_get_hatch_rewards for the mystical egg filled in a room</summary>
        public static void GetHatchRewardsGame(int position)
        {
            JObjectWrapper msg = Wrap("egg_collect", "get_hatch_rewards");
            msg.SetParam("position", position);
            msg.SetParam("inGame", true);
            NetCenter.Send(msg.jobj);
        }

        /// <summary>egg_collect_destroy_position</summary>
        public static void GetDelHatchPosition(int position)
        {
            SendFishMsg("egg_collect", "destroy_position", "position", position);
        }

        // ---- arena ----

        /// <summary>match_list</summary>
        public static void SendMsgMatchList()
        {
            SendFishMsg("match", "list");
        }

        /// <summary>match_reward_list</summary>
        public static void ArenaRewardList()
        {
            SendFishMsg("match", "reward_list");
        }

        // ---- room ----

        /// <summary>quick_start, then table_info</summary>
        public static void QuickStart(int roomId)
        {
            GameMsg("quick_start", "roomId", roomId);
        }

        /// <summary>leave</summary>
        public static void LeaveGame()
        {
            TableCall("leave");
        }

        /// <summary>
        /// fire_response (to the shooter), fire_broadcast (to the table): a bullet toward the
        /// point (screen percent), locked on fishId (0: none); seatId is the shooter's seat (a
        /// robot's when its host fires for it).
        /// </summary>
        public static void Fire(long bulletId, Vector2 percent, int lockFishId, int seatId)
        {
            TableCall("fire", "bulletId", bulletId, "x", percent.x, "y", percent.y, "fId", lockFishId, "robot_seatId", seatId);
        }

        /// <summary>catch_success (to the table) or catch_failed: the bullet hit the fish, flying
        /// along dir.</summary>
        public static void Catch(long bulletId, int fishId, Vector2 dir, int seatId)
        {
            TableCall("catch", "bulletId", bulletId, "fishId", fishId, "dirx", dir.x, "diry", dir.y, "robot_seatId", seatId);
        }

        /// <summary>gchg: the gun multiple (weapon id) to fire with, up to the best unlocked.</summary>
        public static void ChangeMultiple(int weaponId)
        {
            TableCall("gchg", "gLv", weaponId);
        }

        /// <summary>gup: unlocks the next weapon for diamonds.</summary>
        public static void WeaponUpgrade()
        {
            TableCall("gup");
        }

        /// <summary>focus_use: the lock skill (an item, or diamonds without one).</summary>
        public static void SkillLock()
        {
            TableCall("focus_use");
        }

        /// <summary>storm_use: the fury skill.</summary>
        public static void SkillFury()
        {
            TableCall("storm_use");
        }

        /// <summary>skill_freeze: freezes the table's fish.</summary>
        public static void SkillFreeze()
        {
            TableCall("skill_freeze");
        }

        /// <summary>magicLamp: summons a fish group.</summary>
        public static void SkillSummon()
        {
            TableCall("magicLamp");
        }

        /// <summary>focus_fish (storm_fish while fury is on): the fish the seat's bullets follow.</summary>
        public static void LockFish(int fishId, bool fury)
        {
            TableCall(fury ? "storm_fish" : "focus_fish", "fId", fishId);
        }

        /// <summary>laser_shot: the laser fires toward the point (screen percent).</summary>
        public static void LaserShot(Vector2 percent, int seatId)
        {
            TableCall("laser_shot", "x", percent.x, "y", percent.y, "robot_seatId", seatId);
        }

        /// <summary>nbomb_use (5110) or supper_nbomb_use (5111): takes the bomb up.</summary>
        public static void NbombUse(int skillId, int seatId)
        {
            TableCall(skillId == 5111 ? "supper_nbomb_use" : "nbomb_use", "robot_seatId", seatId);
        }

        /// <summary>nbomb_shot (5110) or supper_nbomb_shot (5111): the bomb flies to the point
        /// (screen percent) and explodes there (nbomb_explode).</summary>
        public static void NbombShot(int skillId, Vector2 percent, int seatId)
        {
            TableCall(skillId == 5111 ? "supper_nbomb_shot" : "nbomb_shot", "x", percent.x, "y", percent.y, "robot_seatId", seatId);
        }

        /// <summary>table_chat</summary>
        public static void SendChatMsg(string text)
        {
            TableCall("table_chat", "msg", text, "isFace", 0);
        }

        /// <summary>table_chat with an emoji id</summary>
        public static void SendEmoji(string id)
        {
            TableCall("table_chat", "msg", id, "isFace", 1);
        }

        /// <summary>lottery_task</summary>
        public static void LotteryTask()
        {
            TableCall("lottery_task");
        }

        /// <summary>mini_game_start</summary>
        public static void StartMiniGame()
        {
            TableCall("mini_game_start");
        }

        /// <summary>miniGame_draw</summary>
        public static void MermaidDraw(string index, int cardId)
        {
            TableCall("miniGame_draw", "index", index, "cardId", cardId);
        }

        /// <summary>round_catch_gain (catch_boss after the last round)</summary>
        public static void BossExplode(int fishId, List<int> fishIds, float roundTime, int seatId)
        {
            TableCall("boss_explode", "fId", fishId, "fishes", fishIds, "roundTime", roundTime, "boss_seatId", seatId);
        }

        /// <summary>fire_phoenix_dead</summary>
        public static void PloenixExplode(int fishId, List<int> fishIds, int seatId)
        {
            TableCall("phoenix_explode", "fId", fishId, "fishes", fishIds, "boss_seatId", seatId);
        }

        /// <summary>drill_fire; the point is in screen percent</summary>
        public static void DrillFire(Vector2 pos, int drillFishId, int skillId, int seatId)
        {
            TableCall("drill_fire", "x", pos.x, "y", pos.y, "fId", drillFishId, "skillId", skillId, "robot_seatId", seatId);
        }

        /// <summary>drill_hit</summary>
        public static void DrillHit(int fishId, int drillFishId, int skillId, int seatId)
        {
            TableCall("drill_hit", "hitFishId", fishId, "fId", drillFishId, "skillId", skillId, "robot_seatId", seatId);
        }

        /// <summary>drill_explode</summary>
        public static void DrillExplode(List<int> fishIds, Vector2 pos, int drillFishId, int skillId, int seatId)
        {
            TableCall("drill_explode", "fishes", fishIds, "x", pos.x, "y", pos.y, "fId", drillFishId, "skillId", skillId, "robot_seatId", seatId);
        }

        /// <summary>drammer_fire</summary>
        public static void DrammerFire(List<int> fishIds, int skillId, int seatId)
        {
            TableCall("drammer_fire", "fishes", fishIds, "skillId", skillId, "robot_seatId", seatId);
        }

        /// <summary>rulaishenzhang_fire</summary>
        public static void RuLaiShenZhangFire(List<int> fishIds, int seatId)
        {
            TableCall("rulaishenzhang_fire", "fishes", fishIds, "robot_seatId", seatId);
        }
    }
}
