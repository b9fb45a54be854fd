/*
 * Keeps two registries of callbacks keyed by message name, one of Action<object> and one of
 * Action<string, object>, plus a table from name to message class. Dispatch resolves each incoming
 * message to a single name, trying the longer cmd_action first and falling back to cmd. When the
 * table has that name, Dispatch builds the typed message through Build. It then calls every
 * callback of that name in both registries. Registration and removal touch only the registries,
 * and Send only forwards to NetMonitor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Routes the server's messages {"cmd":C,"result":{"action":A,...}} to the listeners of the
    /// name C_A, or of C when nobody listens for C_A. A name in the table below is delivered as
    /// its Msg class (built with the class's (JObject) constructor from the whole message); any
    /// other name as the raw JObject. Listen and ListenCS listeners (the Lua bridge) get the same
    /// object; ListenCS ones also get the name. Send hands a request to NetMonitor.
    /// </summary>
    public static class NetCenter
    {
        /// <summary>
        /// Callbacks per name for Listen. A list can stay in the dictionary after Ignore empties
        /// it, which is why HasListener checks Count rather than whether the key is present.
        /// </summary>
        static readonly Dictionary<string, List<Action<object>>> listeners = new Dictionary<string, List<Action<object>>>();
        /// <summary>
        /// Callbacks per name for ListenCS. They receive the resolved name as well as the payload,
        /// so one callback can serve several names.
        /// </summary>
        static readonly Dictionary<string, List<Action<string, object>>> csListeners = new Dictionary<string, List<Action<string, object>>>();

        /// <summary>
        /// Reply name -> the Msg class its handler reads (from the casts in Handler's handlers).
        /// </summary>
        static readonly Dictionary<string, Type> msgTypes = new Dictionary<string, Type>
        {
            { "game_get_achievement_info_new", typeof(MsgAchievementInfo) },
            { "game_get_achievement_reward", typeof(MsgAchievementReward) },
            { "game_get_achievement_detail", typeof(MsgAchievementUnlock) },
            { "game_achievement_open", typeof(MsgAchievementOpen) },
            { "daily_quest_update", typeof(MsgDailyTaskUpdate) },
            { "daily_quest_reward", typeof(MsgDailyTaskReward) },
            { "game_get_free_coin_info", typeof(MsgFreeCoinGetInfo) },
            { "game_get_free_coin_rewards", typeof(MsgFreeCoinReward) },
            { "game_grow_up_fund_list", typeof(MsgGrowUpUpdate) },
            { "game_grow_up_fund_get_reward", typeof(MsgGrowUpReward) },
            { "game_enterCNYDefend", typeof(MsgNewYearBattle) },
            { "game_hitNian", typeof(MsgNewYearHitNian) },
            { "game_getFirecracker", typeof(MsgGetFireCracker) },
            { "game_getCNYRank", typeof(MsgSeckillingRank) },
            { "game_getCNYSingleDamageRank", typeof(MsgHeroRankData) },
            { "game_recharge_luck_roulette_info", typeof(MsgLuckyWheelInfo) },
            { "game_luck_roulette_buy", typeof(MsgLuckyWheelBuyResult) },
            { "game_close_luck_roulette_settle_tip", typeof(MsgLuckyWheelFinish) },
            { "game_recharge_luck_roulette_settle_info", typeof(MsgLuckyWheelGetResult) },
            { "game_abandon_luck_roulette", typeof(MsgLuckyWheelAbondon) },
            { "game_luck_roulette_pids", typeof(MsgLuckyWheelPidsChg) },
            { "game_get_magicbox_info", typeof(MsgMagicBoxInfo) },
            { "game_get_magicbox_rewards", typeof(MsgMagicRewardList) },
            { "game_magicbox_slot", typeof(MsgMagicSlotResult) },
            { "game_peal_present_open_check", typeof(MsgPearlGameShowDock) },
            { "game_notify_peal_task_info", typeof(MsgPearlGiftTaskInfo) },
            { "game_peal_present_reward", typeof(MsgPearlPresentReward) },
            { "game_peal_present_discount_gift_info", typeof(MsgPearlBankruptGift) },
            { "game_peal_present_free_discount_rewards", typeof(MsgPearlBankruptFreeGift) },
            { "match_list", typeof(MsgArenaList) },
            { "match_info", typeof(MsgArenaInfo) },
            { "match_famous", typeof(MsgArenaFamous) },
            { "match_reward_list", typeof(MsgArenaRewardList) },
            { "match_info_ystd", typeof(MsgArenaYstd) },
            { "match_reward", typeof(MsgArenaReward) },
            { "match_result", typeof(MsgArenaMatchResult) },
            { "tlmt_task_ready", typeof(MsgArenaTlmtTask) },
            { "tlmt_task_start", typeof(MsgArenaTlmtTask) },
            { "tlmt_task_finish", typeof(MsgArenaTlmtTask) },
            { "game_get_artifact_upgrade_conf", typeof(MsgArtifactConfig) },
            { "game_get_artifact_info", typeof(MsgGetArtifactInfo) },
            { "game_use_artifact", typeof(MsgArtifactUse) },
            { "item_list", typeof(MsgItemList) },
            { "item_fish_buy", typeof(MsgBagItemBuy) },
            { "crystalResolve", typeof(MsgCrystalResolve) },
            { "game_user_laser_box", typeof(MsgUserLaserBox) },
            { "item_fish_exchange", typeof(MsgBagCardUse) },
            { "game_batteryItemUse", typeof(MsgBatteryItemUse) },
            { "game_deal_new_battery_level_up", typeof(MsgNewBattreryLevelUp) },
            { "bkrpt", typeof(MsgBankRupt) },
            { "fish_benefits_useup", typeof(MsgBenefitsUseUp) },
            { "fish_benefits_countdown", typeof(MsgBenefitsCountDown) },
            { "fish_benefits_yesterday_send", typeof(MsgBenefitsYesterday) },
            { "fish_benefits_get", typeof(MsgBenefitsGet) },
            { "fish_benefits_timesLeft", typeof(MsgBenefitsLeftTime) },
            { "cmp_rank_competition_drop_info", typeof(MsgCompetitionDrop) },
            { "game_attack_pirate", typeof(MsgCorsairHuntingAttack) },
            { "game_get_pirate_mission", typeof(MsgCorsairMap) },
            { "game_pirate_move", typeof(MsgCorsairMove) },
            { "game_notify_pirate_daily_reward", typeof(MsgCorsairNotifyDailyReward) },
            { "game_get_pirate_daily_reward", typeof(MsgCorsairGetDailyReward) },
            { "game_notify_pirate_info", typeof(MsgCorsairNotifyItem) },
            { "game_discount_gift_bkrpt", typeof(MsgDoleUpdate) },
            { "game_discount_gift_lottery", typeof(MsgDoleLottery) },
            { "table_call2_discount_gift_bkrpt", typeof(MsgDoleUpdate) },
            { "table_call2_discount_gift_lottery", typeof(MsgDoleLottery) },
            { "game_dgb_get_lottery_indexs", typeof(MsgDoleReel) },
            { "game_get_cannon_list", typeof(MsgGetCannonList) },
            { "game_raise_cannon", typeof(MsgUpgradeCannon) },
            { "game_commit_user_guide_mission", typeof(MsgGuideStep) },
            { "quick_start", typeof(MsgQuickStart) },
            { "table_info", typeof(MsgTableInfo) },
            { "game_fish_sync", typeof(MsgFishSync) },
            { "sit", typeof(MsgSit) },
            { "leave", typeof(MsgLeave) },
            { "lvup", typeof(MsgLevelUp) },
            { "gup", typeof(MsgWeaponUpgrade) },
            { "lottery_task", typeof(MsgLotteryTask) },
            { "dragonKing_ballSkillEffect", typeof(MsgDragonKingBall) },
            { "dragonKing_bossEnd", typeof(MsgDragonKingEnd) },
            { "table_chat", typeof(MsgTableChat) },
            { "table_smile", typeof(MsgTableSmile) },
            { "fortune_boss_update", typeof(MsgFortuneBoss) },
            { "goldenPigInfo", typeof(MsgPigBossInfo) },
            { "game_gold_pig_start", typeof(MsgPigBossStart) },
            { "game_co_lottery_pool", typeof(MsgGameCoLotteryPool) },
            { "game_golden_pig_kill_reward", typeof(MsgPigBossKillReward) },
            { "game_get_golden_pig_lottery_record", typeof(MsgAuPigBossUpdate) },
            { "growth_gift_info", typeof(MsgGrowthGiftInfo) },
            { "growth_gift_buy", typeof(MsgGrowthGiftInfoBuy) },
            { "growth_gift_get", typeof(MsgGrowthGiftInfoGet) },
            { "game_weapon_privilege", typeof(MsgWeaponPrivilege) },
            { "egg_collect_get_static_info", typeof(MsgStaticHatchInfo) },
            { "egg_collect_get_total_info", typeof(MsgTotalHatchInfo) },
            { "egg_collect_unlock_position", typeof(MsgHatchUnclockPosition) },
            { "egg_collect_start_hatch", typeof(MsgStartHatch) },
            { "egg_collect_get_hatch_rewards", typeof(MsgGetHatchReawrds) },
            { "egg_collect_drop", typeof(MsgGetHatchReawrdsGame) },
            { "egg_collect_destroy_position", typeof(MsgDelHatchPosition) },
            { "egg_collect_egg_synthesize", typeof(MsgEggSynthesize) },
            { "egg_collect_update_players", typeof(MsgHatchUpdatePlayers) },
            { "game_data", typeof(MsgGameData) },
            { "led_prepareGrabEvlp", typeof(MsgLedData) },
            { "led_grabingEvlp", typeof(MsgLedData) },
            { "led_killboss", typeof(MsgLedData) },
            { "led_severRestart", typeof(MsgLedData) },
            { "led_killPhonefareBoss", typeof(MsgLedData) },
            { "led_phonefareBossStart", typeof(MsgLedData) },
            { "led_cmTbMatchAdvNotice", typeof(MsgLedData) },
            { "led_shuihuReward", typeof(MsgLedData) },
            { "led_chineseNewYear", typeof(MsgLedData) },
            { "led_zhounianLed", typeof(MsgLedData) },
            { "led_smallNianComing", typeof(MsgLedData) },
            { "led_fortune_king_led", typeof(MsgLedData) },
            { "led", typeof(MsgLedData) },
            { "user_setSex", typeof(MsgUserSex) },
            { "user_setName", typeof(MsgUserSetName) },
            { "user_setPurl", typeof(MsgUserSetPurl) },
            { "user_freeSetName", typeof(MsgUserFreeSetName) },
            { "message_list", typeof(MsgMail) },
            { "message_read", typeof(MsgMail) },
            { "message_receive", typeof(MsgMailReceive) },
            { "wpForge", typeof(MsgWeaponForge) },
            { "game_activeGunCrg", typeof(MsgActiveGun) },
            { "game_get_new_battery_upgrade_info", typeof(MsgNewBatteryUpgradeInfo) },
            { "game_upgrade_new_battery", typeof(MsgNewBatteryUpgradeBattery) },
            { "game_chg_new_battery", typeof(MsgNewBatteryChangeBattery) },
            { "chg_new_battery", typeof(MsgNewBatteryChangeBatteryGame) },
            { "game_chgGunCrg", typeof(MsgChangeGun) },
            { "chgGunCrg", typeof(MsgChangeGun) },
            { "game_update_wing_info", typeof(MsgUserWingInfo) },
            { "game_dressWing", typeof(MsgWingDress) },
            { "month_checkin_fish_update_new", typeof(MsgSiginUpdate) },
            { "month_checkin_fish_checkin_new", typeof(MsgSigninCheckin) },
            { "module_tip_update", typeof(MsgGameNotify) },
            { "module_tip_report", typeof(MsgGameNotifyReport) },
            { "room_list", typeof(MsgRoomList) },
            { "game_get_game_config", typeof(MsgGameConfig) },
            { "vip_addChipTo", typeof(MsgVipAddChipTo) },
            { "game_u3d_prod_list", typeof(MsgNewShopList) },
            { "game_member_daily_reward", typeof(MsgMonthMemReward) },
            { "user_fishExCode", typeof(MsgCodeGift) },
            { "menu_list", typeof(MsgMenuList) },
            { "game_certificationReward", typeof(MsgCertificationReward) },
            { "game_bindPhoneReward", typeof(MsgCertificationReward) },
            { "new_activity_update", typeof(MsgNewActivityUpdate) },
            { "game_get_pinball_info", typeof(MsgBallinkoInfo) },
            { "game_get_pinball_v1_info", typeof(MsgBallinkoProInfo) },
            { "game_get_pinball_path", typeof(MsgBallinkoReward) },
            { "game_get_pinball_v1_path", typeof(MsgBallinkoProReward) },
            { "game_pinball_v1_buy_result", typeof(MsgBallinkoProBuyResult) },
            { "game_pinball_v1_refresh_nofree_game", typeof(MsgBallinkoProInfo) },
            { "get_share_info_get", typeof(MsgGetShareInfo) },
            { "get_share_info_share_complete_reward", typeof(MsgGetShareReward) },
            { "game_update_lottery_types", typeof(MsgLotteryTypes) },
            { "update_notify", typeof(MsgUpdateNotify) },
            { "user_info", typeof(MsgUserInfo) },
            { "chg", typeof(MsgChg) },
            { "user_hallNotice", typeof(MsgLobbyNotice) },
            { "game_update_auto_fire_end_ts", typeof(MonthMemReward) },
            { "miniGame_info", typeof(MsgMiniGameInfo) },
            { "mini_game_start", typeof(MsgMiniGameStart) },
            { "miniGame_draw", typeof(MsgMiniGameDraw) },
            { "miniGame_spin", typeof(MsgMiniGameSpin) },
            { "game_notify_monopoly_info", typeof(MsgMonopolyInfo) },
            { "game_monopoly_move", typeof(MsgMonopolyMove) },
            { "game_monopoly_map", typeof(MsgMonopolyMap) },
            { "game_monopoly_task_notify", typeof(MsgMonopolyNotifyDailyReward) },
            { "game_monopoly_task_get", typeof(MsgMonopolyGetDailyReward) },
            { "new_user_envelopes_info", typeof(MsgNewBieRewardInfo) },
            { "game_new_user_fowfmpqft_lottery", typeof(MsgNewBieRewardLottery) },
            { "game_new_user_fowfmpqft_huanqu", typeof(MsgNewBieRewardHuanqu) },
            { "bigNianInfo", typeof(MsgBigMonsterTableInfo) },
            { "game_get_bigNianInfo", typeof(MsgBigMonsterInfo) },
            { "game_big_nian_rank_info", typeof(MsgBigMonsterRankInfo) },
            { "game_big_nian_co_hp", typeof(MsgBigMonsterCoHp) },
            { "game_big_nian_lose_hp", typeof(MsgBigMonsterLoseHp) },
            { "game_big_nian_end", typeof(MsgBigMonsterEnd) },
            { "game_server_big_nian_get_reward", typeof(MsgBigMonsterGetReward) },
            { "game_big_nian_dead", typeof(MsgBigMonsterEnd) },
            { "game_big_nian_near_end", typeof(MsgBigMonsterNearEnd) },
            { "game_big_nian_ready", typeof(MsgBigMonsterReady) },
            { "game_big_nian_start", typeof(MsgBigMonsterStart) },
            { "gchg", typeof(MsgGchg) },
            { "add_group", typeof(MsgAddGroup) },
            { "fire_response", typeof(MsgFireResponse) },
            { "fire_broadcast", typeof(MsgFireBroadcast) },
            { "catch_success", typeof(MsgCatchSuccess) },
            { "catch_failed", typeof(MsgCatchFailed) },
            { "magicLamp", typeof(MsgSummon) },
            { "focus_use", typeof(MsgLockUse) },
            { "focus_fish", typeof(MsgLockFish) },
            { "focus_release", typeof(MsgLockRelease) },
            { "storm_use", typeof(MsgLockUse) },
            { "storm_fish", typeof(MsgLockFish) },
            { "storm_release", typeof(MsgLockRelease) },
            { "skill_freeze", typeof(MsgFreeze) },
            { "freeze_release", typeof(MsgFreezeRelease) },
            { "laser_use", typeof(MsgLaserUse) },
            { "laser_shot", typeof(MsgLaserShot) },
            { "laser_penetrate", typeof(MsgLaserHit) },
            { "laser_release", typeof(MsgLaserEnd) },
            { "nbomb_use", typeof(MsgNbombBegin) },
            { "nbomb_shot", typeof(MsgNbombFire) },
            { "nbomb_explode", typeof(MsgNbombExplode) },
            { "supper_nbomb_use", typeof(MsgNbombBegin) },
            { "supper_nbomb_shot", typeof(MsgNbombFire) },
            { "supper_nbomb_explode", typeof(MsgNbombExplode) },
            { "skill_return", typeof(MsgSkillReturn) },
            { "sbomb_get", typeof(MsgSbombGet) },
            { "sbomb_burst", typeof(MsgSbombBurst) },
            { "sbomb_locs", typeof(MsgSbombLoc) },
            { "catch_boss", typeof(MsgCatchBoss) },
            { "round_catch_gain", typeof(MsgRoundCatchGain) },
            { "fire_phoenix_dead", typeof(MsgPhoenixExplode) },
            { "dragonplate_get", typeof(MsgDragonPlate) },
            { "drill_get", typeof(MsgDrillGet) },
            { "drill_fire", typeof(MsgDrillFire) },
            { "drill_hit", typeof(MsgDrillHit) },
            { "drill_over", typeof(MsgDrillOver) },
            { "drill_explode", typeof(MsgDrillExplode) },
            { "drammer_get", typeof(MsgHammerGet) },
            { "drammer_fire", typeof(MsgHammerFire) },
            { "boss_warning", typeof(MsgBossWarning) },
            { "boss_clear", typeof(MsgBossClear) },
            { "boss_start", typeof(MsgBossStart) },
            { "killedFishes", typeof(MsgKilledFishes) },
            { "tide_warning", typeof(MsgTideWarning) },
            { "tide_clear", typeof(MsgTideClear) },
            { "tide_start", typeof(MsgTideStart) },
            { "rulaishenzhang_get", typeof(MsgRuLaiShenZhangStart) },
            { "rulaishenzhang_fire", typeof(MsgRuLaiShenZhangFire) },
            { "game_pop_tu_cao", typeof(MsgRatingPopup) },
            { "game_tu_cao", typeof(MsgRatingResult) },
            { "shenniu_boss_update", typeof(MsgShenniu) },
            { "game_prod_list", typeof(MsgStoreConfigFishUpdate) },
            { "store_fish_order_transaction", typeof(MsgStoreFishOrderTransaction) },
            { "store_fish_buy", typeof(MsgStoreFishBuy) },
            { "prod_delivery", typeof(MsgProductDelivery) },
            { "game_get_gift_store", typeof(MsgGiftStore) },
            { "game_gift_store_free_get", typeof(MsgGiftStoreReward) },
            { "game_get_new_gift_store", typeof(MsgNewGiftStore) },
        };

        /// <summary>
        /// Registers callback for name through EventCenter.Add. The name must be one that Dispatch
        /// resolves, either cmd_action or plain cmd, or the callback never fires. Registering a
        /// cmd_action name takes those messages away from the listeners of plain cmd.
        /// </summary>
        public static void Listen(string name, Action<object> callback)
        {
            EventCenter.Add(listeners, name, callback);
        }

        /// <summary>
        /// List.Remove matches by delegate equality, meaning the same method and the same target. A
        /// method group of the same object removes the callback, but a new lambda that captures
        /// locals never matches. Only the first match is removed, so a callback added twice stays
        /// registered once.
        /// </summary>
        public static void Ignore(string name, Action<object> callback)
        {
            // An unknown name or a callback not in the list does nothing, and a list emptied here
            // stays in the dictionary.
            if (listeners.TryGetValue(name, out var list))
                list.Remove(callback);
        }

        /// <summary>
        /// ListenCS registrations get the resolved name with each payload and count toward
        /// HasListener just as Listen registrations do.
        /// </summary>
        public static void ListenCS(string name, Action<string, object> callback)
        {
            EventCenter.Add(csListeners, name, callback);
        }

        /// <summary>
        /// Same removal rules as Ignore, applied to the ListenCS registry.
        /// </summary>
        public static void IgnoreCS(string name, Action<string, object> callback)
        {
            if (csListeners.TryGetValue(name, out var list))
                list.Remove(callback);
        }

        /// <summary>
        /// A name counts as listened for when either registry holds at least one callback for it. A
        /// key whose list was emptied by Ignore or IgnoreCS counts as absent, so Dispatch can fall
        /// back to cmd.
        /// </summary>
        static bool HasListener(string name)
        {
            return (listeners.TryGetValue(name, out var list) && list.Count > 0)
                || (csListeners.TryGetValue(name, out var csList) && csList.Count > 0);
        }

        /// <summary>
        /// Only forwards msg to NetMonitor.Inst; nothing here tracks the request or waits for a
        /// reply.
        /// </summary>
        public static void Send(JObject msg)
        {
            NetMonitor.Inst.Send(msg);
        }

        /// <summary>
        /// Delivers one server message on the main loop (NetMonitor calls it). A message nobody
        /// listens for is logged and dropped.
        /// </summary>
        public static void Dispatch(JObject msg)
        {
            // JValue.ToString gives the bare value, so a string cmd yields its text and a number
            // yields its digits. A missing key gives null and a JSON null gives an empty string,
            // and the check below catches both.
            string cmd = msg["cmd"]?.ToString();
            if (string.IsNullOrEmpty(cmd))
            {
                Debug.LogWarning("NetCenter: message without cmd: " + msg.ToString(Formatting.None));
                // Without cmd there is no name to resolve, so the message is dropped after the
                // warning.
                return;
            }
            // action is null when result is missing, is not an object, or has no action key; then
            // only cmd is tried.
            string action = (msg["result"] as JObject)?["action"]?.ToString();
            string name = null;
            // One name per message. With cmd game and action batteryItemUse, game_batteryItemUse
            // is used if anyone listens for it, and game listeners are then not called. Only when
            // game_batteryItemUse has no listener does game take the message, and game is then
            // also the key looked up in the type table.
            if (!string.IsNullOrEmpty(action) && HasListener(cmd + "_" + action))
                name = cmd + "_" + action;
            else if (HasListener(cmd))
                name = cmd;
            if (name == null)
            {
                // The warning names cmd_action whenever an action exists, even though plain cmd
                // was also tried.
                Debug.LogWarning("NetCenter: no listener for " + (string.IsNullOrEmpty(action) ? cmd : cmd + "_" + action));
                return;
            }

            // A name missing from the type table is delivered as the raw JObject. This includes a
            // plain cmd fallback whose cmd_action form is in the table.
            object payload = msg;
            // The type table maps a resolved name to the class whose (JObject) constructor reads
            // the whole message, so each class reads its own fields under "result". Several names
            // may share one class, and keys must match the resolved name exactly. The table's
            // collection initializer calls Add, so a duplicate key throws while the static fields
            // initialize, and NetCenter then fails with TypeInitializationException on first use.
            if (msgTypes.TryGetValue(name, out Type type))
            {
                // A new instance is built once per message, before any callback runs.
                payload = Build(name, type, msg);
                // A null payload means Build has already logged the reason. Returning here keeps
                // listeners of a typed name from ever receiving a raw JObject.
                if (payload == null)
                    return;
            }

            // Both registries receive the same payload instance, Listen callbacks before ListenCS
            // ones, so a change that an earlier callback makes to a typed message is seen by later
            // ones.
            EventCenter.Call(listeners, name, callback => callback(payload));
            // ListenCS callbacks also get the resolved name, which tells a callback registered
            // under several names which one fired.
            EventCenter.Call(csListeners, name, callback => callback(name, payload));
        }

        /// <summary>
        /// Builds the typed payload by reflection. On failure it logs an error and returns null
        /// instead of throwing.
        /// </summary>
        static object Build(string name, Type type, JObject msg)
        {
            // GetConstructor with a Type array searches public instance constructors only, so a
            // non-public (JObject) constructor is not found.
            ConstructorInfo ctor = type.GetConstructor(new[] { typeof(JObject) });
            if (ctor == null)
            {
                // A table class without such a constructor drops every message of that name,
                // logging this error each time.
                Debug.LogError("NetCenter: " + type.Name + " has no (JObject) constructor; " + name + " dropped");
                return null;
            }
            try
            {
                // Invoke wraps any exception thrown inside the constructor, such as a failed cast
                // of "result" or of an array entry, in TargetInvocationException.
                return ctor.Invoke(new object[] { msg });
            }
            catch (TargetInvocationException e)
            {
                // InnerException holds the constructor's own exception, which is the part that
                // explains the failure. Returning null then lets Dispatch skip the callbacks
                // instead of passing on a half-built message.
                Debug.LogError("NetCenter: " + name + " does not read as " + type.Name + ": " + e.InnerException);
                return null;
            }
        }
    }
}
