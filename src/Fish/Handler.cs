/*
 * Turns server replies for every game feature into client state and UI events. Init registers each
 * network message name through NetCenter.Listen, and a few local events through
 * EventCenter.Listen, each with a private handler. A typical handler casts the payload to its
 * message class, or reads fields from a raw JObject, copies them into a feature singleton or
 * static model, and fires an EventCenter event for the views. Many handlers also send a follow-up
 * request through NetSender, so one reply often leads to a refresh request and a second reply.
 * State kept here is small: the singleton, the two boss progress sets, a one-shot flag for the
 * magic box and the scope table that LED messages are filtered against.
 */
using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace Fish
{
    /// <summary>
    /// Routes messages only and keeps almost no data of its own. Each handler writes into a feature
    /// singleton such as Achievement.inst or Weapon.inst and then notifies listeners. The usual
    /// shape is store first, then fire an event, so a listener always reads the new values.
    /// </summary>
    public class Handler
    {
        /// <summary>
        /// Built the first time the type is used. Handlers receive messages only after Init has
        /// been called on this instance, because registration happens only inside Init.
        /// </summary>
        public static Handler inst = new Handler();
        /// <summary>
        /// Starts at 1. Each fortune_boss_update message overwrites it together with the value,
        /// type and maximum below, and the level, value and maximum are sent on in the
        /// god_of_wealth_up event.
        /// </summary>
        public int goldOfWealthLevel = 1;

        /// <summary>
        /// Set by the local MAGIC_CLICK_OPEN event and cleared by the next magic box info message,
        /// which then asks for the reward list. One click therefore leads to exactly one reward
        /// list request, even if several info messages follow.
        /// </summary>
        bool isClickOpenBtn;

        /// <summary>
        /// Written only in MsgFortuneBossValue, together with the type and the maximum below.
        /// </summary>
        public int goldOfWealthValue;
        public int goldOfWealthType;
        public int maxValue;

        /// <summary>
        /// The three shenniu fields are written only in MsgShenniuBossValue. Value and maximum are
        /// sent on in boss_shenniu_update; the type is only stored.
        /// </summary>
        public int shenniuValue;
        public int shenniuType;
        public int shenniuMaxValue;


        /// <summary>
        /// OnMsgGameData adds the "scope" and "scope2" keys the first time it runs. OnMsgLedDate
        /// drops every LED message until both keys exist, and afterwards accepts only messages
        /// whose scope equals one of the two stored values.
        /// </summary>
        Dictionary<string, string> gameType = new Dictionary<string, string>();

        /// <summary>
        /// Calls each feature's Init in turn. Every one of them only registers handlers, so no
        /// message is processed during this call. Handlers run for a message name only once that
        /// name has been registered, which means Init must run before the server starts sending
        /// feature data.
        /// </summary>
        public void Init()
        {
            InitShop();
            InitActivity();
            InitActivityDailyTask();
            InitActivityFreeCoin();
            InitActivityGrowthBigGift();
            InitActivityHuntShark();
            InitActivityLuckyStrike();
            InitActivityMagic();
            InitGame();
            InitLed();
            InitLobby();
            InitMain();
            InitPlay();
            InitPlayBoss();
            InitPlayDrill();
            InitPlayHammer();
            InitPlayDragonPlate();
            InitPlayLanternFish();
            InitPlaySbomb();
            InitBenefit();
            InitMiniGame();
            InitGoldenPig();
            InitArena();
            InitGrowthGift();
            InitBag();
            InitCorsair();
            InitNewbieReward();
            InitShopGift();
            InitDole();
            InitRating();
            InitArtifact();
            InitGodOfWealth();
            InitNianMonster();
            InitNewBieTask();
            InitPlayRuLaiShenZhang();
            InitWeaponPrivilege();
            InitMonopoly();

            //load
            InitAchiecement();

            //lobby
            InitFlapFace();

            InitFmod();
            InitActivityPearlGift();
            InitOnlineGift();
            InitPushGift();
            InitHandlerForceGuide();

            InitShenniu();
            InitActivityLuckyWheel();
            InitHatch();
            InitCompetition();
            InitEquipment();
        }


        #region Achiecement
        /// <summary>
        /// Four achievement replies are handled. Info replaces the stored data, reward and unlock
        /// are passed on as events, and open turns the feature on.
        /// </summary>
        public void InitAchiecement()
        {
            NetCenter.Listen("game_get_achievement_info_new", OnMsgGetAchievementInfo);
            NetCenter.Listen("game_get_achievement_reward", OnMsgGetAchievementReward);
            NetCenter.Listen("game_get_achievement_detail", OnMsgGetAchievementUnlock);
            NetCenter.Listen("game_achievement_open", OnMsgGetAchievementOpen);
        }

        /// <summary>
        /// Replaces every achievement collection and id with the server's copy rather than merging.
        /// Data from an earlier info message is therefore dropped before show_achievement_main
        /// tells the view to redraw.
        /// </summary>
        void OnMsgGetAchievementInfo(object obj)
        {
            MsgAchievementInfo msg = (MsgAchievementInfo)obj;
            Achievement.inst.achieveDetailsDict = msg.detailsDict;//全部成就数据
            Achievement.inst.mainAchieveDetails = msg.mainAchieveDetails;//主成就明细—包含状态 新人 达人等级
            Achievement.inst.achieveMains = msg.achieveMains;// 全部主成就ID
            Achievement.inst.achieveSubs = msg.achieveSubs; //全部子成就ID
            Achievement.inst.main_id = msg.main_id;
            Achievement.inst.sub_id = msg.sub_id;
            Achievement.inst.achievement_id = msg.active_achievement_id;
            Achievement.inst.legend = msg.legend;

            EventCenter.Trigger("show_achievement_main");
        }

        void OnMsgGetAchievementReward(object obj)
        {
            MsgAchievementReward msg = (MsgAchievementReward)obj;
            // Only code 0 counts as success, and then the rewards, detail, current id and added
            // points are passed on. A failure is dropped without any message to the player.
            if (msg.code == 0)
            {
                EventCenter.Trigger("get_achievement_reward", msg.rewards, msg.achieveDetail, msg.curAchievementId, msg.addAchievementPoint);
            }
        }

        void OnMsgGetAchievementUnlock(object obj)
        {
            MsgAchievementUnlock msg = (MsgAchievementUnlock)obj;
            EventCenter.Trigger("show_achievement_unlock", msg);
        }

        void OnMsgGetAchievementOpen(object obj)
        {
            MsgAchievementOpen msg = (MsgAchievementOpen)obj;
            // The message is cast but none of its fields are read. Receiving it at all is what
            // turns the achievement feature on.
            Achievement.inst.isShowAchievement = true;
            EventCenter.Trigger("show_achievement_open");
        }

        #endregion

        #region ActivityDailyTask
        public void InitActivityDailyTask()
        {
            NetCenter.Listen("daily_quest_update", OnMsgDailyQuestUpdate);
            NetCenter.Listen("daily_quest_reward", OnMsgDailyQuestReward);
        }

        /// <summary>
        /// Rebuilds the daily task list from scratch on every update. Each server entry is matched
        /// to its quest config by numeric id. Entries with no config are logged and skipped, so the
        /// list can be shorter than msg.list.
        /// </summary>
        void OnMsgDailyQuestUpdate(object obj)
        {
            var msg = (MsgDailyTaskUpdate)obj;

            ActivityDailyTask.inst.activeValue = msg.totalValue;
            // Cleared first so that repeated updates replace the list instead of piling up
            // duplicates.
            ActivityDailyTask.inst.items.Clear();

            for (int i = 0, max = msg.list.Count; i < max; ++i)
            {
                var item = msg.list[i];
                // The id arrives as text; int.Parse throws if it is not a plain integer.
                var ddata = Config.GetDailyQuest(int.Parse(item.Id));
                if (ddata == null)
                {
                    UnityEngine.Debug.LogWarning(item.Id);
                    continue;
                }
                var task = new ActivityDailyTask.Item();

                task.id = ddata.quest_id;
                task.icon = ddata.quest_icon;
                task.task = Config.Str(ddata.quest_description);
                task.currVal = item.v;
                task.goalVal = ddata.quest_goal;
                task.reward = ddata.quest_activevalue;
                // A task counts as finished once progress reaches or passes the goal, for example
                // 10 of 10 or 12 of 10.
                task.finish = task.currVal >= task.goalVal;

                ActivityDailyTask.inst.items.Add(task);
            }

            // Unfinished tasks come first. Within each group, higher ids come first. For ids 3
            // (done), 5 (open) and 7 (open) the order becomes 7, 5, 3.
            ActivityDailyTask.inst.items.Sort((a, b) =>
            {
                if (a.finish == b.finish) return b.id.CompareTo(a.id);
                else if (a.finish && !b.finish) return 1;
                else return -1;
            });

            // Five reward boxes with config ids 1 to 5. A box is 0 while the active value is below
            // its threshold, 2 when its id is in gotReward, and 1 otherwise. With thresholds 20,
            // 40, 60, 80, 100, active value 45 and gotReward {1}, the states are 2, 1, 0, 0, 0.
            for (int i = 0; i < 5; i++)
            {
                var dConfig = Config.GetDailyQuestReward(i + 1);
                // Each of the reward ids 1 to 5 must have a config entry, because active_value is
                // read without a null check.
                if (ActivityDailyTask.inst.activeValue < dConfig.active_value)
                {
                    ActivityDailyTask.inst.rewardStatue[i] = 0;
                }
                else
                {
                    ActivityDailyTask.inst.rewardStatue[i] = msg.gotReward.Contains(i + 1) ? 2 : 1;
                }
            }

            EventCenter.Trigger("evt_daily_task_show_mainview");

        }

        /// <summary>
        /// Recomputes the box states with the same rule as the update handler. It uses the
        /// activeValue already stored, so the states are only as current as the last
        /// daily_quest_update.
        /// </summary>
        void OnMsgDailyQuestReward(object obj)
        {
            var msg = (MsgDailyTaskReward)obj;

            for (int i = 0; i < 5; i++)
            {
                var dConfig = Config.GetDailyQuestReward(i + 1);
                if (ActivityDailyTask.inst.activeValue < dConfig.active_value)
                {
                    ActivityDailyTask.inst.rewardStatue[i] = 0;
                }
                else
                {
                    ActivityDailyTask.inst.rewardStatue[i] = msg.gotReward.Contains(i + 1) ? 2 : 1;
                }
            }

            // The gift list is replaced rather than appended to, so the view shows only this
            // claim's gifts.
            ActivityDailyTask.inst.gifts.Clear();
            ActivityDailyTask.inst.gifts.AddRange(msg.gifts);

            // Reward levels 1 to 4 use the ordinary box event. Level 5 and above uses the big
            // reward event, which also carries the position id.
            if (msg.rewardLevel < 5)
            {
                EventCenter.Trigger("evt_daily_task_box_getreward");
            }
            else
            {
                EventCenter.Trigger("evt_daily_box_bigreward", msg.position_id);
            }
        }
        #endregion

        #region  ActivityFreeCoin
        public void InitActivityFreeCoin()
        {
            NetCenter.Listen("game_get_free_coin_info", OnMsgFreeCoinGetInfo);
            NetCenter.Listen("game_get_free_coin_rewards", OnMsgFreeCoinReward);
        }

        /// <summary>
        /// Copies the free coin counters and gain into the model and notifies the view; no field is
        /// checked.
        /// </summary>
        void OnMsgFreeCoinGetInfo(object obj)
        {
            var msg = (MsgFreeCoinGetInfo)obj;

            ActivityFreeCoin.inst.coinSeconds = msg.freeCoinCounter;
            ActivityFreeCoin.inst.rouletteCounter = msg.rouletteCounter;
            ActivityFreeCoin.inst.diceCounter = msg.diceCounter;
            ActivityFreeCoin.inst.coinGain = msg.freeCoinGain;

            EventCenter.Trigger("free_coin_info");
        }

        void OnMsgFreeCoinReward(object obj)
        {
            var msg = (MsgFreeCoinReward)obj;

            // Code 6 shows a specific localized notice and stops. Every other non-zero code stops
            // without any message.
            if (msg.code == 6)
            {
                MessageBox.Inst.Show(Config.Str("string_mianfeijinbitishi"));
                return;
            }
            else if (msg.code != 0) return;

            ActivityFreeCoin.inst.type = msg.type;
            // The artifact bonus is kept separate from the base gain. A gain of 1500 with
            // artifactChip 300 stores 1200 as gain and 300 as artifactChip.
            ActivityFreeCoin.inst.gain = msg.gain - msg.artifactChip;
            ActivityFreeCoin.inst.vipLevel = msg.vipLevel;
            ActivityFreeCoin.inst.vipReward = msg.vipReward;
            ActivityFreeCoin.inst.baseChip = msg.baseChip;
            ActivityFreeCoin.inst.factor = msg.factor;

            ActivityFreeCoin.inst.msgArtifactAddition = msg.artifactItem;
            ActivityFreeCoin.inst.artifactChip = msg.artifactChip;

            // SetReward runs only after every field above has been assigned, so it sees this
            // message's values and not the previous ones.
            ActivityFreeCoin.inst.SetReward();

            EventCenter.Trigger("free_coin_reward");
        }
        #endregion

        #region ActivityGrowthBigGift
        public void InitActivityGrowthBigGift()
        {
            NetCenter.Listen("game_grow_up_fund_list", OnMsgGrowthBigGiftUpdate);
            NetCenter.Listen("game_grow_up_fund_get_reward", OnMsgGrowthBigGiftReward);
        }

        /// <summary>
        /// A failure shows the server's reason text unchanged and keeps the old state. Success
        /// treats isUnlock 1 as unlocked and any other value as locked, then replaces both reward
        /// lists.
        /// </summary>
        void OnMsgGrowthBigGiftUpdate(object obj)
        {
            var msg = (MsgGrowUpUpdate)obj;

            if (msg.code != 0)
            {
                MessageBox.Inst.Show(msg.reason);
                return;
            }

            ActivityGrowthBigGift.inst.isUnlock = msg.isUnlock == 1;
            ActivityGrowthBigGift.inst.gunUpReward = msg.gunUpReward;
            ActivityGrowthBigGift.inst.growUpFundReward = msg.growUpFundReward;

            EventCenter.Trigger("evt_grow_up_update");
        }

        void OnMsgGrowthBigGiftReward(object obj)
        {
            var msg = (MsgGrowUpReward)obj;

            if (msg.code != 0)
            {
                // Unlike in the update handler, the reason is used here as a string key and
                // localized through Config.Str before it is shown.
                MessageBox.Inst.Show(Config.Str(msg.reason));
                return;
            }

            ActivityGrowthBigGift.inst.gunUpReward = msg.gunUpReward;
            ActivityGrowthBigGift.inst.growUpFundReward = msg.growUpFundReward;

            // The view is refreshed before the reward popup opens, so the lists behind the popup
            // already show the claim.
            EventCenter.Trigger("evt_grow_up_update");

            List<MsgGiftItem> rewards = new List<MsgGiftItem>();
            // Each reward name is converted to a client item id with Config.GetItemId, keeping its
            // count, because GameReward works with numeric ids.
            foreach (var rewardItem in msg.rewardList)
            {
                MsgGiftItem item = new MsgGiftItem(Config.GetItemId(rewardItem.name), rewardItem.count);
                rewards.Add(item);
            }

            GameReward.Inst.ShowReward(rewards);
        }
        #endregion

        #region ActivityHuntShark
        public void InitActivityHuntShark()
        {
            NetCenter.Listen("game_get_cny_info", OnMsgHuntSharkBaseInfo);
            NetCenter.Listen("game_enterCNYDefend", OnMsgHuntSharkMain);
            NetCenter.Listen("game_hitNian", OnMsgHitNian);
            NetCenter.Listen("game_getFirecracker", OnMsgGetFirecracker);
            NetCenter.Listen("game_getCNYRank", OnMsgHeroRank);
            NetCenter.Listen("game_getCNYSingleDamageRank", OnMsgHurtRank);
            NetCenter.Listen("game_buyFirecrackerByConch", OnMsgBuyFirecracker);
        }

        void OnMsgHuntSharkBaseInfo(object obj)
        {
            // The payload is passed to listeners without a cast, and they read it themselves.
            EventCenter.Trigger("hunt_shark_bask_info", obj);
        }

        /// <summary>
        /// Stores the battle snapshot. isReceived arrives as an integer and only 1 counts as
        /// received. The firecracker count goes into the torpedo field.
        /// </summary>
        void OnMsgHuntSharkMain(object obj)
        {
            var msg = (MsgNewYearBattle)obj;

            ActivityHuntShark.inst.can_get_bfirecracker = msg.can_get_bfirecracker;

            ActivityHuntShark.inst.isReceived = msg.isReceived == 1;
            ActivityHuntShark.inst.torpedo = msg.big_firecrackers;
            ActivityHuntShark.inst.currHp = msg.nian_hp;
            ActivityHuntShark.inst.fullHp = msg.nian_full_hp;
            ActivityHuntShark.inst.vipPrivilege = msg.vipPrivilege;
            ActivityHuntShark.inst.fishDrop = msg.fishDrop;

            EventCenter.Trigger("update_new_year_data");
        }

        void OnMsgHitNian(object obj)
        {
            var msg = (MsgNewYearHitNian)obj;
            // A non-zero reason becomes a localized tip. Reasons 1 and 2 have their own keys and
            // 99 another; any other code keeps the key set before the switch. Nothing else happens
            // on failure.
            if (msg.reason != 0)
            {
                var reson = "string_neibucuowu";
                switch (msg.reason)
                {
                    case 1:
                        reson = "string_daojushuliangbugou";
                        break;
                    case 2:
                        reson = "string_zuanshibuzu";
                        break;
                    case 99:
                        reson = "string_buzaihuodongshijiannei";
                        break;
                }
                MessageTip.Inst.Show(Config.Str(reson));
                return;
            }
            // On success the animation event receives the reward, the damage dealt and the
            // artifact bonus in that order.
            EventCenter.Trigger("run_beast_action", msg.rwx, msg.damage, msg.artifactAddition);
        }

        void OnMsgGetFirecracker(object obj)
        {
            var msg = (MsgGetFireCracker)obj;
            if (msg.reason != 0)
            {
                var reson = "string_neibucuowu";
                switch (msg.reason)
                {
                    case 1:
                        reson = "string_jinriyilingquguopaozhu";
                        break;
                    case 99:
                        reson = "string_buzaihuodongshijiannei";
                        break;
                }
                MessageTip.Inst.Show(Config.Str(reson));
                return;
            }
            // After a successful claim the battle data is requested again so the firecracker count
            // updates. Inside a table the request goes through the table channel, otherwise
            // through the game channel.
            if (Game.playing)
            {
                NetSender.SendTableMsg("table_call2", "enterCNYDefend");
            }
            else
            {
                NetSender.SendTableMsg("game", "enterCNYDefend");
            }
        }

        /// <summary>
        /// Stores the player's rank and score and the rank list. The nested reward lists are
        /// flattened into one list in order: [[a, b], [c]] becomes a, b, c.
        /// </summary>
        void OnMsgHeroRank(object obj)
        {
            var msg = (MsgSeckillingRank)obj;

            ActivityHuntShark.inst.myRank = msg.myself.rank;
            ActivityHuntShark.inst.myScore = msg.myself.score;

            ActivityHuntShark.inst.heros = msg.rankDatas;

            // The list object held by the model is cleared and refilled, so views that keep a
            // reference to it see the new entries.
            var list = ActivityHuntShark.inst.heroItems;
            list.Clear();

            foreach (var mlist in msg.rankRewardForClientShow)
            {
                foreach (var reward in mlist)
                {
                    list.Add(reward);
                }
            }

            EventCenter.Trigger("update_ranking_data");
        }

        /// <summary>
        /// Builds today's and yesterday's damage ranks, and takes the month and day shown from the
        /// server timestamp. For both lists, entry i takes the reward at index i of
        /// everydaySuperRewardForClientShow. That list must be at least as long as each rank list,
        /// or the indexing throws.
        /// </summary>
        void OnMsgHurtRank(object obj)
        {
            var msg = (MsgHeroRankData)obj;
            DateTime time = Utils.Timestamp2Date(msg.res.nowTs);
            ActivityHuntShark.inst.month = time.Month;
            ActivityHuntShark.inst.day = time.Day;

            ActivityHuntShark.inst.maxHurt = msg.res.ownScore;
            ActivityHuntShark.inst.rank = msg.res.ownRank;

            var hurtItemList = ActivityHuntShark.inst.hurtItems;
            hurtItemList.Clear();
            for (int i = 0, max = msg.res.nowRanks.Count; i < max; ++i)
            {
                var item = msg.res.nowRanks[i];
                var reward = msg.res.everydaySuperRewardForClientShow[i];

                var huntItem = new ActivityHuntShark.HurtItem();

                // Rank is the 1-based position in the server list, not a field sent by the server.
                huntItem.rank = i + 1;
                huntItem.itemIcon = Config.GetItemIcon(reward.name);
                huntItem.itemCount = reward.count;

                huntItem.userName = item.un;
                huntItem.score = item.score;

                hurtItemList.Add(huntItem);
            }

            // Yesterday's list reuses today's reward list by position, so the same rank shows the
            // same reward on both days.
            var yesterday = ActivityHuntShark.inst.yesterday;
            yesterday.Clear();
            for (int i = 0, max = msg.res.ysRanks.Count; i < max; ++i)
            {
                var item = msg.res.ysRanks[i];
                var reward = msg.res.everydaySuperRewardForClientShow[i];

                var huntItem = new ActivityHuntShark.HurtItem();

                huntItem.rank = i + 1;
                huntItem.itemIcon = Config.GetItemIcon(reward.name);
                huntItem.itemCount = reward.count;

                huntItem.userName = item.un;
                huntItem.score = item.score;

                yesterday.Add(huntItem);
            }

            EventCenter.Trigger("activity_cnysingdamagerank");
        }

        /// <summary>
        /// Reads the code from result.code in the raw JSON and ignores any non-zero code. On
        /// success it fires get_fire_result and requests the battle data again, choosing the
        /// channel by whether a table is being played.
        /// </summary>
        void OnMsgBuyFirecracker(object obj)
        {
            var result = (JObject)obj;
            var code = (int)result["result"]["code"];
            if (code != 0) return;
            EventCenter.Trigger("get_fire_result");
            if (Game.playing)
            {
                NetSender.SendTableMsg("table_call2", "enterCNYDefend");
            }
            else
            {
                NetSender.SendFishMsg("game", "enterCNYDefend");
            }
        }
        #endregion

        #region ActivityLuckyStrike
        public void InitActivityLuckyStrike()
        {
        }
        void OnMsgLuckyStrikeInfo(object obj)
        {
            var msg = (MsgSecondAnniversaryLotteryInfo)obj;
            var number = msg.activity_info["activity_info"];

            ActivityLuckyStrike.inst.actDate = Utils.Timestamp2Date(number.start_time, number.end_time);
            ActivityLuckyStrike.inst.canFreeDraw = number.lottery_count_info["free_lottery_states"] == 0;

            ActivityLuckyStrike.inst.waitSecond = number.lottery_count_info["refresh_interval"];

            var items = ActivityLuckyStrike.inst.items;
            items.Clear();

            foreach (var rewardsInfo in number.lottery_rewards_info)
            {
                if (rewardsInfo.item.Count > 0)
                {
                    var item = rewardsInfo.item[0];
                    var config = Utils.GetItem(item.name);
                    if (config != null)
                    {
                        var newItem = new ActivityLuckyStrike.Item();
                        if (config.itemId == 3513)
                        {
                            newItem.title = "炮台-龙王";
                        }
                        else
                        {
                            newItem.title = "积分-" + rewardsInfo.points;
                        }
                        newItem.name = Config.Str(config.itemName);
                        newItem.desc = Config.Str(config.itemDesc);
                        newItem.icon = config.icon;
                        newItem.count = item.count;

                        items.Add(newItem);
                    }

                }
                else
                {
                    var newItem = new ActivityLuckyStrike.Item();

                    newItem.name = "随机神器";
                    newItem.desc = "随机神器";
                    newItem.title = "随机神器";
                    newItem.icon = "icon_sq_yuwangding";
                    newItem.count = 1;

                    items.Add(newItem);
                }
            }

            EventCenter.Trigger("refresh_activity_info");
        }

        void OnMsgLuckyStrikeRank(object obj)
        {
            MsgSecondAnniversaryLotteryRanking msg = (MsgSecondAnniversaryLotteryRanking)obj;
            var rankInfo = msg.rankInfo["rankInfo"];

            var myinfo = rankInfo.my_rank_info["my_rank_info"];
            var myrank = new ActivityLuckyStrike.RankItem();
            myrank.rank = myinfo.rank;
            myrank.head = Me.headUrl;
            myrank.name = Me.name;
            myrank.vip = Me.vipLevel;
            myrank.score = myinfo.rank_score;
            if (myinfo.rank_reward.Count > 0)
            {
                myrank.itemIcon = Config.GetItemIcon((string)myinfo.rank_reward["name"]);
                myrank.itemCount = (int)myinfo.rank_reward["count"];
            }
            ActivityLuckyStrike.inst.myrank = myrank;


            var ranks = ActivityLuckyStrike.inst.ranks;
            ranks.Clear();

            foreach (var data in rankInfo.rank_info)
            {
                var item = new ActivityLuckyStrike.RankItem();
                item.rank = data.rank;
                item.head = data.head_url;
                item.name = data.user_name;
                item.vip = data.vip_level;
                item.score = data.rank_score;

                item.itemIcon = Config.GetItemIcon((string)data.rank_reward["name"]);
                item.itemCount = (int)data.rank_reward["count"];

                ranks.Add(item);
            }

            EventCenter.Trigger("lottery_rank_info");
        }

        void OnMsgLuckyStrikeReward(object obj)
        {
            MsgSecondAnniversaryLotteryReward msg = (MsgSecondAnniversaryLotteryReward)obj;
            if (msg.res_code == -1)
            {
                MessageBox.Inst.Show(Config.Str("string_huodongyijieshu"));
                return;
            }
            else if (msg.res_code == -2)
            {
                MessageBox.Inst.Show(Config.Str("string_huodongweikaifang"));
                return;
            }
            else if (msg.res_code == 0)
            {
                EventCenter.Trigger("refresh_lottery_resutl", msg);
            }
        }

        void OnMsgBuyFishCoin(object obj)
        {
            MsgSecondAnniversaryLotteryBuyEgg msg = (MsgSecondAnniversaryLotteryBuyEgg)obj;

            if (msg.code == 1)
            {
                MessageBox.Inst.Show(Config.Str("string_goumaishuliangcuowu"));
                return;
            }
            if (msg.code == 2)
            {
                MessageBox.Inst.Show(Config.Str("string_dianquanbuzu"));
                return;
            }

            List<MsgGiftItem> itemList = new List<MsgGiftItem>();
            foreach (var item in msg.res.rewards)
            {
                MsgGiftItem gift = new MsgGiftItem(item.Key, item.Value);
                itemList.Add(gift);
            }

            GameReward.Inst.ShowReward(itemList);
            EventCenter.Trigger("lottery_buy_egg", msg.res.eggCount);
        }
        #endregion

        #region ActivityLuckyWheel
        /// <summary>
        /// activityStep follows the wheel flow. Info sets 1, a purchase or a settle info sets 2,
        /// and closing the settle tip or abandoning sets 0. DeliveryChipDiamond reads this step to
        /// choose which box announces a gold purchase.
        /// </summary>
        public void InitActivityLuckyWheel()
        {
            NetCenter.Listen("game_recharge_luck_roulette_info", OnMsgLuckyWheelInfo);
            NetCenter.Listen("game_luck_roulette_buy", OnMsgLuckyWheelBuyResult);
            NetCenter.Listen("game_close_luck_roulette_settle_tip", OnMsgLuckyWheelFinish);

            NetCenter.Listen("game_recharge_luck_roulette_settle_info", OnMsgLuckyWheelResult);
            NetCenter.Listen("game_abandon_luck_roulette", OnMsgLuckyWheelAbondon);

            NetCenter.Listen("game_luck_roulette_pids", OnMsgLuckyWheelPidsChg);

        }

        /// <summary>
        /// Opening info always marks the activity open and moves to step 1, then notifies views of
        /// the state change.
        /// </summary>
        void OnMsgLuckyWheelInfo(object obj)
        {
            MsgLuckyWheelInfo msg = (MsgLuckyWheelInfo)obj;

            ActivityLuckyWheelModel.purchaseGold = msg.baseChip;
            ActivityLuckyWheelModel.coupon = msg.couch;
            ActivityLuckyWheelModel.wheelInfo = msg.wheelInfo;
            ActivityLuckyWheelModel.purchaseMultiple = msg.multiple;
            ActivityLuckyWheelModel.activityStep = 1;
            ActivityLuckyWheelModel.smallReward = msg.smallReward;
            ActivityLuckyWheelModel.bigReward = msg.bigReward;
            ActivityLuckyWheelModel.isActivityOpen= true;
            EventCenter.Trigger("lucky_wheel_state_change");
        }

        /// <summary>
        /// Stores the landing round and index together with the extra gold, and moves to step 2 so
        /// the next gold delivery is shown through the wheel's box.
        /// </summary>
        void OnMsgLuckyWheelBuyResult(object obj)
        {
            MsgLuckyWheelBuyResult msg = (MsgLuckyWheelBuyResult)obj;

            ActivityLuckyWheelModel.resultRound = msg.round;
            ActivityLuckyWheelModel.resultIndex = msg.index;
            ActivityLuckyWheelModel.activityStep = 2;
            ActivityLuckyWheelModel.otherAddGold = msg.other_addition;

            EventCenter.Trigger("lucky_wheel_buy");
        }

        /// <summary>
        /// Only code 0 resets the step to 0; a failure leaves the step unchanged. No event is
        /// fired, so views read the step when they next need it.
        /// </summary>
        void OnMsgLuckyWheelFinish(object obj)
        {
            MsgLuckyWheelFinish msg = (MsgLuckyWheelFinish)obj;

            if (msg.code == 0)
            {
                ActivityLuckyWheelModel.activityStep = 0;
            }
        }

        void OnMsgLuckyWheelAbondon(object obj)
        {
            MsgLuckyWheelAbondon msg = (MsgLuckyWheelAbondon)obj;

            if (msg.code == 0)
            {
                ActivityLuckyWheelModel.activityStep = 0;
            }
        }


        /// <summary>
        /// The product id list decides whether the activity is open. Null or empty closes it, and
        /// any entry opens it. On a non-zero code nothing changes and no event fires.
        /// </summary>
        void OnMsgLuckyWheelPidsChg(object obj)
        {
            MsgLuckyWheelPidsChg msg = (MsgLuckyWheelPidsChg)obj;

            if (msg.code == 0)
            {
                ActivityLuckyWheelModel.shopList = msg.pids;
                if (msg.pids == null || msg.pids.Count == 0)
                {
                    ActivityLuckyWheelModel.isActivityOpen = false;
                }
                else
                {
                    ActivityLuckyWheelModel.isActivityOpen = true;
                }
                EventCenter.Trigger("lucky_wheel_state_change");
            }
        }

        /// <summary>
        /// Restores a purchase that is already under way: the wheel setup and the result together,
        /// ending at step 2 as after a buy. Unlike the other wheel handlers it fires no event.
        /// </summary>
        void OnMsgLuckyWheelResult(object obj)
        {
            MsgLuckyWheelGetResult msg = (MsgLuckyWheelGetResult)obj;

            ActivityLuckyWheelModel.purchaseGold = msg.baseChip;
            ActivityLuckyWheelModel.wheelInfo = msg.wheelInfo;
            ActivityLuckyWheelModel.purchaseMultiple = msg.multiple;
            ActivityLuckyWheelModel.smallReward = msg.smallReward;
            ActivityLuckyWheelModel.bigReward = msg.bigReward;

            ActivityLuckyWheelModel.resultRound = msg.round;
            ActivityLuckyWheelModel.resultIndex = msg.index;
            ActivityLuckyWheelModel.activityStep = 2;
            ActivityLuckyWheelModel.otherAddGold = msg.other_addition;
        }
        #endregion

        #region ActivityMagic
        public void InitActivityMagic()
        {
            NetCenter.Listen("game_get_magicbox_info", OnMsgMagicQuestUpdate);
            NetCenter.Listen("game_get_magicbox_rewards", OnMsgMagicRewardInfoQuest);
            NetCenter.Listen("game_magicbox_slot", OnMsgMagicSlotResultHandle);
            EventCenter.Listen("MAGIC_CLICK_OPEN", ChangeIsClickOpenBtn);
        }
        void ChangeIsClickOpenBtn(object obj)
        {
            isClickOpenBtn = true;
        }
        /// <summary>
        /// Creates the shared magic data the first time and stores the info. When the box is
        /// closed, MAGIC_FINISH fires before MAGIC_BASE_INFO. If the player had clicked open, the
        /// flag is cleared before the reward list request goes out, so the reply cannot start
        /// another request.
        /// </summary>
        void OnMsgMagicQuestUpdate(object obj)
        {
            var msg = (MsgMagicBoxInfo)obj;
            if (AllMagicData.inst == null)
            {
                AllMagicData.inst = new AllMagicData();
            }
            AllMagicData.inst.msgMagicBoxInfo = msg;
            if (!msg.isOpen)
            {
                EventCenter.Trigger("MAGIC_FINISH");
            }
            EventCenter.Trigger("MAGIC_BASE_INFO");
            if (isClickOpenBtn)
            {
                isClickOpenBtn = false;
                NetSender.RequestMagicRewardList();
            }
        }

        /// <summary>
        /// If no info has been stored yet, this reward list is discarded and both the info and the
        /// list are requested again, so the info reply can create the data object first.
        /// </summary>
        private void OnMsgMagicRewardInfoQuest(object obj)
        {
            var msg = (MsgMagicRewardList)obj;
            if (AllMagicData.inst == null)
            {
                NetSender.RequestMagicInfo();
                NetSender.RequestMagicRewardList();
                return;
            }
            AllMagicData.inst.msgMagicRewardList = msg;
            EventCenter.Trigger("MAGIC_REWARDS_LIST");
        }

        private void OnMsgMagicSlotResultHandle(object obj)
        {
            var msg = (MsgMagicSlotResult)obj;
            // Expects the info message to have created AllMagicData.inst already; the slot result
            // is written into it without a null check.
            AllMagicData.inst.msgMagicSlotResult = msg;
            EventCenter.Trigger("MAGIC_SLOT_RESULT");
        }
        #endregion ActivityMagic

        #region ActivityPearlGift
        public void InitActivityPearlGift()
        {
            NetCenter.Listen("game_peal_present_res_info", OnMsgPearlResInfo);
            NetCenter.Listen("game_peal_present_open_check", OnMsgPearlShowDock);
            NetCenter.Listen("game_notify_peal_task_info", OnMsgPearlTaskInfo);
            NetCenter.Listen("game_peal_present_reward", OnMsgPresentReward);
            NetCenter.Listen("game_peal_present_discount_gift_info", OnMsgPearlBankruptGift);
            NetCenter.Listen("game_peal_present_free_discount_rewards", OnMsgPearlBkrptFreeGift);
            NetCenter.Listen("game_peal_present_notice", OnMsgPearlPresentNotice);
        }
        /// <summary>
        /// Reads result.peal_res_name from the raw JSON and keeps it for the hall. No event fires.
        /// </summary>
        private void OnMsgPearlResInfo(object msg)
        {
            var result = (JObject)msg;
            var datainfo = (JObject)result.GetValue("result");
            Hall.pearl_res = (string)datainfo.GetValue("peal_res_name");

        }

        /// <summary>
        /// Walks result.notice_info.countdown_sec. The casts throw if any level is missing or is
        /// not an object or number.
        /// </summary>
        private void OnMsgPearlPresentNotice(object msg)
        {
            var result = (JObject)msg;
            result = (JObject)result.GetValue("result");
            result = (JObject)result.GetValue("notice_info");
            PearlGiftData.inst.lobbyCountDown = (int)result.GetValue("countdown_sec");

            EventCenter.Trigger("ZHENZHU_LOBBY_TIME");
        }
        private void OnMsgPearlShowDock(object msg)
        {
            MsgPearlGameShowDock tMsg = (MsgPearlGameShowDock)msg;
            PearlGiftData.inst.isShowDock = tMsg.isOpen;

            EventCenter.Trigger("ZHENZHU_UPDATE_DOCK");
        }

        /// <summary>
        /// fish_id 0 means a task info update, and the whole task info is replaced. Any other fish
        /// id means a fish produced a pearl: that message is kept separately and only its countdown
        /// is copied into the stored task info, which must already exist.
        /// </summary>
        private void OnMsgPearlTaskInfo(object msg)
        {
            MsgPearlGiftTaskInfo tMsg = (MsgPearlGiftTaskInfo)msg;
            if (tMsg.fish_id == 0)
            {
                PearlGiftData.inst.msgPearlGiftTaskInfo = tMsg;
                EventCenter.Trigger("ZHENZHU_UPDATE_TASK");
            }
            else
            {
                PearlGiftData.inst.fishCreatePearl = tMsg;
                PearlGiftData.inst.msgPearlGiftTaskInfo.countdown_sec = tMsg.countdown_sec;
                EventCenter.Trigger("ZHENZHU_CREATE");
            }
        }

        /// <summary>
        /// Also copies the countdown into the stored task info, so a task info message must have
        /// arrived before any reward.
        /// </summary>
        private void OnMsgPresentReward(object msg)
        {
            MsgPearlPresentReward tMsg = (MsgPearlPresentReward)msg;

            PearlGiftData.inst.msgPearlPresentReward = tMsg;
            PearlGiftData.inst.msgPearlGiftTaskInfo.countdown_sec = tMsg.countdown_sec;
            EventCenter.Trigger("ZHENZHU_FINISH_TASK");
        }

        private void OnMsgPearlBankruptGift(object msg)
        {
            MsgPearlBankruptGift tMsg = (MsgPearlBankruptGift)msg;

            PearlGiftData.inst.msgPearBankruptGift = tMsg;
            EventCenter.Trigger("ZHENZHU_BANKRUPT_GIFTINFO");
        }

        private void OnMsgPearlBkrptFreeGift(object msg)
        {
            MsgPearlBankruptFreeGift tMsg = (MsgPearlBankruptFreeGift)msg;

            PearlGiftData.inst.msgPearlBankruptFreeGift = tMsg;
            EventCenter.Trigger("ZHENZHU_BANKRUPT_FREE_SUCCESS");
        }
        #endregion

        #region Arena 比赛
        /// <summary>
        /// The three tlmt_task message names share one handler, which passes the message on as
        /// arena_task.
        /// </summary>
        public void InitArena()
        {
            NetCenter.Listen("match_list", OnMsgArenaMatchList);
            NetCenter.Listen("match_info", OnMsgArenaMatchInfo);
            NetCenter.Listen("match_enter", OnMsgArenaMatchEnter);
            NetCenter.Listen("match_famous", OnMsgArenaMatchFamous);
            NetCenter.Listen("match_reward_list", OnMsgArenaMatchRewardList);
            NetCenter.Listen("match_info_ystd", OnMsgArenaMatchInfoYstd);
            NetCenter.Listen("match_reward", OnMsgArenaMatchReward);
            NetCenter.Listen("match_end_notify", OnMsgArenaMatchEndNotify);
            NetCenter.Listen("match_result", OnMsgArenaMatchResult);

            NetCenter.Listen("tlmt_task_ready", OnMsgArenaMatchTlmtTask);
            NetCenter.Listen("tlmt_task_start", OnMsgArenaMatchTlmtTask);
            NetCenter.Listen("tlmt_task_finish", OnMsgArenaMatchTlmtTask);
        }
        /// <summary>
        /// Only stores the room list and logs its size. No event fires, so views read
        /// Arena.inst.matchList when they open.
        /// </summary>
        private void OnMsgArenaMatchList(object msg)
        {
            MsgArenaList tMsg = (MsgArenaList)msg;

            UnityEngine.Debug.Log("OnMsgArenaMatchList");
            Arena.inst.matchList = tMsg.rooms;
            UnityEngine.Debug.Log("Arena.inst.matchList:" + Arena.inst.matchList.Count);
        }

        /// <summary>
        /// The info is stored before the popup loads, so the popup can read it while it sets itself
        /// up.
        /// </summary>
        private void OnMsgArenaMatchInfo(object msg)
        {
            MsgArenaInfo tMsg = (MsgArenaInfo)msg;
            Arena.inst.arenaInfo = tMsg;

            UIPopup.Load<ArenaMain>("ui_arena_lobby", "arena_main");
            UnityEngine.Debug.Log("OnMsgArenaMatchInfo");
        }

        /// <summary>
        /// Every match_enter reply is handled as a refusal. A tip is chosen by reason 1 to 8, with
        /// 5 and 6 sharing one text, and any other reason leaves it empty. Closing the box loads
        /// the lobby scene. LeaveGame is sent at once, without waiting for the box to close.
        /// </summary>
        private void OnMsgArenaMatchEnter(object msg)
        {
            var result = (JObject)msg;
            var datainfo = (JObject)result.GetValue("result");
            var reson = (int)datainfo.GetValue("reason");

            var tip = "";
            switch (reson)
            {
                case 1:
                    tip = "比赛时间为每日 09:00--24:00，报名截止时间23：30，请您准时参赛赢大奖！";
                    break;
                case 2:
                    tip = "抱歉，比赛报名截止时间为23:30，请您准时参赛赢大奖哦！";
                    break;
                case 3:
                    tip = "不满足报名条件";
                    break;
                case 4:
                    tip = "非常抱歉，您再次报名需要的钻石不足，无法参赛。";
                    break;
                case 5:
                case 6:
                    tip = "哇哦，开始游戏失败了。请您再次尝试开始比赛。";
                    break;
                case 7:
                    tip = "报名参加大奖赛，您需要先解锁1000倍炮台哦~";
                    break;
                case 8:
                    tip = "非常抱歉，您需要持有至少100000金币才能报名参加大奖赛哦~";
                    break;
            }

            MessageBox.Inst.Show(() =>
            {
                SceneLoading.LoadScene("lobby", null);
                return;
            }, tip);

            NetSender.LeaveGame();
        }

        private void OnMsgArenaMatchFamous(object msg)
        {
            MsgArenaFamous tMsg = (MsgArenaFamous)msg;

            // The popup is filled only if UIPopup.Load returned one; otherwise the data is
            // dropped.
            var ui = UIPopup.Load<ArenaKing>("ui_arena_lobby", "arena_king");
            if (ui != null)
                ui.SetData(tMsg);

        }
        /// <summary>
        /// The first reward list loads the reward popup. Later lists only replace the stored data
        /// and fire recv_arena_reward_info for the open popup. Because matchRewardInfo is not
        /// cleared in this class, the popup is loaded from here only once unless other code sets it
        /// back to null.
        /// </summary>
        private void OnMsgArenaMatchRewardList(object msg)
        {
            MsgArenaRewardList tMsg = (MsgArenaRewardList)msg;
            if (Arena.inst.matchRewardInfo == null)
            {
                Arena.inst.matchRewardInfo = tMsg;

                var ui = UIPopup.Load<ArenaReward>("ui_arena_lobby", "arena_reward");
                if (ui != null)
                    ui.SetData();
            }
            else
            {
                Arena.inst.matchRewardInfo = tMsg;
                EventCenter.Trigger("recv_arena_reward_info", Arena.inst.matchRewardInfo);
            }
        }
        private void OnMsgArenaMatchInfoYstd(object msg)
        {
            MsgArenaYstd tMsg = (MsgArenaYstd)msg;

            var ui = UIPopup.Load<ArenaYest>("ui_arena_lobby", "arena_yesterday");
            if (ui != null)
                ui.SetData(tMsg);
        }

        /// <summary>
        /// On success the rewards are shown and the list is requested again, so the claimed entry
        /// updates. Any other reason shows a fixed failure text.
        /// </summary>
        private void OnMsgArenaMatchReward(object msg)
        {
            MsgArenaReward tMsg = (MsgArenaReward)msg;

            if (tMsg.reason == 0)
            {
                GameReward.Inst.ShowReward(tMsg.reward);
                NetSender.ArenaRewardList();
            }
            else
                MessageBox.Inst.Show("奖励领取失败,稍后重试");
        }

        /// <summary>
        /// Reads result.minutesLeft as an int and sends that number on unchanged.
        /// </summary>
        private void OnMsgArenaMatchEndNotify(object obj)
        {
            var result = (JObject)obj;
            var datainfo = (JObject)result.GetValue("result");
            var remainsec = (int)datainfo.GetValue("minutesLeft");

            EventCenter.Trigger("arena_task_end_notify", remainsec);
        }

        /// <summary>
        /// Reasons 0 and -1 count as a normal end and pass the result on. Any other reason fires
        /// arena_abortion and shows a box whose close sends LeaveGame.
        /// </summary>
        private void OnMsgArenaMatchResult(object msg)
        {
            MsgArenaMatchResult tMsg = (MsgArenaMatchResult)msg;
            if (tMsg.reason != -1 && tMsg.reason != 0)
            {
                EventCenter.Trigger("arena_abortion");
                MessageBox.Inst.Show(this.GotoLobby, "您在24:00比赛结束前没能完成比赛，下次要抓紧时间哦");
            }
            else
            {
                EventCenter.Trigger("arena_end", tMsg);
            }
        }

        private void OnMsgArenaMatchTlmtTask(object msg)
        {
            MsgArenaTlmtTask tMsg = (MsgArenaTlmtTask)msg;
            EventCenter.Trigger("arena_task", tMsg);
        }


        /// <summary>
        /// Used as the close callback of the abort box in OnMsgArenaMatchResult.
        /// </summary>
        void GotoLobby()
        {
            NetSender.LeaveGame();
        }
        #endregion

        #region Artifact
        public void InitArtifact()
        {
            NetCenter.Listen("game_get_artifact_upgrade_conf", OnMsgGetArtifactConfig);
            NetCenter.Listen("game_get_artifact_info", OnMsgGetArtifactInfo);
            NetCenter.Listen("game_use_artifact", OnMsgArtifactUpgrade);
        }

        /// <summary>
        /// Stores the upgrade table and descriptions. No event fires; views read ArtifactData when
        /// they need it.
        /// </summary>
        void OnMsgGetArtifactConfig(object obj)
        {
            MsgArtifactConfig msg = (MsgArtifactConfig)obj;

            ArtifactData.config = msg.dict;
            ArtifactData.desc = msg.desc;
        }

        /// <summary>
        /// Replaces the artifact list, then takes item 3555's addition as reward_addition and item
        /// 3556's as buy_addition, but only when the item's state is above 1. If neither qualifies,
        /// the earlier additions stay, since nothing here resets them.
        /// </summary>
        void OnMsgGetArtifactInfo(object obj)
        {
            MsgGetArtifactInfo msg = (MsgGetArtifactInfo)obj;
            ArtifactData.items = msg.items;
            for (int i = 0; i < msg.items.Count; i++)
            {
                MsgGetArtifactInfo.Item item = msg.items[i];
                if (item.state > 1)
                {
                    if (item.itemId == 3555)
                    {
                        ArtifactData.reward_addition = item.addition;
                    }
                    else if (item.itemId == 3556)
                    {
                        ArtifactData.buy_addition = item.addition;
                    }
                }
            }
            EventCenter.Trigger("artifact_update");
        }

        void OnMsgArtifactUpgrade(object obj)
        {
            MsgArtifactUse msg = (MsgArtifactUse)obj;
            // After a successful use the artifact info is requested again. Its reply refreshes the
            // additions through OnMsgGetArtifactInfo.
            if (msg.code == 0)
            {
                NetSender.SendFishMsg("game", "get_artifact_info");
                EventCenter.Trigger("artifact_use");
            }
        }
        #endregion

        #region Bag
        /// <summary>
        /// Registers the bag replies. Most of them show a localized box depending on a result code,
        /// and some request the bag list again.
        /// </summary>
        void InitBag()
        {
            NetCenter.Listen("item_list", OnMsgItemList);
            NetCenter.Listen("item_fish_buy", OnMsgItemBuy);   
            
            NetCenter.Listen("game_present", OnMsgPresent);   
            NetCenter.Listen("crystalResolve", OnMsgCrystalResolve);                       
            NetCenter.Listen("item_fish_recycle", OnMsgItemFishRecycle);            
            NetCenter.Listen("user_synthetic_bomb", OnSyntheticBomb);            
            NetCenter.Listen("game_artifact_piece_compose", this.OnSyntheticArtifact);            
            NetCenter.Listen("game_user_laser_box", OnMsgUserLaserBox);            
            NetCenter.Listen("item_fish_exchange", OnMsgUseCard);   
            NetCenter.Listen("item_openrandom", OnMsgItemOpenRandom);
            NetCenter.Listen("game_batteryItemUse", OnMsgBatteryItemUse);
            NetCenter.Listen("game_deal_new_battery_level_up", OnMsgNewBattreryLevelUp);
            NetCenter.Listen("game_use_wing_box", OnMsgUseWingBox);
        }

        /// <summary>
        /// Code 0 announces the unlock; any other code is treated as already owned.
        /// </summary>
        public void OnMsgBatteryItemUse(object obj)
        {
            MsgBatteryItemUse msg = (MsgBatteryItemUse)obj;
            if (msg.code == 0)
            {
                MessageBox.Inst.Show(Config.Str("string_gongxininjiesuolecijuebanpaotai"));
            }
            else
            {
                MessageBox.Inst.Show(Config.Str("string_yiyongyoujuebanpaotai"));
            }
        }

        void OnMsgItemList(object obj)
        {
            MsgItemList msg = (MsgItemList)obj;
            Bag.inst.SetBagInfo(msg);
        }
        /// <summary>
        /// Refreshes the cached diamond count from Me before passing the code on, so listeners see
        /// the balance after the purchase.
        /// </summary>
        void OnMsgItemBuy(object obj)
        {
            MsgBagItemBuy msg = (MsgBagItemBuy)obj;
            HandlerPlayerProperty.inst.diamond = Me.HandlerGetDiamond();
            EventCenter.Trigger("bag_item_buy", msg.code);
        }

        /// <summary>
        /// Success needs both code 0 and the player's own user id. Anything else, including a reply
        /// for another user, shows the error tip for two seconds.
        /// </summary>
        void OnMsgUseCard(object obj)
        {
            MsgBagCardUse msg = (MsgBagCardUse)obj;
            if( msg.userId == Me.userId && msg.code == 0)
            {
                MessageBox.Inst.Show("兑换申请成功发送，话费会在3个工作日内充到您填写的手机号码上，请您耐心等待，谢谢'");
            }
            else
            {
                MessageTip.Inst.Show("兑换出错，如有疑问请联系客服", 2);
            }
        }
        /// <summary>
        /// Each got_list entry is an item name whose first six characters are dropped and the rest
        /// parsed as the id. A name like "item:13106" gives 3106. Each entry is shown with count 1,
        /// so repeated names appear as separate rewards.
        /// </summary>
        public void OnMsgItemOpenRandom(object obj)
        {
            List<MsgGiftItem> msgGiftItems = new List<MsgGiftItem>();
            JArray gotList = (JArray)((JObject)obj)["result"]["got_list"];
            for(int i = 0; i < gotList.Count; i += 1)
            {
                string itemName = (string)gotList[i];
                MsgGiftItem item = new MsgGiftItem(int.Parse(itemName.Substring(6, itemName.Length - 6)), 1);
                msgGiftItems.Add(item);
            }
            GameReward.Inst.ShowReward(msgGiftItems);
        }

        public void OnMsgPresent(object obj)
        {
            var result = (JObject)obj;
            var datainfo = (JObject)result.GetValue("result");
            int reason = (int)datainfo.GetValue("reason");
        }

        /// <summary>
        /// Reason 0 puts the spar amount into the success text. Any other reason shows the shortage
        /// text.
        /// </summary>
        public void OnMsgCrystalResolve(object msgObj)
        {
            MsgCrystalResolve msg = (MsgCrystalResolve)msgObj;
            if (msg.reason == 0)
            {
                MessageBox.Inst.Show(string.Format(Config.Str("string_chenggongfenjiehuodeyuanjingshi"), msg.spar));
            }
            else
            {
                MessageBox.Inst.Show(Config.Str("string_shuijingbuzu3"));
            }
        }

        /// <summary>
        /// Reads result.code. Code 0 reads result.gain.chip and shows it as item 101, the id
        /// GetItemIdInClient gives chip. Codes 1 to 3 show a localized error, and other codes do
        /// nothing.
        /// </summary>
        public void OnMsgItemFishRecycle(object msg)
        {
            var result = (JObject)msg;
            var datainfo = (JObject)result.GetValue("result");
            int code = (int)datainfo.GetValue("code");
            int chipToAdd = 0;
            string tipinfo = "";
            switch (code)
            {
                case 0:
                    tipinfo = "出售成功!";
                    chipToAdd = (int)((JObject)datainfo.GetValue("gain")).GetValue("chip");
                    MsgGiftItem item = new MsgGiftItem(101, chipToAdd);
                    GameReward.Inst.ShowReward(new List<MsgGiftItem>() { item });
                    break;
                    
                case 1:
                    tipinfo = "string_daojushuliangbuzu";
                    MessageBox.Inst.Show(Config.Str(tipinfo));
                    break;
                    
                case 2:
                    tipinfo = "string_daojubucunzai";
                    MessageBox.Inst.Show(Config.Str(tipinfo)); 
                    break;
                    
                case 3:
                    tipinfo = "string_feihuishoudaoju";     
                    MessageBox.Inst.Show(Config.Str(tipinfo));
                    break;            
            }
        }

        /// <summary>
        /// On success the bag is requested again before the box appears, so the item list refreshes
        /// behind it.
        /// </summary>
        private void OnSyntheticBomb(object msg)
        {
            var result = (JObject)msg;
            var datainfo = (JObject)result.GetValue("result");
            int reason = (int)datainfo.GetValue("code");
            if (reason == 0)
            {
                NetSender.BagInfo();
                MessageBox.Inst.Show(Config.Str("string_hechengchenggong"));
            } 
            else
            {
                MessageBox.Inst.Show(Config.Str("string_hechengchaojihedanshibai")); 
            }
        }   
        
        /// <summary>
        /// Reads result.ret.code from the raw JSON. Only success shows a message.
        /// </summary>
        private void OnSyntheticArtifact(object msg)
        {
            var result = (JObject)msg;
            var jcode = (JObject)result["result"]["ret"];
            int code = (int)jcode["code"];
            if (code == 0)
            {
                MessageBox.Inst.Show(Config.Str("string_zhongyuhechengleshenqi"));
            }
        }
        
        /// <summary>
        /// Handles only a successful reply with game id 9999 and action user_laser_box. Chip maps
        /// to 101 and diamond to 102; any other name is split on ":1" and the second piece parsed,
        /// so "item:13106" gives 3106. The bag is requested again after the rewards show.
        /// </summary>
        private void OnMsgUserLaserBox(object msg)
        {
            MsgUserLaserBox tMsg = (MsgUserLaserBox)msg;
            if (tMsg.code == 0)
            {
                if (tMsg.gameId == 9999 && tMsg.action == "user_laser_box")
                {
                    List<MsgGiftItem> giftList = new List<MsgGiftItem>();
                    for (int i = 0; i < tMsg.reward.Count; i++)
                    {
                        MsgUserLaserBox.Rewards reward = tMsg.reward[i];
                        int count = reward.count;
                        MsgGiftItem gift = null;
                        if (reward.name.Equals("user:chip"))
                        {
                            gift = new MsgGiftItem(101, count);
                        }
                        else if (reward.name.Equals("user:diamond"))
                        {
                            gift = new MsgGiftItem(102, count);
                        }
                        else
                        {
                            gift = new MsgGiftItem(int.Parse(reward.name.Split(new string[] { ":1" }, StringSplitOptions.None)[1]), count);
                        }
                        giftList.Add(gift);
                    }
                    GameReward.Inst.ShowReward(giftList);
                    NetSender.BagInfo();
                }
            }
        }

        /// <summary>
        /// Handles only the player's own replies. Success marks the rare gun as owned in
        /// rareGunDict with value 1, whether or not the key was already there. Codes 1 to 4 show a
        /// localized reason, and code 1 picks its text by gun id 109 or 110.
        /// </summary>
        private void OnMsgNewBattreryLevelUp(object obj)
        {
            MsgNewBattreryLevelUp msg = (MsgNewBattreryLevelUp)obj;
            if(msg.userId == Me.userId)
            {
                if(msg.code == 0)
                {
                    MessageBox.Inst.Show(Config.Str("string_chenggongshengjiepaotai"));
                    if (!Weapon.rareGunDict.ContainsKey(msg.rareGunId.ToString()))
                    {
                        Weapon.rareGunDict.Add(msg.rareGunId.ToString(), 1);

                    }
                    else
                    {
                        Weapon.rareGunDict[msg.rareGunId.ToString()] = 1;
                    }
                }
                else if(msg.code == 1)
                {
                    string reasonStr = "";
                    if (msg.rareGunId == 109)
                    {
                        reasonStr = "string_xianjiesuoshouhuzhe";
                    }
                    else if (msg.rareGunId == 110)
                    {
                        reasonStr = "string_xianjiesuodahuangfeng";
                    }
                    MessageBox.Inst.Show(Config.Str(reasonStr));
                }
                else if(msg.code == 2)
                {
                    MessageBox.Inst.Show(Config.Str("string_paotaizuidaojie"));
                }
                else if(msg.code == 3)
                {
                    MessageBox.Inst.Show(Config.Str("string_fuwuqipeizhicuowu"));
                }
                else if(msg.code == 4)
                {
                    MessageBox.Inst.Show(Config.Str("string_shengjidaojushuliangbuzu"));
                }
            }
        }
        
        /// <summary>
        /// Reads result.code. Code 0 is success; any other code is reported as already unlocked.
        /// </summary>
        private void OnMsgUseWingBox(object obj)
        {
            var result = (JObject)obj;
            var datainfo = (JObject)result.GetValue("result");
            int reason = (int)datainfo.GetValue("code");

            if (reason == 0)
            {
                MessageBox.Inst.Show(Config.Str("string_chenggongshiyongchibanglihe"));
            }
            else
            {
                MessageBox.Inst.Show(Config.Str("string_yijiesuogaidaoju"));
            }
        }
        #endregion

        #region InitBenefit 金币补贴

        /// <summary>
        /// Besides the server messages, listens for the local gold_info_change event so that
        /// Benefit can react once gold comes back.
        /// </summary>
        public void InitBenefit()
        {
            NetCenter.Listen("bkrpt", OnMsgBankRupt);

            NetCenter.Listen("fish_benefits_useup", OnMsgBankRuptUseUp);
            NetCenter.Listen("fish_benefits_countdown", OnMsgBankRuptCountDown);
            NetCenter.Listen("fish_benefits_yesterday_send", OnMsgBankRuptYesterday);
            NetCenter.Listen("fish_benefits_get", OnMsgBankRuptGet);
            NetCenter.Listen("fish_benefits_timesLeft", OnMsgBankRuptTimeLeft);


            EventCenter.Listen("gold_info_change", OnEvtGoldChange);
        }

        /// <summary>
        /// Sent for any seat. For the own seat the bankrupt flag is set and gold forced to 0 before
        /// the event, so listeners already see a zero balance.
        /// </summary>
        void OnMsgBankRupt(object msg)
        {
            MsgBankRupt tMsg = (MsgBankRupt)msg;

            var player = Game.players.Get(tMsg.seatId);
            if (tMsg.seatId == Game.seatId)
            {
                Benefit.isBankrupt = true;
                Me.SetGold(0);
            }

            EventCenter.Trigger("bankrupt", tMsg.seatId);
        }

        /// <summary>
        /// These benefit handlers only cast the message and hand it to Benefit.inst, where the
        /// rules live.
        /// </summary>
        void OnMsgBankRuptUseUp(object msg)
        {
            MsgBenefitsUseUp tMsg = (MsgBenefitsUseUp)msg;

            Benefit.inst.HandleBenefitUseUpMsg(tMsg);
        }

        void OnMsgBankRuptCountDown(object msg)
        {
            MsgBenefitsCountDown tMsg = (MsgBenefitsCountDown)msg;

            Benefit.inst.HandleBenefitCountDownMsg(tMsg);
        }
        void OnMsgBankRuptYesterday(object msg)
        {
            MsgBenefitsYesterday tMsg = (MsgBenefitsYesterday)msg;

            Benefit.inst.HandleBenefitYestodayMsg(tMsg);
        }
        void OnMsgBankRuptGet(object msg)
        {
            MsgBenefitsGet tMsg = (MsgBenefitsGet)msg;

            Benefit.inst.HandleBenefitGetMsg(tMsg);
        }
        void OnMsgBankRuptTimeLeft(object msg)
        {
            MsgBenefitsLeftTime tMsg = (MsgBenefitsLeftTime)msg;

            Benefit.inst.HandleBenefitTimesLeftMsg(tMsg);
        }
        //再次领取破产补贴监听
        private void OnEvtGoldChange(params object[] arr)
        {
            // arr[0] is the user id, parsed from its text form as a long. Benefit is told only
            // when it is the player's own id and gold is above 0; a zero balance leaves the
            // bankrupt state as it is.
            long userId = long.Parse(arr[0].ToString());

            if (userId == Me.userId && Me.HandlerGetGold() > 0)
            {
                Benefit.inst.SetGoldInfoChange();
            }
        }
        #endregion

        #region Competition
        public void InitCompetition()
        {
            NetCenter.Listen("cmp_rank_competition_drop_info", OnMSgCompetitionDrop);
        }
        /// <summary>
        /// Passes the fish id, count and name on without storing them.
        /// </summary>
        void OnMSgCompetitionDrop(object msg)
        {
            MsgCompetitionDrop tMsg = (MsgCompetitionDrop)msg;
            int id = tMsg.FishId;
            int count = tMsg.Count;
            string name = tMsg.Name;

            EventCenter.Trigger("show_competition_drop", id, count, name);
        }
        #endregion

        #region Corsair

        public void InitCorsair()
        {
            //海盗狩猎攻击返回
            NetCenter.Listen("game_attack_pirate", OnMsgCorsairHuntingAttack);
            //请求地图数据返回
            NetCenter.Listen("game_get_pirate_mission", OnMsgCorsairGetMap);
            //海盗位置移动
            NetCenter.Listen("game_pirate_move", OnMsgCorsairMove);
            //发送大地图次数和状态
            NetCenter.Listen("game_notify_pirate_daily_reward", OnMsgCorsairNotifyDailyReward);
            //领取每日奖励返回
            NetCenter.Listen("game_get_pirate_daily_reward", OnMsgCorsairGetDailyReward);
            //发送可用冰上鱼和免费时间槽
            NetCenter.Listen("game_notify_pirate_info", OnMsgCorsairNotifyItemInfo);
        }

        /// <summary>
        /// A non-zero code is ignored. On a double hit the stored hit value is twice the server's,
        /// so 50 becomes 100. After the event, one unit of item 3559 is taken off the local count.
        /// </summary>
        void OnMsgCorsairHuntingAttack(object obj)
        {
            MsgCorsairHuntingAttack msg = (MsgCorsairHuntingAttack)obj;
            if (msg.code != 0) return;
            
            GameCorsairData.inst.attackType = msg.attackType;
            GameCorsairData.inst.isDouble = msg.isDouble;
            GameCorsairData.inst.hitValue = msg.hitValue + ( (msg.isDouble ? 1 : 0) * msg.hitValue);
            GameCorsairData.inst.leftBlood = msg.leftBlood;
            GameCorsairData.inst.rewardItems = msg.items;

            EventCenter.Trigger("corsair_hunting_attack");
            HandlerPlayerProperty.inst.SubtractItem(3559, 1);

        }

        /// <summary>
        /// The map fields always update. The pirate fields update only when a pirate is present.
        /// When it is over, only the over flag is set; otherwise blood, timing, hits, type, round
        /// and rewards are stored, with remaining blood equal to total minus hurt (1000 - 250 =
        /// 750).
        /// </summary>
        void OnMsgCorsairGetMap(object obj)
        {
            MsgCorsairMap msg = (MsgCorsairMap)obj;

            GameCorsairData.inst.level = msg.level;
            GameCorsairData.inst.mission = msg.mission;
            GameCorsairData.inst.pos = msg.pos;
            GameCorsairData.inst.score = msg.score;
            GameCorsairData.inst.map = msg.nodes;
            GameCorsairData.inst.totalGain = msg.totalGain;
            GameCorsairData.inst.levelGains = msg.levelGains;
            GameCorsairData.inst.leftSeconds = msg.leftSeconds;

            if (msg.isPirate)
            {
                if (msg.isOver)
                {
                    GameCorsairData.inst.isOver = msg.isOver;
                }
                else
                {
                    GameCorsairData.inst.isOver = msg.isOver;
                    GameCorsairData.inst.totalBlood = msg.totalBlood;
                    GameCorsairData.inst.leftBlood = msg.totalBlood - msg.hurt;
                    GameCorsairData.inst.startTs = msg.startTs;
                    GameCorsairData.inst.huntingLeftSeconds = msg.huntingLeftSeconds;
                    GameCorsairData.inst.hitTimes = msg.hitTimes;
                    GameCorsairData.inst.type = msg.type;
                    GameCorsairData.inst.round = msg.round;
                    GameCorsairData.inst.pirateRewardItems = msg.pirateItems;
                }
            }
            EventCenter.Trigger("corsair_update_map");
        }
        /// <summary>
        /// Fails quietly on a non-zero code. The old position is copied to prePos before pos moves
        /// to nextPos, so the view can animate from one to the other. Pirate fields update only
        /// when a pirate is met.
        /// </summary>
        void OnMsgCorsairMove(object obj)
        {
            MsgCorsairMove msg = (MsgCorsairMove)obj;
            if (msg.code != 0) return;

            GameCorsairData.inst.moveType = msg.moveType;
            GameCorsairData.inst.prePos = GameCorsairData.inst.pos;
            GameCorsairData.inst.nextPos = msg.nextPos;
            GameCorsairData.inst.pos = msg.nextPos;
            GameCorsairData.inst.rewardItems = msg.items;
            // The server direction (x, y) is stored turned a quarter turn clockwise as (y, -x);
            // (1, 0) becomes (0, -1).
            GameCorsairData.inst.dir = new Vector2(msg.dirY,-msg.dirX);
            GameCorsairData.inst.rewardItems = msg.items;
            if (msg.isPirate)
            {
                GameCorsairData.inst.totalBlood = msg.totalBlood;
                GameCorsairData.inst.leftBlood = msg.totalBlood - msg.hurt;
                GameCorsairData.inst.startTs = msg.startTs;
                GameCorsairData.inst.huntingLeftSeconds = msg.leftSeconds;
                GameCorsairData.inst.hitTimes = msg.hitTimes;
                GameCorsairData.inst.type = msg.type;
                GameCorsairData.inst.round = msg.round;
                GameCorsairData.inst.isOver = msg.isOver;
                GameCorsairData.inst.pirateRewardItems = msg.pirateItems;
            }
            EventCenter.Trigger("corsair_move");
            // Move type 3 takes no item; every other move type takes one unit of item 3559 from
            // the local count.
            if(msg.moveType != 3)
                HandlerPlayerProperty.inst.SubtractItem(3559, 1);
        }

        /// <summary>
        /// Stores only the first daily reward item, so the server list must not be empty.
        /// </summary>
        void OnMsgCorsairNotifyDailyReward(object obj)
        {
            MsgCorsairNotifyDailyReward msg = (MsgCorsairNotifyDailyReward)obj;
            GameCorsairData.inst.dailyRewardDayUseCount = msg.dayUseCount;
            GameCorsairData.inst.dailyRewardTotalCount = msg.totalCount;
            GameCorsairData.inst.alreadyGet = msg.recvFlag;
            GameCorsairData.inst.dailyRewardLeftSeconds = msg.leftSeconds;
            GameCorsairData.inst.dailyRewardItem = msg.items[0];
            EventCenter.Trigger("corsair_notify_daily_reward");
        }

        /// <summary>
        /// After success the reward is marked as taken locally, so the view does not need a new
        /// notify message.
        /// </summary>
        void OnMsgCorsairGetDailyReward(object obj)
        {
            MsgCorsairGetDailyReward msg = (MsgCorsairGetDailyReward)obj;
            if (msg.code != 0) return;
            GameCorsairData.inst.rewardItems = msg.items;
            GameCorsairData.inst.alreadyGet = true;

            EventCenter.Trigger("corsair_get_daily_reward");
        }

        /// <summary>
        /// isGetItem simply follows isGetReward, true or false.
        /// </summary>
        void OnMsgCorsairNotifyItemInfo(object obj)
        {
            MsgCorsairNotifyItem msg = (MsgCorsairNotifyItem)obj;

            GameCorsairData.inst.itemCount = msg.itemCount;
            GameCorsairData.inst.fishId = msg.fishId;
            GameCorsairData.inst.isShowTip = msg.isShowTip;
            GameCorsairData.inst.itemTotalCount = msg.itemTotalCount;
            if (msg.isGetReward)
                GameCorsairData.inst.isGetItem = true;
            else
                GameCorsairData.inst.isGetItem = false;
            EventCenter.Trigger("corsair_notify_info");
        }
        #endregion
        #region ActivityMoming 礼金
        /// <summary>
        /// The bankrupt gift and its lottery arrive on both the game and the table_call2 channel,
        /// and each pair shares one handler.
        /// </summary>
        public void InitDole()
        {
            NetCenter.Listen("game_discount_gift_bkrpt", OnMsgDoleUpdate);
            NetCenter.Listen("game_discount_gift_lottery", OnMsgDoleLottery);
            NetCenter.Listen("table_call2_discount_gift_bkrpt", OnMsgDoleUpdate);
            NetCenter.Listen("table_call2_discount_gift_lottery", OnMsgDoleLottery);
            NetCenter.Listen("game_dgb_get_lottery_indexs", OnMsgDoleReel);

        }
        /// <summary>
        /// With a pending lottery, gift1 is preferred and gift2 is used only when gift1 is null,
        /// then the win popup loads. Otherwise a positive showType opens the main popup in the
        /// lobby or asks the game scene to show it. In any other scene the value is saved for
        /// later, and the first non-zero saved value is kept.
        /// </summary>
        private void OnMsgDoleUpdate(object obj)
        {
            MsgDoleUpdate tMsg = (MsgDoleUpdate)obj;
            DoleData.inst.info = tMsg;
            if (tMsg.needLottery)
            {
                if (DoleData.inst.info.gift1 != null)
                {
                    DoleData.inst.buyGift = DoleData.inst.info.gift1;
                }
                else
                {
                    DoleData.inst.buyGift = DoleData.inst.info.gift2;
                }
                UIPopup.Load("ui_dole", "dole_win");
            }
            else if (tMsg.showType > 0)
            {
                if (Global.currentScene == "lobby")
                {
                    UIPopup.Load("ui_dole", "dole_main", true);
                }
                else if (Global.currentScene == "game")
                {
                    EventCenter.Trigger("ZHENZHU_SHOW_ROLEMAIN");
                }
                else
                {
                    if (DoleData.inst.showType == 0)
                    {
                        DoleData.inst.showType = tMsg.showType;
                    }
                }

            }
            EventCenter.Trigger("dole_update");
        }

        /// <summary>
        /// The win is stored and announced first. The item text is shown only when the added count
        /// is above zero.
        /// </summary>
        private void OnMsgDoleLottery(object obj)
        {
            MsgDoleLottery tMsg = (MsgDoleLottery)obj;
            DoleData.inst.win = tMsg;
            EventCenter.Trigger("dole_win");
            if (DoleData.inst.win.addItemCount > 0)
            {
                MessageBox.Inst.Show(string.Format(Config.Str("string_gongxinihuode"), DoleData.inst.win.addItemCount, DoleData.inst.win.addItemName));
            }
        }

        /// <summary>
        /// Only stores the reel indexes; views read them when the lottery plays.
        /// </summary>
        private void OnMsgDoleReel(object obj)
        {
            MsgDoleReel tMsg = (MsgDoleReel)obj;
            DoleData.inst.reels = tMsg;
        }
        #endregion

        #region Equipment
        public void InitEquipment()
        {
            NetCenter.Listen("game_get_cannon_list", OnMsgGetCannonList);
            NetCenter.Listen("game_raise_cannon", OnMsgUpgradeCannon);
        }

        /// <summary>
        /// Every configured cannon is marked from the server map. Listed ones are unlocked at their
        /// server level; the others are locked at level 1. The config objects are changed in place,
        /// so later Config lookups return the new state.
        /// </summary>
        void OnMsgGetCannonList(object obj)
        {
            MsgGetCannonList msg = (MsgGetCannonList)obj;

            Weapon.inst.gunCrgId = msg.cannonId;

            List<Config.Cannon> configList = Config.GetCannons();
            for (int i = 0, length = configList.Count; i < length; i++)
            {
                Config.Cannon config = configList[i];
                config.unlocked = (msg.cannons.ContainsKey(config.cannonId));
                config.curLevel = config.unlocked ? msg.cannons[config.cannonId] : 1;
            }
        }

        /// <summary>
        /// On failure a box is shown and nothing changes. On success the level of the matching
        /// config is set and evt_upgrade_cannon fires; the success box appears even if the cannon
        /// id has no config.
        /// </summary>
        void OnMsgUpgradeCannon(object obj)
        {
            MsgUpgradeCannon msg = (MsgUpgradeCannon)obj;
            if (msg.code != 0)
            {
                MessageBox.Inst.Show(Config.Str("string_shengjieshibai"));
                return;
            }

            Config.Cannon config = Config.GetCannon(msg.cannonId);
            if (config != null)
            {
                config.curLevel = msg.level;
                EventCenter.Trigger("evt_upgrade_cannon");
            }
            MessageBox.Inst.Show(string.Format(Config.Str("string_shengjiechenggong"),msg.level));
        }
        #endregion

        #region FlapFace 通告
        public void InitFlapFace()
        {
            NetCenter.Listen("game_flap_your_face", OnMsgFlapFaceInfo);
        }

        /// <summary>
        /// Reads result.state as the flag and counts result.notice_list. evt_notice_init fires only
        /// the first time this arrives while isInitFlap is set, and clearing the flag stops it
        /// firing again.
        /// </summary>
        void OnMsgFlapFaceInfo(object _obj)
        {
            var result = (JObject)_obj;
            var data = (JObject)result.GetValue("result");

            NoticeFlapData.inst.needFlapFace = (bool)data.GetValue("state");
            var list = (JArray)data.GetValue("notice_list");
            NoticeFlapData.inst.noticeCount = list.Count;

            if (NoticeFlapData.inst.isInitFlap)
            {
                NoticeFlapData.inst.isInitFlap = false;
                EventCenter.Trigger("evt_notice_init");
            }
        }
        #endregion

        #region InitFmod 声音相关

        /// <summary>
        /// Audio must be set up before the saved volumes are applied, because InitVolume calls into
        /// it.
        /// </summary>
        public void InitFmod()
        {
            Audio.InitAudio();
            InitVolume();

            EventCenter.Listen("FMOD_STOP_ALLEFFECT", OnStopAllEffect);
        }

        /// <summary>
        /// Both volumes default to 1 when nothing has been saved under their keys.
        /// </summary>
        private void InitVolume()
        {
            float musicvolume = PlayerPrefs.GetFloat("music_volume", 1);
            float effectvolume = PlayerPrefs.GetFloat("effect_volume", 1);
            Audio.SetMusicVolume(musicvolume);
            Audio.SetEffectVolume(effectvolume);
        }

        private void OnStopAllEffect(params object[] arr)
        {
            Audio.StopEffect();
        }
        #endregion

        #region InitHandlerForceGuide 新手
        public void InitHandlerForceGuide()
        {
            NetCenter.Listen("game_commit_user_guide_mission", OnMsgCommitGuideMission);
        }

        /// <summary>
        /// Replies for other users are ignored. A next mission id of 0 also resets guideStepId to 0
        /// before SetGuideStep; a non-zero id goes straight to SetGuideStep.
        /// </summary>
        void OnMsgCommitGuideMission(object obj)
        {
            MsgGuideStep msg = (MsgGuideStep)obj;
            if (msg.userId != Me.userId)
            {
                return;
            }
            if (msg.next_mission_id == 0)
            {
                GuideManager.inst.guideStepId = 0;
                GuideManager.inst.SetGuideStep(msg.next_mission_id);

            }
            else
            {
                GuideManager.inst.SetGuideStep(msg.next_mission_id);
            }

        }
        #endregion

        #region InitGame 进程
        public void InitGame()
        {
            NetCenter.Listen("quick_start", OnMsgQuickStart);
            NetCenter.Listen("table_info", OnMsgTableInfo);
            NetCenter.Listen("game_fish_sync", OnMsgFishSync);
            NetCenter.Listen("sit", OnMsgPlayerEnter);
            NetCenter.Listen("leave", OnMsgPlayerLeave);
            NetCenter.Listen("lvup", OnMsgLevelUp);
            NetCenter.Listen("gup", OnMsgWeaponUpgrade);
            NetCenter.Listen("lottery_task", OnMsgLotteryTask);
            NetCenter.Listen("dragonKing_bossStart", OnMsgDragonKingBossStart);
            NetCenter.Listen("dragonKing_ballSkillEffect", OnMsgDragonKingSkillEffect);
            NetCenter.Listen("dragonKing_dizzy", OnMsgDragonKingBossDizzy);
            NetCenter.Listen("dragonKing_dizzyRecover", OnMsgDragonKingDizzyRecover);
            NetCenter.Listen("dragonKing_bossEnd", OnMsgDragonKingBossEnd);
            NetCenter.Listen("table_chat", OnMsgReciveEmoji);
            NetCenter.Listen("table_smile", OnMsgReciveInteractive);
        }
        /// <summary>
        /// A non-zero reason releases the game and returns to the lobby. Success needs no action
        /// here, because table_info follows.
        /// </summary>
        void OnMsgQuickStart(object obj)
        {
            MsgQuickStart msg = (MsgQuickStart)obj;
            if (msg.reason != 0)
            {
                Game.Release();
                SceneLoading.LoadScene("lobby", "lobby");
            }
        }
        /// <summary>
        /// Server time is set before Game.Init, so anything Init reads from Utils already uses the
        /// table's clock. Property events left from an earlier table are cleared afterwards, and
        /// only then is table_info fired.
        /// </summary>
        void OnMsgTableInfo(object obj)
        {
            MsgTableInfo msg = (MsgTableInfo)obj;
            Utils.SetServerTime(msg.nowServerTime, msg.tStartTime);
            Game.Init(msg);

            HandlerPlayerProperty.inst.ClearEvtList();

            EventCenter.Trigger("table_info");
        }
        void OnMsgFishSync(object obj)
        {
            MsgFishSync msg = (MsgFishSync)obj;

            // The local server clock is in milliseconds; it is scaled to seconds and compared with
            // the sync time. Only a gap above 5 seconds resets the clock and resyncs fish in both
            // the manager and the view. Local 1000.0 s against 1007 gives 7 and resyncs; 1003 does
            // not.
            float diff = Mathf.Abs((float)(Utils.GetServerNowTime() * 0.001 - msg.nowServerTime));
            if (diff > 5)
            {
                UnityEngine.Debug.LogWarningFormat("Sync Time Diff:{0}", diff);
                // The gap is also reported as BI event 120201 before anything is corrected.
                BI.Inst.ReportBi(120201, new object[] { "diff", diff.ToString() });
                Utils.SetServerTime(msg.nowServerTime);
                Game.fishManager.SyncFish(msg);
                GameView.inst.SyncFish(msg);
            }
        }

        void OnMsgPlayerEnter(object obj)
        {
            MsgSit msg = (MsgSit)obj;
            PlayerInfo player = Game.players.PlayerEnter(msg);
            EventCenter.Trigger("player_enter", player);
        }
        /// <summary>
        /// Ignored outside a table. On a forced leave of the player, sound effects stop and the
        /// game is released; the scene then goes to the game if autoQuickStart was set, clearing it
        /// so this happens once, or else to the lobby. Any other leave removes that seat's bullets,
        /// drops the player and tells the views.
        /// </summary>
        void OnMsgPlayerLeave(object obj)
        {
            if (!Game.playing) return;

            MsgLeave msg = (MsgLeave)obj;
            if (msg.userId == Me.userId && msg.isForce)
            {
                EventCenter.Trigger("FMOD_STOP_ALLEFFECT");
                Game.Release();
                if (RoomList.inst.autoQuickStart)
                {
                    RoomList.inst.autoQuickStart = false;
                    SceneLoading.LoadScene("game", "game");
                }
                else
                {
                    SceneLoading.LoadScene("lobby", "lobby");
                }
            }
            else
            {
                GameView.inst.BulletDie(msg.seatId, 0);
                if (Game.players != null)
                {
                    Game.players.PlayerLeave(msg);
                }
                EventCenter.Trigger("player_leave", msg.userId, msg.seatId);
            }
        }

        /// <summary>
        /// An own level-up updates Me and passes the gains on. For other players only the level
        /// changes, and only if they are at the table.
        /// </summary>
        void OnMsgLevelUp(object obj)
        {
            MsgLevelUp msg = (MsgLevelUp)obj;
            if (msg.userId == Me.userId)
            {
                Me.level = msg.uLv;

                EventCenter.Trigger("lvup_old", msg.uLv, msg.gain.chip, msg.gain.dmd, msg.gain.items);
            }
            else if (Game.players != null)
            {
                var player = Game.players.Get(msg.userId);
                if (player != null) player.level = msg.uLv;
            }
        }

        /// <summary>
        /// Failures and unknown seats are ignored. For the own player the weapon id is stored,
        /// diamonds and gold are adjusted, and the new weapon's multiple is reported to the SDK.
        /// Config.GetWeapon must have an entry for the new id.
        /// </summary>
        void OnMsgWeaponUpgrade(object msg)
        {
            MsgWeaponUpgrade tMsg = (MsgWeaponUpgrade)msg;

            if (tMsg.reason != 0) return;
            var seatId = tMsg.seatId;
            var player = Game.players.Get(seatId);
            if (player == null) return;
            if (player.userId == Me.userId)
            {
                Me.weaponId = tMsg.gLv;
                //消耗
                HandlerPlayerProperty.inst.SubtractDiamond(tMsg.consume.dmd);
                HandlerPlayerProperty.inst.AddGold(tMsg.gain.chip);
                if (Me.weaponId == 2136)
                {
                    Weapon.inst.isShowForgeGuide = true;
                }
                // The weapons that unlock the next room (UnlockFishRoomBox.Init).
                if (Me.weaponId == 2114 || Me.weaponId == 2127 || Me.weaponId == 2134)
                    UIPopup.Load<UnlockFishRoomBox>("ui_game", "unlock_fish_room_box", true)?.Init(Me.weaponId);
                int gunVal = 1;
                gunVal = Config.GetWeapon(Me.weaponId).multiple;
                Framework4Unity.Instance.sdkInterface.ReportGunUp(gunVal);

            }
            // Both the max and the current weapon of that seat move to the new level, for any
            // player.
            player.maxWeapon.Change(tMsg.gLv);
            player.curWeapon.Change(tMsg.gLv);

            EventCenter.Trigger("weapon_upgrade", seatId, tMsg.gLv, tMsg.gain.chip);
            EventCenter.Trigger("multiple_changed", seatId, player.curWeapon.multiple, false);

            // The own player on cannon 1 whose max weapon becomes 2114 is switched to cannon 2,
            // both locally and through a request to the server.
            if (player.cannonId == 1 && player.maxWeapon.weaponId == 2114 && player.userId == Me.userId)
            {
                player.cannonId = 2;
                NetSender.ChangeWeapon(2);
            }
        }

        /// <summary>
        /// Only reason 0 is handled. The own result goes to lottery_result with the full reward;
        /// other players' results go to a tip with only level and prize.
        /// </summary>
        void OnMsgLotteryTask(object obj)
        {
            MsgLotteryTask tMsg = (MsgLotteryTask)obj;
            if (tMsg.reason == 0)
            {
                if (tMsg.userId == Me.userId)
                {
                    EventCenter.Trigger("lottery_result", tMsg.seatId, tMsg.reward, tMsg.userId);
                }
                else
                {
                    EventCenter.Trigger("evt_lottery_tip", tMsg.seatId, tMsg.reward.level, tMsg.reward.prize);
                }
            }
        }

        void OnMsgDragonKingBossStart(object obj)
        {
        }

        void OnMsgDragonKingSkillEffect(object obj)
        {
            MsgDragonKingBall msg = (MsgDragonKingBall)obj;
        }

        void OnMsgDragonKingBossDizzy(object obj)
        {
        }

        void OnMsgDragonKingDizzyRecover(object obj)
        {
        }

        void OnMsgDragonKingBossEnd(object obj)
        {
            MsgDragonKingEnd msg = (MsgDragonKingEnd)obj;
        }

        void OnMsgReciveEmoji(object obj)
        {
            MsgTableChat msg = (MsgTableChat)obj;
            EventCenter.Trigger("table_chat", msg);
        }

        /// <summary>
        /// A non-zero code shows the server's text key as a skill tip. On success the sender pays
        /// locally: smile ids above 11302 cost 12000 and the rest 3000, so 11303 costs 12000 and
        /// 11302 costs 3000. Only the sender's own seat is charged here.
        /// </summary>
        void OnMsgReciveInteractive(object obj)
        {
            MsgTableSmile msg = (MsgTableSmile)obj;
            if (msg.code != 0)
            {
                string tip = Config.Str(msg.str);
                MessageTip2.Inst.Show(tip, MessageTip2.MessageTypes.skill);
            }
            else
            {
                EventCenter.Trigger("table_smile", msg.seatId, msg.toSeatId, msg.smileId);

                int chipNum;
                if (msg.smileId > 11302) chipNum = 12000;
                else chipNum = 3000;
                if (msg.seatId == Game.seatId)
                    HandlerPlayerProperty.inst.SubtractGold(chipNum);
            }
        }
        #endregion

        #region InitGodOfWealth
        public void InitGodOfWealth()
        {
            NetCenter.Listen("fortune_boss_update", MsgFortuneBossValue);
        }

        /// <summary>
        /// Stores the boss values in this object's fields and sends level, value and maximum on.
        /// </summary>
        private void MsgFortuneBossValue(object obj)
        {
            MsgFortuneBoss msg = (MsgFortuneBoss)obj;
            goldOfWealthValue = msg.value;
            goldOfWealthType = msg.type;
            goldOfWealthLevel = msg.level;
            maxValue = msg.maxValue;

            EventCenter.Trigger("god_of_wealth_up", goldOfWealthLevel, goldOfWealthValue, maxValue);
        }
        #endregion

        #region GoldenPig
        public void InitGoldenPig()
        {
            NetCenter.Listen("goldenPigInfo", OnMsgGoldenPigInfo);
            NetCenter.Listen("game_gold_pig_start", OnMsgGameGoldPigStart);
            NetCenter.Listen("game_gold_pig_end", OnMsgGameGoldPigEnd);
            NetCenter.Listen("game_co_lottery_pool", OnMsgGoldPigLotteryPool);//奖池更改
            NetCenter.Listen("game_golden_pig_kill_reward", OnMsgGameGoldPigKillReward);
            NetCenter.Listen("game_get_golden_pig_lottery_record", OnMsgGoldenPigRecord);
        }
        /// <summary>
        /// Golden pig handlers hand the message to GoldenPig.inst and then fire the event its views
        /// wait for.
        /// </summary>
        private void OnMsgGoldenPigInfo(object obj)
        {
            MsgPigBossInfo msg = (MsgPigBossInfo)obj;
            GoldenPig.inst.OnGoldPigInfo(msg);
        }
        private void OnMsgGameGoldPigStart(object obj)
        {
            MsgPigBossStart msg = (MsgPigBossStart)obj;
            GoldenPig.inst.OnGoldPigStart(msg);
            EventCenter.Trigger("game_pig_ready");
        }
        private void OnMsgGameGoldPigEnd(object obj)
        {
            GoldenPig.inst.OnGoldPigEnd();
            EventCenter.Trigger("pig_hide_title");
        }
        private void OnMsgGoldPigLotteryPool(object obj)
        {
            MsgGameCoLotteryPool msg = (MsgGameCoLotteryPool)obj;
            GoldenPig.inst.OnGoldPigLotteryPool(msg);
            EventCenter.Trigger("pig_lottery_pool");
        }

        /// <summary>
        /// Only success is handled. For the own seat the chip reward is registered through
        /// RegisterPropertyEvent and the returned id kept in goldPigEvtId; for any other seat the
        /// id is reset to 0.
        /// </summary>
        private void OnMsgGameGoldPigKillReward(object obj)
        {
            MsgPigBossKillReward msg = (MsgPigBossKillReward)obj;
            if (msg.code != 0)
            {
                return;
            }
            GoldenPig.inst.OnGoldPigSlot(msg);
            EventCenter.Trigger("pig_hide_title");
            if (msg.seatId == Game.seatId)
            {
                GoldenPig.inst.goldPigEvtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(20, msg.rewardChip, 101);
            }
            else GoldenPig.inst.goldPigEvtId = 0;
        }
        private void OnMsgGoldenPigRecord(object obj)
        {
            MsgAuPigBossUpdate msg = (MsgAuPigBossUpdate)obj;
            EventCenter.Trigger("golden_pig_record", msg);
        }
        #endregion InitGoldenPig

        #region GrowthGift
        public void InitGrowthGift()
        {
            NetCenter.Listen("growth_gift_info", OnMsgGrowthGiftInfo);
            NetCenter.Listen("growth_gift_buy", OnMsgGrowthGiftBuy);
            NetCenter.Listen("growth_gift_get", OnMsgGrowthGiftGet);
        }

        void OnMsgGrowthGiftInfo(object obj)
        {
            MsgGrowthGiftInfo msg = (MsgGrowthGiftInfo)obj;
            GrowthGiftData.inst.packages = msg.packages;
            GrowthGiftData.inst.finished = msg.finished;
            EventCenter.Trigger("growth_gift_info");
        }

        /// <summary>
        /// After a successful buy the gift info is requested again, and its reply refreshes the
        /// data through growth_gift_info.
        /// </summary>
        void OnMsgGrowthGiftBuy(object obj)
        {
            MsgGrowthGiftInfoBuy msg = (MsgGrowthGiftInfoBuy)obj;
            if (msg.code == 0)
            {
                NetSender.SendFishMsg("growth_gift", "info");
            }
        }

        /// <summary>
        /// Shows the claimed items, then refreshes the same way as after a buy.
        /// </summary>
        void OnMsgGrowthGiftGet(object obj)
        {
            MsgGrowthGiftInfoGet msg = (MsgGrowthGiftInfoGet)obj;
            if (msg.code == 0)
            {
                GameReward.Inst.ShowReward(msg.items);
                NetSender.SendFishMsg("growth_gift", "info");
            }
        }
        #endregion

        #region WeaponPrivilege
        public void InitWeaponPrivilege()
        {
            NetCenter.Listen("game_weapon_privilege", OnMsgWeaponPrivilege);
        }

        void OnMsgWeaponPrivilege(object obj)
        {
            MsgWeaponPrivilege msg = (MsgWeaponPrivilege)obj;
            EventCenter.Trigger("weapon_privilege", msg);
        }
        #endregion

        #region Hatch
        public void InitHatch()
        {
            NetCenter.Listen("egg_collect_get_static_info", OnMsgHatchStaticInfo);
            NetCenter.Listen("egg_collect_get_total_info", OnMsgHatchTotalInfo);
            NetCenter.Listen("egg_collect_unlock_position", OnMsgHatchUnclockPosition);
            NetCenter.Listen("egg_collect_start_hatch", OnMsgHatchStartHatch);
            NetCenter.Listen("egg_collect_get_hatch_rewards", OnMsgHatchGettHatchReward);
            NetCenter.Listen("egg_collect_destroy_position", OnMsgHatchDelPosition);
            NetCenter.Listen("egg_collect_egg_synthesize", OnMsgHatchSynthesize);
            NetCenter.Listen("egg_collect_update_players", OnMsgHatchUpdatePlayers);
        }

        void OnMsgHatchUpdatePlayers(object obj)
        {
            Hatch.Instance.UpdateMysticalEggList((MsgHatchUpdatePlayers)obj);
        }

        /// <summary>
        /// The static hatch config is stored only on code 0. No event fires; views read the tables
        /// when they open.
        /// </summary>
        void OnMsgHatchStaticInfo(object obj)
        {
            MsgStaticHatchInfo msg = (MsgStaticHatchInfo)obj;
            if (msg.code == 0)
            {
                Hatch.Instance.matureInfoDict = msg.matureInfoDict;
                Hatch.Instance.hatchTaskInfoDict = msg.hatchTaskInfoDict;
                Hatch.Instance.unclockHatchPosConfigs = msg.unclockHatchPosConfigs;
                Hatch.Instance.eggTipsDict = msg.eggTipsDict;
                Hatch.Instance.eggDropCount = msg.eggDropTimes;
            }
        }

        /// <summary>
        /// On code 0 the dynamic state is stored and the egg items are rebuilt with UpdateEggItem,
        /// and only then does hatch_total_info fire.
        /// </summary>
        void OnMsgHatchTotalInfo(object obj)
        {
            MsgTotalHatchInfo msg = (MsgTotalHatchInfo)obj;
            if (msg.code == 0)
            {
                Hatch.Instance.matureEggs = msg.matureEggs;
                Hatch.Instance.hatchPits = msg.hatchPits;
                Hatch.Instance.hatchTaskInfos = msg.hatchTaskInfos;
                Hatch.Instance.unclock_num = msg.max_unlock;
                Hatch.Instance.matureEndTime = msg.matureEndTime;
                Hatch.Instance.st = msg.st;
                Hatch.Instance.et = msg.et;
                Hatch.Instance.UpdateEggItem();
                EventCenter.Trigger("hatch_total_info");
            }
        }

        /// <summary>
        /// Any user's successful unlock updates the pits; a failure shows a fixed tip for two
        /// seconds.
        /// </summary>
        void OnMsgHatchUnclockPosition(object obj)
        {
            MsgHatchUnclockPosition msg = (MsgHatchUnclockPosition)obj;
            if (msg.code == 0)
            {
                Hatch.Instance.UpdatePitList(msg);
                EventCenter.Trigger("hatch_unclock_position ");
            }
            else
            {
                MessageTip.Inst.Show("解锁孵化位失败", 2);
            }
        }

        /// <summary>
        /// Start, reward and delete follow one pattern. Only own successful replies update the
        /// pits, close the window and request the total info again, whose reply fires
        /// hatch_total_info.
        /// </summary>
        void OnMsgHatchStartHatch(object obj)
        {
            MsgStartHatch msg = (MsgStartHatch)obj;
            if (msg.code == 0 && msg.userId == Me.userId)
            {
                Hatch.Instance.UpdatePitList(msg);
                Hatch.Instance.isShowWindow = false;
                NetSender.GetHatchTotalInfo();
                EventCenter.Trigger("hatch_on_hatch_start");
            }
        }

        void OnMsgHatchGettHatchReward(object obj)
        {
            MsgGetHatchReawrds msg = (MsgGetHatchReawrds)obj;
            if (msg.code == 0 && msg.userId == Me.userId)
            {
                Hatch.Instance.UpdatePitList(msg);
                EventCenter.Trigger("hatch_get_hatch_reward", msg.position, msg.rewards, msg.egg);
                Hatch.Instance.isShowWindow = false;
                NetSender.GetHatchTotalInfo();

                // The diamond cost is taken off locally only when the hatch was accelerated.
                if (msg.is_accelerate)
                {
                    HandlerPlayerProperty.inst.SubtractDiamond(msg.cost_diamond);
                }
            }
        }

        void OnMsgHatchDelPosition(object obj)
        {
            MsgDelHatchPosition msg = (MsgDelHatchPosition)obj;
            if (msg.code == 0 && msg.userId == Me.userId)
            {
                Hatch.Instance.UpdatePitList(msg);
                Hatch.Instance.isShowWindow = false;
                NetSender.GetHatchTotalInfo();
                EventCenter.Trigger("hatch_on_del_hatch_pos");
            }
        }

        void OnMsgHatchSynthesize(object obj)
        {
            MsgEggSynthesize msg = (MsgEggSynthesize)obj;
            if (msg.code == 0)
            {
                EventCenter.Trigger("hatch_synthesize_success", msg.synthesizeSuccess, msg.get_egg);
            }
        }
        #endregion

        #region Led
        /// <summary>
        /// Every LED message name goes to OnMsgLedDate, which picks the text by the message's
        /// action field.
        /// </summary>
        public void InitLed()
        {
            NetCenter.Listen("game_data", OnMsgGameData);
            NetCenter.Listen("led_prepareGrabEvlp", OnMsgLedDate);
            NetCenter.Listen("led_grabingEvlp", OnMsgLedDate);
            NetCenter.Listen("led_killboss", OnMsgLedDate);
            NetCenter.Listen("led_severRestart", OnMsgLedDate);
            NetCenter.Listen("led_killPhonefareBoss", OnMsgLedDate);
            NetCenter.Listen("led_phonefareBossStart", OnMsgLedDate);
            NetCenter.Listen("led_cmTbMatchAdvNotice", OnMsgLedDate);
            NetCenter.Listen("led_shuihuReward", OnMsgLedDate);
            NetCenter.Listen("led_chineseNewYear", OnMsgLedDate);
            NetCenter.Listen("led_zhounianLed", OnMsgLedDate);
            NetCenter.Listen("led_smallNianComing", OnMsgLedDate);
            NetCenter.Listen("led_fortune_king_led", OnMsgLedDate);

            NetCenter.Listen("led", OnMsgLedDate);
        }
        /// <summary>
        /// Fills the LED scope table with fixed values the first time game data arrives; later
        /// calls change nothing. The message content itself is not read.
        /// </summary>
        void OnMsgGameData(object obj)
        {
            MsgGameData msg = (MsgGameData)obj;
            if (!gameType.ContainsKey("scope"))
            {
                gameType.Add("scope", "hall28");
            }
            if (!gameType.ContainsKey("scope2"))
            {
                gameType.Add("scope2", "hall");
            }
        }

        void OnMsgLedDate(object msg)
        {
            MsgLedData led = (MsgLedData)msg;
            // Until game data has arrived, every LED message is dropped.
            if (!gameType.ContainsKey("scope") || !gameType.ContainsKey("scope2"))
            {
                return;
            }
            // A message passes when its scope equals either of the stored values.
            if (gameType["scope"] != led.scope && gameType["scope2"] != led.scope)
            {
                return;
            }

            string action = led.action;
            switch (action)
            {
                case "grabingEvlp":
                    EventCenter.Trigger("red_led", Config.Str("string_led5"));
                    break;
                case "chineseNewYear":
                    {
                        if (!led.param_s.ContainsKey("name"))
                        {
                            break;
                        }
                        string str_chineseNewYear = Config.Str("string_led15");
                        // Templates mark insertion points with "$$". Replacing them with "|" and
                        // splitting gives the fixed pieces between which values are placed. A
                        // template with one marker splits into two pieces, and the name goes
                        // between piece 0 and piece 1.
                        string[] strArray_ChineseNewYear = str_chineseNewYear.Replace("$$", "|").Split('|');
                        string str_chineseNewYearRun = strArray_ChineseNewYear[0] + (string)led.param_s["name"]  + strArray_ChineseNewYear[1];
                        EventCenter.Trigger("red_led", str_chineseNewYearRun);
                    }
                    break;
                case "prepareGrabEvlp":
                    EventCenter.Trigger("red_led", Config.Str("string_led4"));
                    break;
                case "killboss":
                    {
                        string str1 = Config.Str("string_led1");
                        string[] strArray1 = Config.Str("string_led1_1").Split('|');
                        // Random.Range with int bounds excludes the upper bound, so the index is 0
                        // to 4. The pipe-separated phrase list must have at least five entries.
                        int randomIndex = UnityEngine.Random.Range(0, 5);
                        string this_temp = strArray1[randomIndex];
                        // All of gain, name and fishId must be present or nothing is shown. The
                        // random phrase is picked before this check either way.
                        if ((!led.param_s.ContainsKey("gain")) || (!led.param_s.ContainsKey("name")) || (!led.param_s.ContainsKey("fishId")))
                        {
                            break;
                        }
                        string s1 = (string)led.param_s["name"];
                        var fish = Config.GetFish((int)led.param_s["fishId"]);
                        string str3 = Config.Str(fish.fishName);

                        string[] strArray = str1.Replace("$$", "|").Split('|');

                        string s3 = "";
                        string str4;

                        // Each gain property becomes one formatted piece. Names not listed in the
                        // switch add nothing.
                        foreach (JToken item in (System.Collections.Generic.IEnumerable<JToken>)led.param_s["gain"])
                        {
                            JProperty jProperty = (JProperty)item;
                            string name = jProperty.Name;
                            switch (name)
                            {
                                case "chip":
                                    s3 += string.Format(Config.Str("string_led_jinbi"), (string)jProperty.Value);
                                    break;
                                case "dmd":
                                    s3 += string.Format(Config.Str("string_led_zuanshi"), (string)jProperty.Value);
                                    break;
                                case "item:13106":
                                    s3 += string.Format(Config.Str("string_led_jiguang1"), (string)jProperty.Value);
                                    break;
                                case "item:13107":
                                    s3 += string.Format(Config.Str("string_led_jiguang2"), (string)jProperty.Value);
                                    break;
                                case "item:13108":
                                    s3 += string.Format(Config.Str("string_led_jiguang3"), (string)jProperty.Value);
                                    break;
                                case "item:13109":
                                    s3 += string.Format(Config.Str("string_led_jiguang4"), (string)jProperty.Value);
                                    break;
                                case "item:3553":
                                    s3 += string.Format(Config.Str("string_led_jiguang5"), (string)jProperty.Value);
                                    break;
                            }
                        }
                        // Drops the last two characters of the joined gains. Mathf.Max keeps the
                        // length at least 0, so with no listed gains the text stays empty instead
                        // of Substring throwing.
                        s3 = s3.Substring(0, Mathf.Max(0, s3.Length - 2));
                        // The kill template must split into at least four pieces. Player name,
                        // fish name and gains go between them, and the random phrase is appended
                        // at the end.
                        str4 = strArray[0] + s1 + strArray[1] + str3 + strArray[2] + s3 + strArray[3] + this_temp;
                        EventCenter.Trigger("red_led", str4);
                    }
                    break;
                case "fortune_king_led":
                    {
                        // Fills the template's two placeholders with userName and chip read
                        // straight from param_s.
                        string str4 = string.Format(Config.Str("string_led_caishendao"), (string)led.param_s["userName"], (string)led.param_s["chip"]);
                        EventCenter.Trigger("red_led", str4);
                    }
                    break;
                case "phonefareBossStart":
                    EventCenter.Trigger("red_led", Config.Str("string_led11"));
                    break;
                case "severRestart":
                    {
                        // Both startTime and takeMinutes must be present, and the template must
                        // split into at least three pieces.
                        if ((!led.param_s.ContainsKey("startTime")) || (!led.param_s.ContainsKey("takeMinutes")))
                        {
                            break;
                        }
                        string str7 = Config.Str("string_led8");
                        str7 = str7.Replace("$$", "|");

                        string[] strArray6 = str7.Split('|');
                        str7 = strArray6[0] + (string)led.param_s["startTime"] + strArray6[1] + (string)led.param_s["takeMinutes"] + strArray6[2];
                        EventCenter.Trigger("red_led", str7);
                    }
                    break;
                case "zhounianLed":
                    break;
                case "smallNianComing":
                    {
                        if ((!led.param_s.ContainsKey("name")) || (!led.param_s.ContainsKey("roomName")))
                        {
                            break;
                        }
                        string str8 = Config.Str("string_led14");
                        string[] strArray10 = str8.Replace("$$", "|").Split('|');
                        str8 = strArray10[0] + (string)led.param_s["name"] + strArray10[1] + (string)led.param_s["roomName"] + strArray10[2];
                        EventCenter.Trigger("red_led", str8);
                    }
                    break;
                case "shuihuReward":
                    // Shown only when both the text and the timestamp are non-empty.
                    if ((!(led.text_shuihu != "")) || (!(led.ts != "")))
                    {
                        break;
                    }
                    EventCenter.Trigger("red_led", led.text_shuihu);
                    break;
                // An empty action carries a list of text entries. For game id 38, all entries with
                // a text key are joined into one LED line; for any other game each entry becomes
                // its own line. An empty list shows nothing.
                case "":
                    {
                        if (led.text.Count < 1)
                        {
                            break;
                        }
                        string text = "";
                        if (led.gameId == 38)
                        {
                            for (int i = 0; i < led.text.Count; i++)
                            {
                                if (led.text[i].ContainsKey("text"))
                                {
                                    text += led.text[i]["text"];
                                }

                            }
                            EventCenter.Trigger("red_led", text);
                            break;
                        }
                        else
                        {
                            for (int i = 0; i < led.text.Count; i++)
                            {
                                if (led.text[i].ContainsKey("text"))
                                {
                                    EventCenter.Trigger("red_led", led.text[i]["text"]);
                                }
                            }
                        }
                    }
                    break;
            }
        }


        #endregion

        #region Lobby
        /// <summary>
        /// Registers the lobby replies: profile, mail, weapons and wings, sign-in, room list and
        /// configs, rewards, menus, pinball and sharing.
        /// </summary>
        private void InitLobby()
        {
            NetCenter.Listen("user_setSex", OnMsgSetSex);
            NetCenter.Listen("user_setName", OnMsgSetName);
            NetCenter.Listen("user_setPurl", OnMsgSetPurl);
            NetCenter.Listen("user_freeSetName", OnMsgSetFreeName);

            NetCenter.Listen("message_list", OnMsgMailMessage);
            NetCenter.Listen("message_read", OnMsgMailMessageRead);
            NetCenter.Listen("message_receive", OnMsgMailMessageReceive);

            NetCenter.Listen("wpForge", OnMsgWeaponForge);

            NetCenter.Listen("game_activeGunCrg", OnMsgActiveGun);
            NetCenter.Listen("game_get_new_battery_upgrade_info", OnMsgNewBatteryUpgradeInfo);
            NetCenter.Listen("game_upgrade_new_battery", OnMsgNewBatteryUpgradeBattery);
            NetCenter.Listen("game_chg_new_battery", OnMsgNewBatteryChangeBattery);
            NetCenter.Listen("chg_new_battery", OnMsgNewBatteryChangeBatteryGame);
            NetCenter.Listen("game_chgGunCrg", OnMsgChangeWeapon);
            NetCenter.Listen("chgGunCrg", OnMsgChangeWeaponGame);

            NetCenter.Listen("game_update_wing_info", OnMsgGameWingData);
            NetCenter.Listen("game_set_wing_state", OnMsgSetWingState);
            NetCenter.Listen("game_dressWing", OnMsgWingDress);
            NetCenter.Listen("game_verifyUserId", OnMsgVerifyId);
            NetCenter.Listen("game_dressWing", OnMsgGameDress);

            NetCenter.Listen("month_checkin_fish_update_new", OnMsgSigninUpdate);
            NetCenter.Listen("month_checkin_fish_checkin_new", OnMsgSigninCheckIn);
            NetCenter.Listen("module_tip_update", OnMsgGameNotify);
            NetCenter.Listen("module_tip_report", OnMsgGameNotifyUpdate);
            NetCenter.Listen("room_list", OnMsgGameRoomList);
            NetCenter.Listen("game_get_game_config", OnMsgGameConfig);

            NetCenter.Listen("vip_addChipTo", OnMsgVipAddChipTo);
            NetCenter.Listen("game_u3d_prod_list", OnMsgNewShopList);
            NetCenter.Listen("game_member_daily_reward", OnMonthMemReward);
            NetCenter.Listen("user_fishExCode", OnCodeViewReward);

            NetCenter.Listen("menu_list", OnMsgMenuList);
            NetCenter.Listen("game_certificationReward", OnMsgCertificationReward);
            NetCenter.Listen("game_bindPhoneReward", OnMsgBindPhoneReward);
            NetCenter.Listen("new_activity_update", OnMsgNewActivity);
            NetCenter.Listen("game_get_pinball_info", OnMsgPinBallInfo);
            NetCenter.Listen("game_get_pinball_v1_info", OnMsgPinBallInfoPro);
            NetCenter.Listen("game_get_pinball_path", OnMsgPinBallReward);
            NetCenter.Listen("game_get_pinball_v1_path", OnMsgPinBallRewardPro);
            NetCenter.Listen("game_pinball_v1_buy_result", OnMsgPinBallBuyResult);
            NetCenter.Listen("game_pinball_v1_refresh_nofree_game", OnMsgPinBallNoFree);

            NetCenter.Listen("get_share_info_get", OnMsgGetShareInfo);
            NetCenter.Listen("get_share_info_share_complete_reward", OnMsgGetShareReward);
        }

        /// <summary>
        /// Only success changes Me and fires the event; failures are silent.
        /// </summary>
        void OnMsgSetSex(object obj)
        {
            MsgUserSex msg = (MsgUserSex)obj;
            if (msg.code == 0)
            {
                Me.sex = msg.sex;
                EventCenter.Trigger("user_chg_sex", msg.code, msg.sex);
            }
        }

        /// <summary>
        /// Success stores the name and passes the free flag on. Codes 1 to 4 show a localized
        /// reason; any other failure shows nothing.
        /// </summary>
        void OnMsgSetName(object obj)
        {
            MsgUserSetName msg = (MsgUserSetName)obj;
            if (msg.code == 0)
            {
                Me.name = msg.name;
                EventCenter.Trigger("user_chg_name", msg.code, msg.name, msg.isFree);
            }
            else
            {
                string tipInfo = "";
                switch (msg.code)
                {
                    case 1:
                        tipInfo = "string_yonghumingbunengweikong";
                        MessageBox.Inst.Show(Config.Str(tipInfo));
                        break;

                    case 2:
                        tipInfo = "string_yonghumingweigui";
                        MessageBox.Inst.Show(Config.Str(tipInfo));
                        break;

                    case 3:
                        tipInfo = "string_zuanshibuzu";
                        MessageBox.Inst.Show(Config.Str(tipInfo));
                        break;

                    case 4:
                        tipInfo = "string_yonghumingbunengxiangtong";
                        MessageBox.Inst.Show(Config.Str(tipInfo));
                        break;
                }
            }
        }

        void OnMsgSetPurl(object obj)
        {
            MsgUserSetPurl msg = (MsgUserSetPurl)obj;
            if (msg.code == 0)
            {
                Me.headUrl = msg.purl;
                EventCenter.Trigger("user_chg_purl");
            }
        }

        void OnMsgSetFreeName(object obj)
        {
            MsgUserFreeSetName msg = (MsgUserFreeSetName)obj;

            EventCenter.Trigger("user_free_chg_name", msg.code);
        }

        /// <summary>
        /// The list and read replies use the same message class, and both replace the whole mail
        /// data.
        /// </summary>
        void OnMsgMailMessage(object msg)
        {
            MsgMail tMsg = (MsgMail)msg;
            Mail.inst.SetMailData(tMsg);
        }

        void OnMsgMailMessageRead(object msg)
        {
            MsgMail tMsg = (MsgMail)msg;
            Mail.inst.SetMailData(tMsg);
        }

        /// <summary>
        /// Shows the received attachments, then requests the mail list so the received state
        /// refreshes.
        /// </summary>
        void OnMsgMailMessageReceive(object msg)
        {
            MsgMailReceive tMsg = (MsgMailReceive)msg;

            List<MsgGiftItem> giftItemList = tMsg.msgGiftItems;
            GameReward.Inst.ShowReward(giftItemList);

            NetSender.RequestMailInfo();
        }

        /// <summary>
        /// The weapon is changed locally only inside a room, for the own seat and with reason 0.
        /// The event fires in every case with the full message, so listeners can handle failures
        /// themselves.
        /// </summary>
        void OnMsgWeaponForge(object msg)
        {
            MsgWeaponForge tMsg = (MsgWeaponForge)msg;
            if (Game.roomId > 0)
            {
                var player = Game.players.Get(Game.seatId);
                if (player != null && tMsg.reason == 0)
                {
                    Me.weaponId = tMsg.level;
                    player.maxWeapon.Change(tMsg.level);
                }
            }

            EventCenter.Trigger("weapon_forge", tMsg);
        }

        void OnMsgActiveGun(object msg)
        {

        }

        /// <summary>
        /// Moves each unlocked cannon id to the front of the gun id list, walking the server list
        /// backwards so the front ends up in server order. [5,6,7,8] with unlocked [7,8] becomes
        /// [8,5,6,7] and then [7,8,5,6]. The list read from GameConfig.inst.gunConfig is reordered
        /// in place and assigned to Weapon.allGunList.
        /// </summary>
        void OnMsgNewBatteryUpgradeInfo(object obj)
        {
            MsgNewBatteryUpgradeInfo msg = (MsgNewBatteryUpgradeInfo)obj;

            List<int> gunIds = GameConfig.inst.gunConfig;

            for (int i = msg.list.Count - 1; i >= 0; i--)
            {
                int crgId = msg.list[i].crgId;
                gunIds.Remove(crgId);
                gunIds.Insert(0, crgId);
            }

            Weapon.allGunList = gunIds;
            Weapon.inst.unlockGunList = msg.list;
            Weapon.inst.gunCrgId = msg.curCrgId;
            Weapon.inst.gunLevel = msg.selLevel;

            // The gun popup is loaded after Weapon holds the new data, and it is drawn only if the
            // load returned a view.
            Equip uiGun = UIPopup.Load<Equip>("ui_lobby", "gun", true);
            if (uiGun != null)
            {
                uiGun.ShowView();
            }
        }

        /// <summary>
        /// A failure shows its box for any user; success acts only for the own user.
        /// </summary>
        void OnMsgNewBatteryUpgradeBattery(object obj)
        {
            MsgNewBatteryUpgradeBattery msg = (MsgNewBatteryUpgradeBattery)obj;
            if (msg.code == 0)
            {
                if (msg.userId == Me.userId)
                {
                    Weapon.inst.UpdateWeaponCrgLevel(msg.crgId, msg.level);
                    MessageBox.Inst.Show(string.Format(Config.Str("string_shengjiechenggong"),msg.level));
                    EventCenter.Trigger("weapon_upgrade_new");
                }
            }
            else
            {
                MessageBox.Inst.Show(Config.Str("string_shengjieshibai"));
            }
        }

        /// <summary>
        /// Lobby reply: only the own player's weapon and view change.
        /// </summary>
        void OnMsgNewBatteryChangeBattery(object obj)
        {
            MsgNewBatteryChangeBattery msg = (MsgNewBatteryChangeBattery)obj;

            if (msg.code == 0)
            {
                if (msg.userId == Me.userId)
                {
                    Weapon.inst.ChangeWeaponCrgLevel(msg.crgId, msg.level);
                    EventCenter.Trigger("weapon_changed_view", msg.userId, msg.crgId);
                    MessageTip.Inst.Show(Config.Str("string_zhuangbeichenggong"), 2);
                }
            }
            else
            {
                MessageBox.Inst.Show(Config.Str("string_huanpaoshibai"));
            }
        }

        /// <summary>
        /// Table broadcast: besides updating the own view, it sets the seat's cannon and level for
        /// any player present, so other players' cannons redraw.
        /// </summary>
        void OnMsgNewBatteryChangeBatteryGame(object obj)
        {
            MsgNewBatteryChangeBatteryGame msg = (MsgNewBatteryChangeBatteryGame)obj;
            if (msg.code == 0)
            {
                if (msg.userId == Me.userId)
                {
                    Weapon.inst.ChangeWeaponCrgLevel(msg.crgId, msg.level);
                    EventCenter.Trigger("weapon_changed_view", msg.userId, msg.crgId);
                    MessageTip.Inst.Show(Config.Str("string_zhuangbeichenggong"), 2);
                }

                if (Game.players != null)
                {
                    var player = Game.players.Get(msg.seatId);
                    if (player != null)
                    {
                        player.cannonId = msg.crgId;
                        player.cannonLevel = msg.level;
                        EventCenter.Trigger("weapon_changed", msg.seatId, msg.crgId);
                    }
                }
            }
            else
            {
                MessageBox.Inst.Show(Config.Str("string_huanpaoshibai"));
            }
        }

        /// <summary>
        /// Lobby version: only the own player's weapon is changed on success.
        /// </summary>
        void OnMsgChangeWeapon(object msg)
        {
            MsgChangeGun tMsg = (MsgChangeGun)msg;

            if (tMsg.reason == 0)
            {
                if (tMsg.userId == Me.userId)
                {
                    Weapon.inst.ChangeWeaponCrg(tMsg.crgId);
                    EventCenter.Trigger("weapon_changed_view", tMsg.userId, tMsg.crgId);
                }
            }
            else
            {
                MessageBox.Inst.Show(Config.Str("string_huanpaoshibai"));
            }
        }

        /// <summary>
        /// Table version: the seat's cannon changes for any player, and the own player's gunCrgId
        /// also updates. Nothing happens when Game.players is null.
        /// </summary>
        void OnMsgChangeWeaponGame(object msg)
        {
            MsgChangeGun tMsg = (MsgChangeGun)msg;
            if (tMsg.reason == 0)
            {
                if (Game.players != null)
                {
                    var player = Game.players.Get(tMsg.seatId);
                    if (player != null)
                    {
                        player.cannonId = tMsg.crgId;
                        EventCenter.Trigger("weapon_changed", tMsg.seatId, tMsg.crgId);
                    }

                    if (tMsg.userId == Me.userId)
                    {
                        Weapon.inst.gunCrgId = tMsg.crgId;
                        EventCenter.Trigger("weapon_changed_view", tMsg.userId, tMsg.crgId);
                    }
                }

            }
            else
            {
                MessageBox.Inst.Show(Config.Str("string_huanpaoshibai"));
            }
        }

        #region Wing

        public void OnMsgGameWingData(object msgObj)
        {
            MsgUserWingInfo msg = (MsgUserWingInfo)msgObj;
            if (msg.code == 0)
            {
                Wing.inst.InitWingsInfo(msg.wingExpire, msg.wingState);
            }
        }

        /// <summary>
        /// Reads result.ret. Wing ids arrive offset by 10000 and states one lower than the local
        /// values, so wingId 10003 with state 0 becomes SetWingState(3, 1).
        /// </summary>
        public void OnMsgSetWingState(object obj)
        {
            var result = (JObject)obj;

            var jcode = (JObject)result["result"]["ret"];

            var code = (int)jcode["code"];

            if (code == 0)
            {
                var wingId = (int)result["result"]["ret"]["wingId"] - 10000;

                var state = (int)result["result"]["ret"]["state"] + 1;

                Wing.inst.SetWingState(wingId, state);
            }
        }

        public void OnMsgWingDress(object msgObj)
        {
            MsgWingDress msg = (MsgWingDress)msgObj;
            Wing.inst.SetWingDress(msg);
        }

        /// <summary>
        /// Both branches send the same arguments, so listeners tell success from failure by the
        /// reason.
        /// </summary>
        public void OnMsgVerifyId(object obj)
        {
            var result = (JObject)obj;
            var datainfo = (JObject)result.GetValue("result");
            int reason = (int)datainfo.GetValue("reason");
            string name = (string)datainfo.GetValue("verifyUserName");
            int id = (int)datainfo.GetValue("verifyUserId");
            if (reason == 0)
            {
                EventCenter.Trigger("verify_call_back", reason, id, name);
            }
            else
            {
                EventCenter.Trigger("verify_call_back", reason, id, name);
            }
        }

        public void OnMsgGameDress(object msgObj)
        {
            MsgWingDress msg = (MsgWingDress)msgObj;
            Wing.inst.SetWingDress(msg);
        }
        #endregion

        void OnMsgSigninUpdate(object msg)
        {
            MsgSiginUpdate tMsg = (MsgSiginUpdate)msg;
            Sign.inst.SetSignData(tMsg);
        }

        void OnMsgSigninCheckIn(object obj)
        {
            MsgSigninCheckin tMsg = (MsgSigninCheckin)obj;
            if (tMsg.code == 0)
            {
                Sign.inst.SetChectInData(tMsg);
            }
        }

        void OnMsgGameNotify(object obj)
        {
            MsgGameNotify tMsg = (MsgGameNotify)obj;

            GameNotify.Inst.OnMsgGameNotify(tMsg);
        }

        void OnMsgGameNotifyUpdate(object obj)
        {
            MsgGameNotifyReport msg = (MsgGameNotifyReport)obj;
            GameNotify.Inst.OnMsgGameNotifyUpdate(msg);
        }

        /// <summary>
        /// After the room list is stored, four configs and the wing info are requested and
        /// login_finish is posted. The config replies are then handled by type in OnMsgGameConfig.
        /// </summary>
        void OnMsgGameRoomList(object obj)
        {
            BI.Inst.ReportBi(120043, new object[] { });

            MsgRoomList msg = (MsgRoomList)obj;
            RoomList.inst.Init(msg);

            NetSender.GetGameConfig("vip_desc");
            NetSender.GetGameConfig("display_gun_crg");
            NetSender.GetGameConfig("display_wing");
            NetSender.GetGameConfig("big_nian");

            NetSender.GetWingInfo();

            EventCenter.Post("login_finish");
        }

        /// <summary>
        /// Dispatches on the config type that was asked for in OnMsgGameRoomList; unknown types are
        /// ignored.
        /// </summary>
        void OnMsgGameConfig(object obj)
        {
            MsgGameConfig msg = (MsgGameConfig)obj;
            switch (msg.configType)
            {
                case "vip_desc":
                    GameConfig.inst.SetGameVipConfig(msg.configs);
                    break;

                case "display_gun_crg":
                    GameConfig.inst.SetGameGunConfig(msg.guns);
                    break;

                case "display_wing":
                    Wing.inst.SetAvailableWingIds(msg.wings);
                    break;

                case "big_nian":
                    NianMonster.inst.InitNianRewards(msg.nianRewards);
                    break;
            }
        }

        public void OnMsgNewShopList(object msg)
        {
            MsgNewShopList tMsg = (MsgNewShopList)msg;
        }

        /// <summary>
        /// Builds the notice text now for a later display. With an artifact bonus, both amounts go
        /// into the template; otherwise only the target amount.
        /// </summary>
        public void OnMsgVipAddChipTo(object msg)
        {
            MsgVipAddChipTo tMsg = (MsgVipAddChipTo)msg;
            if (tMsg.artifactToNum > 0)
            {
                LobbyPopNotice.inst.isShowVipAddStr = string.Format(Config.Str("string_hanshenqijiacheng"),tMsg.toNum, tMsg.artifactToNum);

            }
            else
            {
                LobbyPopNotice.inst.isShowVipAddStr = string.Format(Config.Str("string_xianyijiangnindejinbibuchongzhi"),tMsg.toNum);
            }

        }

        /// <summary>
        /// The check-in flag is cleared whatever the result. Code 0 shows rewards with the artifact
        /// bonus, 1 shows the repeat-claim tip, and any other code the expiry tip.
        /// </summary>
        public void OnMonthMemReward(object msg)
        {
            MsgMonthMemReward tMsg = (MsgMonthMemReward)msg;
            int reason = tMsg.code;
            Me.monthMemCanCheckin = false;
            if (reason == 0)
            {
                GameReward.Inst.ShowReward(tMsg.rewards, tMsg.artifactAddition);
            }
            else if (reason == 1)
            {
                MessageTip.Inst.Show(Config.Str("string_jianglibunengchongfuliangqu"), 2);
            }
            else
            {
                MessageTip.Inst.Show(Config.Str("string_yuekaguoqi"), 2);
            }
        }

        /// <summary>
        /// Code 0 shows the gift items, 1 the invalid-code tip, and any other code the already-used
        /// tip.
        /// </summary>
        public void OnCodeViewReward(object msg)
        {
            MsgCodeGift tMsg = (MsgCodeGift)msg;
            int reason = tMsg.code;
            if (reason == 0)
            {
                GameReward.Inst.ShowReward(tMsg.giftItems);
            }
            else if (reason == 1)
            {
                MessageTip.Inst.Show(Config.Str("string_shuruduihuanmayouwu"), 2);
            }
            else
            {
                MessageTip.Inst.Show(Config.Str("string_ninyijingshiyongguozhegeduihuanmale"), 2);
            }
        }

        /// <summary>
        /// When disableCSButton is set, only btn_help is removed. Otherwise iOS and Windows lose
        /// btn_code, and other platforms keep the server list as it is. The flag is checked first,
        /// so with it set btn_code stays even on iOS.
        /// </summary>
        public void OnMsgMenuList(object msg)
        {
            MsgMenuList tMsg = (MsgMenuList)msg;
            if (Global.disableCSButton)
            {
                LobbyMenu.menuLists = tMsg.menus.FindAll(x => x != "btn_help");
            }
            else if (Global.platform == "ios" || Global.platform == "windows")
            {
                LobbyMenu.menuLists = tMsg.menus.FindAll(x => x != "btn_code");
            }
            else
            {
                LobbyMenu.menuLists = tMsg.menus;
            }
            EventCenter.Trigger("lobby_menu_list");
        }

        /// <summary>
        /// Certification and phone binding share a message class. Each handler acts only on its own
        /// action name, so one reply is not handled twice.
        /// </summary>
        public void OnMsgCertificationReward(object msg)
        {
            MsgCertificationReward tMsg = (MsgCertificationReward)msg;
            
            if (tMsg.action != "certificationReward") return;
            if (tMsg.code == 0)
            {
                EventCenter.Trigger("certification_reward");

                GameReward.Inst.ShowReward(tMsg.giftItems);
            }
            else
            {
                MessageTip.Inst.Show(Config.Str("string_jianglilingqushibai2"), 2);
            }
        }

        public void OnMsgBindPhoneReward(object msg)
        {
            MsgCertificationReward tMsg = (MsgCertificationReward)msg;

            if (tMsg.action != "bindPhoneReward") return;
            if (tMsg.code == 0)
            {
                EventCenter.Trigger("bind_phone_reward");

                GameReward.Inst.ShowReward(tMsg.giftItems);
            }
            else
            {
                MessageTip.Inst.Show(Config.Str("string_jianglilingqushibai2"), 2);
            }
        }

        private void OnMsgNewActivity(object msg)
        {
            MsgNewActivityUpdate tMsg = (MsgNewActivityUpdate)msg;

            Hall.SetActivity(tMsg);

            EventCenter.Trigger("evt_new_activity_update");
        }

        /// <summary>
        /// Stores the normal pinball state. For game type 1 nothing shows without balls; with
        /// balls, the exchange flag picks the pro view or the normal one. For other game types,
        /// balls show the normal view and no balls fall back to the lobby notice queue.
        /// </summary>
        void OnMsgPinBallInfo(object msg)
        {
            MsgBallinkoInfo tMsg = (MsgBallinkoInfo)msg;
            Ballinko.inst.ballNum = tMsg.ballNum;
            Ballinko.inst.chipNum = tMsg.chipNum;
            Ballinko.inst.buckets = tMsg.bucketPool;
            Ballinko.inst.gameType = tMsg.gameType;
            Ballinko.inst.ballinkoType = Ballinko.BallinkoType.Normal;
            Ballinko.inst.proPrice = tMsg.price;
            Ballinko.inst.proProductId = tMsg.product_id;

            if (Ballinko.inst.gameType == 1)
            {
                if (Ballinko.inst.ballNum <= 0)
                    return;

                if(tMsg.is_buy_exchange)
                {
                    EventCenter.Trigger("evt_ballinko_show_pro");
                }
                else
                {
                    EventCenter.Trigger("evt_ballinko_show", "notPro");
                }
            }
            else
            {
                if (Ballinko.inst.ballNum > 0)
                {
                    EventCenter.Trigger("evt_ballinko_show", "notPro");
                }
                else
                {
                    LobbyPopNotice.inst.ShowNotice();
                }
            }
            
        }
        /// <summary>
        /// With no pro balls, a reconnect still reopens the pro view; otherwise the lobby notice
        /// queue runs. With balls, the reconnect flag is cleared, and only game type 1 with the
        /// exchange flag shows the exchange view; every other case shows the pro view.
        /// </summary>
        void OnMsgPinBallInfoPro(object msg) //高级弹珠
        {
            MsgBallinkoProInfo tMsg = (MsgBallinkoProInfo)msg;

            Ballinko.inst.ballNumPro = tMsg.ballNum;
            Ballinko.inst.chipNumPro = tMsg.chipNum;
            Ballinko.inst.bucketsPro = tMsg.bucketPool;
            Ballinko.inst.isSocketReconnect = tMsg.isReconnect;

            Ballinko.inst.ballinkoType = Ballinko.BallinkoType.Pro;

            Ballinko.inst.remain_buy_count = tMsg.remain_buy_count;

            Ballinko.inst.gameTypePro = tMsg.gameType;
            Ballinko.inst.rewardA = tMsg.rewardA;
            Ballinko.inst.rewardB = tMsg.rewardB;
            Ballinko.inst.rewardC = tMsg.rewardC;

            Ballinko.inst.ballAHit = tMsg.ballAHit;
            Ballinko.inst.ballAMaxHit = tMsg.ballAMaxHit;

            Ballinko.inst.ballBHit = tMsg.ballBHit;
            Ballinko.inst.ballBMaxHit = tMsg.ballBMaxHit;

            Ballinko.inst.ballCHit = tMsg.ballCHit;
            Ballinko.inst.ballCMaxHit = tMsg.ballCMaxHit;

            Ballinko.inst.proPrice = tMsg.price;
            Ballinko.inst.proProductId = tMsg.product_id;

            if (Ballinko.inst.ballNumPro <= 0)
            {
                if(Ballinko.inst.isSocketReconnect)
                {
                    EventCenter.Trigger("evt_ballinko_show", "Pro");
                }
                else
                {
                    LobbyPopNotice.inst.ShowNotice();
                }
            }
            else
            {
                Ballinko.inst.isSocketReconnect = false;
                if(Ballinko.inst.gameTypePro == 1)
                {
                    if (tMsg.is_buy_exchange)
                    {
                        EventCenter.Trigger("evt_ballinko_show_pro");
                    }
                    else
                    {
                        EventCenter.Trigger("evt_ballinko_show", "Pro");
                    }
                }
                else
                {
                    EventCenter.Trigger("evt_ballinko_show", "Pro");
                }
            }
        }

        /// <summary>
        /// On success the drop path and totals are stored before evt_ballinko_start, so the
        /// animation reads this round's values.
        /// </summary>
        void OnMsgPinBallReward(object msg)
        {
            MsgBallinkoReward tMsg = (MsgBallinkoReward)msg;

            if (tMsg.code == 0)
            {
                Ballinko.inst.beginBucket = tMsg.startPos;
                Ballinko.inst.endBucket = tMsg.endPos;
                Ballinko.inst.ballNum = tMsg.ballNum;
                Ballinko.inst.chipNum = tMsg.totalChip;
                EventCenter.Trigger("evt_ballinko_start", tMsg);
            }
        }

        void OnMsgPinBallRewardPro(object msg)
        {
            MsgBallinkoProReward tMsg = (MsgBallinkoProReward)msg;

            if (tMsg.code == 0)
            {
                Ballinko.inst.beginBucketPro = tMsg.startPos;
                Ballinko.inst.endBucketPro = tMsg.endPos;
                Ballinko.inst.ballNumPro = tMsg.ballNum;
                Ballinko.inst.chipNumPro = tMsg.totalChip;
                Ballinko.inst.ballCPath = tMsg.ballCPath;
                Ballinko.inst.ballCReward = tMsg.ballCReward;
                Ballinko.inst.ballCStart = tMsg.ballCStart;
                Ballinko.inst.ballCEnd = tMsg.ballCEnd;
                Ballinko.inst.rewardChipPro = tMsg.chipNum;

                // A null reward list marks that bonus as not won and keeps the old list; otherwise
                // the list is stored. The C ball path and reward are always stored.
                if (System.Object.ReferenceEquals(tMsg.rewardA,null))
                {
                    Ballinko.inst.isRewardA = false;
                }
                else
                {
                    Ballinko.inst.isRewardA = true;
                    Ballinko.inst.itemListA = tMsg.rewardA;
                }
                if (System.Object.ReferenceEquals(tMsg.rewardB,null))
                {
                    Ballinko.inst.isRewardB = false;
                }
                else
                {
                    Ballinko.inst.isRewardB = true;
                    Ballinko.inst.itemListB = tMsg.rewardB;
                }
                EventCenter.Trigger("evt_ballinko_start", tMsg);
            }
        }

        /// <summary>
        /// Refreshes the pro state when no free play is left, without touching the price or the
        /// reconnect flag.
        /// </summary>
        void OnMsgPinBallNoFree(object msg)
        {
            MsgBallinkoProInfo tMsg = (MsgBallinkoProInfo)msg;
            Ballinko.inst.ballNumPro = tMsg.ballNum;
            Ballinko.inst.chipNumPro = tMsg.chipNum;
            Ballinko.inst.bucketsPro = tMsg.bucketPool;
            Ballinko.inst.ballinkoType = Ballinko.BallinkoType.Pro;

            Ballinko.inst.rewardA = tMsg.rewardA;
            Ballinko.inst.rewardB = tMsg.rewardB;
            Ballinko.inst.rewardC = tMsg.rewardC;

            Ballinko.inst.ballAHit = tMsg.ballAHit;
            Ballinko.inst.ballAMaxHit = tMsg.ballAMaxHit;
            Ballinko.inst.ballBHit = tMsg.ballBHit;
            Ballinko.inst.ballBMaxHit = tMsg.ballBMaxHit;
            Ballinko.inst.ballCHit = tMsg.ballCHit;
            Ballinko.inst.ballCMaxHit = tMsg.ballCMaxHit;

            EventCenter.Trigger("evt_ballinko_show_nofree");
        }

        /// <summary>
        /// Stores the remaining balls and purchases after a buy.
        /// </summary>
        void OnMsgPinBallBuyResult(object msg)
        {
            MsgBallinkoProBuyResult tMsg = (MsgBallinkoProBuyResult)msg;
            Ballinko.inst.ballNumPro = tMsg.remain_count;
            Ballinko.inst.remain_buy_count = tMsg.remain_buy_count;
            EventCenter.Trigger("evt_ballinko_buy_result");
        }
        #region Share（分享）
        private void OnMsgGetShareInfo(object msg)
        {
            MsgGetShareInfo tMsg = (MsgGetShareInfo)msg;

            ShareMgr.inst.OnMsgGetShareInfo(tMsg);
        }

        /// <summary>
        /// Daily quests are refreshed on every reply, success or not, before any rewards are shown.
        /// </summary>
        private void OnMsgGetShareReward(object msg)
        {
            MsgGetShareReward tMsg = (MsgGetShareReward)msg;
            NetSender.SendFishMsg("daily_quest", "update");
            if (tMsg.code == 0)
            {
                GameReward.Inst.ShowReward(tMsg.giftItems);
            }
        }
        #endregion
        private void OnMsgGetGuideStep(object msg)
        {
            MsgGuideStep tMsg = (MsgGuideStep)msg;

            int reason = tMsg.reason;
        }

        #endregion

        public void InitActivity()
        {
            NetCenter.Listen("game_update_lottery_types", OnMsgUpdateLotteryTypes);
        }

        /// <summary>
        /// Stores the lottery type and asks the mini game views to redraw.
        /// </summary>
        void OnMsgUpdateLotteryTypes(object obj)
        {
            MsgLotteryTypes msg = (MsgLotteryTypes)obj;
            Lottery.inst.lotteryType = msg.lotteryType;

            EventCenter.Trigger("mini_game_refresh");
        }

        public void InitMain()
        {
            NetCenter.Listen("update_notify", OnMsgUpdateNotify);
            NetCenter.Listen("user_info", OnMsgUserInfo);
            NetCenter.Listen("game_data", OnMsgFishGameData);

            NetCenter.Listen("chg", OnMsgChange);

            NetCenter.Listen("user_hallNotice", OnMsgHallNotice);
            NetCenter.Listen("game_get_privilege_add_ratio_info", OnMsgBuyGoldAddtion);
            NetCenter.Listen("game_update_auto_fire_end_ts", OnMsgMonthMember);
        }
        /// <summary>
        /// Each changed data kind leads to a new request: udata asks for user info, gdata for game
        /// data, item for the item list and message for mail type 1. Unknown kinds are ignored.
        /// </summary>
        void OnMsgUpdateNotify(object obj)
        {
            MsgUpdateNotify msg = (MsgUpdateNotify)obj;
            for (int i = 0; i < msg.changes.Count; ++i)
            {
                var type = msg.changes[i];
                switch (type)
                {
                    case "udata":
                        NetSender.SendHallMsg("user_info");
                        break;

                    case "gdata":
                        NetSender.SendHallMsg("game", "data");
                        break;

                    case "item":
                        NetSender.SendHallMsg("item", "list");
                        break;

                    case "message":
                        NetSender.SendHallMsg("message", "list", "typeid", 1);
                        break;

                }

            }
        }
        /// <summary>
        /// Stores user info in Me and in the property cache, then asks for the menu list, whose
        /// reply OnMsgMenuList filters.
        /// </summary>
        void OnMsgUserInfo(object obj)
        {
            BI.Inst.ReportBi(120042);

            MsgUserInfo msg = (MsgUserInfo)obj;

            Me.SetUserInfo(msg);
            HandlerPlayerProperty.inst.SetPlayerData(msg);

            EventCenter.Trigger("user_info");

            NetSender.GetMenuList();


        }
        /// <summary>
        /// Hands game data to every feature model. Game id 28 also sets the achievement switch, the
        /// forge cap (2157 when the new forge is on, else 2149) and the audio flag. Game id 9999
        /// sets share, hall and shop data.
        /// </summary>
        void OnMsgFishGameData(object obj)
        {
            MsgGameData msg = (MsgGameData)obj;

            Me.SetGameData(msg);
            Lottery.inst.SetLotteryData(msg);
            Weapon.inst.SetWeaponData(msg);
            Wing.inst.SetDressWingId(msg);
            Bag.inst.SetGameData(msg);
            Store.inst.SetGameData(msg);
            GoldenPig.inst.InitGameData(msg);
            Sign.inst.InitGameData(msg);
            LobbyPopNotice.inst.InitGameData(msg);
            Certificate.inst.SetGameData(msg);

            GuideManager.inst.SetGameData(msg);
            FreeGuideMgr.inst.SetGameData(msg);
            ActivityLuckyWheelModel.SetGameData(msg);

            if (msg.gameId == 28)
            {
                ThreeDayGiftModel.inst.ReqActInfo();
                Achievement.inst.isShowAchievement = msg.gdata.achievement_open;//成就系统开关
                PlayerInfo.WeaponInfo.maxWeaponId = msg.gdata.isNewWeaponForgeOpen == 1 ? 2157 : 2149;
                Game.isLzlAudioOpen = msg.gdata.lzl_audio;
            }
            if (msg.gameId == 9999)
            {
                ShareMgr.inst.miniBossMul = msg.gdata.wx_share_multi_boss;
                ShareMgr.inst.miniCaiShen = msg.gdata.wx_share_multi_caishen;
                Hall.show_troy = msg.gdata.show_troy;
                ShopData.inst.SetGameData(msg);
            }

            // Server time is set last, from gdata.
            Utils.SetServerTime(msg.gdata.nowServerTime);

        }
        /// <summary>
        /// Changes for the own user update Me, the bag, the hunt model and hatching. For other
        /// users, only when ud is present and they sit at the current table.
        /// </summary>
        void OnMsgChange(object obj)
        {
            MsgChg msg = (MsgChg)obj;

            if (msg.userId == Me.userId)
            {
                Me.ChangeData(msg);
                Bag.inst.ChangeData(msg);
                ActivityHuntShark.inst.ChangeData(msg);
                Hatch.Instance.ChangeData(msg);
            }
            else if (msg.ud != null)
            {
                if (Game.roomId > 0 && Game.players != null)
                {
                    var player = Game.players.Get(msg.userId);
                    if (player != null) player.ChangeData(msg.ud);
                }
            }
        }
        void OnMsgHallNotice(object obj)
        {
            MsgLobbyNotice msg = (MsgLobbyNotice)obj;
            Hall.notice_url = msg.notice;
        }

        /// <summary>
        /// Reads result.privilege_add_ratio as an int for one event, then builds the theme addition
        /// from the same JSON for a second event.
        /// </summary>
        void OnMsgBuyGoldAddtion(object jobj)
        {
            int obj = (int)((JObject)((JObject)jobj).GetValue("result")).GetValue("privilege_add_ratio");
            EventCenter.Trigger("buy_gold_addition", obj);

            MsgShopThemeAddition msg = new MsgShopThemeAddition((JObject)jobj);
            EventCenter.Trigger("shop_theme_addition", msg);
        }

        /// <summary>
        /// Only the own player's auto-fire end time is stored.
        /// </summary>
        void OnMsgMonthMember(object jobj)
        {
            MonthMemReward msg = (MonthMemReward)jobj;
            if (msg.userId == Me.userId)
            {
                Me.auto_fire_end_ts = msg.auto_fire_end_ts;
            }
        }
        public void InitMiniGame()
        {
            NetCenter.Listen("miniGame_info", OnMsgMiniGameInfo);
            NetCenter.Listen("mini_game_start", OnMsgMiniGameStart);
            NetCenter.Listen("miniGame_draw", OnMsgMiniGameDraw);
            NetCenter.Listen("miniGame_spin", OnMsgMiniGameSpin);
        }
        void OnMsgMiniGameInfo(object msg)
        {
            MsgMiniGameInfo tMsg = (MsgMiniGameInfo)msg;
            MiniGame.Inst.SetMiniGameInfo(tMsg);
        }
        /// <summary>
        /// Starts only on reason 0 and passes seat and card on.
        /// </summary>
        void OnMsgMiniGameStart(object obj)
        {
            MsgMiniGameStart msg = (MsgMiniGameStart)obj;
            if (msg.reason == 0)
            {
                MiniGame.Inst.MiniGameStart(msg);
                EventCenter.Trigger("start_mini_game", msg.seatId, msg.cardId);
            }
        }
        /// <summary>
        /// On reason 0, the end event fires for every seat when isEnd is 1, while the draw details
        /// go only to the own seat.
        /// </summary>
        void OnMsgMiniGameDraw(object obj)
        {
            MsgMiniGameDraw msg = (MsgMiniGameDraw)obj;
            if (msg.reason == 0)
            {
                if (msg.isEnd == 1)
                {
                    EventCenter.Trigger("mini_game_end", msg.totalWin, msg.seatId);
                }
                if (msg.seatId == Game.seatId)
                {
                    EventCenter.Trigger("mini_game_draw", msg.isEnd, msg.seatId, msg.loc, msg.win, msg.totalWin, msg.reward);
                }
            }
        }
        /// <summary>
        /// A spin always ends the mini game for that seat; the spin result goes only to the own
        /// seat.
        /// </summary>
        void OnMsgMiniGameSpin(object obj)
        {
            MsgMiniGameSpin msg = (MsgMiniGameSpin)obj;
            if (msg.reason == 0)
            {
                EventCenter.Trigger("mini_game_end", msg.totalWin, msg.seatId);
                if (msg.seatId == Game.seatId)
                {
                    EventCenter.Trigger("mini_spin_over", msg.reward, msg.win, msg.totalWin);
                }
            }
        }
        #region Monopoly（大富翁）
        public void InitMonopoly()
        {
            NetCenter.Listen("game_notify_monopoly_info", OnMsgMonopolyInfo); //大富翁游戏信息
            NetCenter.Listen("game_monopoly_move", OnMsgMonopolyMove);    //大富翁手动掷骰响应
            NetCenter.Listen("game_monopoly_map", OnMsgMonopolyMap); //请求地图数据返回
            NetCenter.Listen("game_monopoly_task_notify", OnMsgMonopolyNotifyDailyReward);         //发送大地图任务次数和状态
            NetCenter.Listen("game_monopoly_task_get", OnMsgMonopolyGetDailyReward);     //领取大富翁每日任务完成奖励返回
        }
        /// <summary>
        /// Stores the spin bar progress and remaining spins, then sends the whole message on.
        /// </summary>
        void OnMsgMonopolyInfo(object obj)
        {
            MsgMonopolyInfo msg = (MsgMonopolyInfo)obj;
            MonopolyData.spinBarValue = msg.spinBarValue;
            MonopolyData.spinBarTotal = msg.spinBarTotal;
            MonopolyData.spinLeft = msg.spinLeft;
            EventCenter.Trigger("evt_monopoly_info", msg);
        }

        /// <summary>
        /// A failure still fires evt_monopoly_map so the view can react, but stored data stays as
        /// it was. On success row is the final index divided by ten; index 37 gives 3 with integer
        /// division.
        /// </summary>
        void OnMsgMonopolyMap(object obj)
        {
            MsgMonopolyMap msg = (MsgMonopolyMap)obj;

            if (msg.code != 0)
            {
                EventCenter.Trigger("evt_monopoly_map", msg);
                return;
            }

            MonopolyData.chessIndex = msg.pos;
            MonopolyData.missionId = msg.mission_id;
            MonopolyData.finalRewards = msg.finalRewards;
            MonopolyData.mission_rewards = msg.missionRewards;
            MonopolyData.pointers = msg.pointers;
            MonopolyData.transfers = msg.transfers;
            MonopolyData.rewards = msg.rewards;
            MonopolyData.finalPos = msg.fianlIndex;
            MonopolyData.row = msg.fianlIndex / 10;
            MonopolyData.addition = msg.addition;
            MonopolyData.activityLeftSecond = msg.activityLeftSeconds;
            EventCenter.Trigger("evt_monopoly_map", msg);
        }

        /// <summary>
        /// The current mission's prize is written at missionId - 1, so a map reply must have set a
        /// mission id of at least 1 beforehand. One unit of item 3564 is registered as used (-1)
        /// through RegisterPropertyEvent before the event fires.
        /// </summary>
        void OnMsgMonopolyMove(object obj)
        {
            MsgMonopolyMove msg = (MsgMonopolyMove)obj;

            if (msg.code != 0)
            {
                EventCenter.Trigger("evt_monopoly_spin_end", msg);
                return;
            }


            MonopolyData.spin_num = msg.spinNum;
            MonopolyData.mission_rewards[MonopolyData.missionId-1] = msg.cur_mission_prize;
            MonopolyData.move_list = msg.move_list;
            MonopolyData.move_rewards = msg.move_rewards;
            HandlerPlayerProperty.inst.RegisterPropertyEvent(0, -1, 3564);
            EventCenter.Trigger("evt_monopoly_spin_end", msg);
        }

        //发送大地图次数和状态
        void OnMsgMonopolyNotifyDailyReward(object obj)
        {
            // A failure is ignored. Only the first daily item is kept, so the list must not be
            // empty.
            MsgMonopolyNotifyDailyReward msg = (MsgMonopolyNotifyDailyReward)obj;
            if (msg.code != 0)
            {
                return;
            }
            MonopolyData.dailyRewardDayUseCount = msg.dayUseCount;
            MonopolyData.dailyRewardTotalCount = msg.totalCount;
            MonopolyData.alreadyGet = msg.recvFlag;
            MonopolyData.dailyRewardItem = msg.items[0];
            MonopolyData.dailyRewardLeftSeconds = msg.leftSeconds;
            MonopolyData.dailyTaskId = msg.task_id;
            EventCenter.Trigger("monopoly_notify_daily_reward");
        }

        /// <summary>
        /// Marks the reward as taken locally and keeps the first returned item.
        /// </summary>
        void OnMsgMonopolyGetDailyReward(object obj)
        {
            MsgMonopolyGetDailyReward msg = (MsgMonopolyGetDailyReward)obj;
            if (msg.code != 0) return;
            MonopolyData.dailyRewardItem = msg.items[0];
            MonopolyData.alreadyGet = true;

            EventCenter.Trigger("monopoly_get_daily_reward");
        }
        #endregion

        /// <summary>
        /// The local multiple_changed event recalculates the newbie task's fire count.
        /// </summary>
        public void InitNewbieReward()
        {
            EventCenter.Listen("multiple_changed", OnEvtMultipleChange);
            
            NetCenter.Listen("new_user_envelopes_info", OnMsgNewbieReward);
            NetCenter.Listen("game_new_user_fowfmpqft_lottery", OnMsgNewbieRewardLottery);
            NetCenter.Listen("game_new_user_fowfmpqft_huanqu", OnMsgNewbieRewardHuanqu);
        }
        void OnMsgNewbieReward(object obj)
        {
            MsgNewBieRewardInfo msg = (MsgNewBieRewardInfo)obj;
            NewbieReward.inst.SetNewbieReward(msg);
        }
        /// <summary>
        /// Only own replies are handled. Code 0 updates the model, codes 1 to 3 show fixed tips,
        /// and other codes show nothing.
        /// </summary>
        void OnMsgNewbieRewardLottery(object obj)
        {
            MsgNewBieRewardLottery msg = (MsgNewBieRewardLottery)obj;

            if(msg.userId == Me.userId)
            {
                if (msg.code == 0)
                {
                    NewbieReward.inst.SetNewbieRewardLottery(msg);
                }
                else if (msg.code == 1)
                {
                    MessageTip.Inst.Show("房间未开启", 2);
                }
                else if (msg.code == 2)
                {
                    MessageTip.Inst.Show("抽奖次数用完", 2);
                }
                else if (msg.code == 3)
                {
                    MessageTip.Inst.Show("开火数不足", 2);
                }
            }
        }
        /// <summary>
        /// Success updates the model and shows item 3208 with count 1 as the reward; any failure
        /// shows one fixed tip.
        /// </summary>
        void OnMsgNewbieRewardHuanqu(object obj)
        {
            MsgNewBieRewardHuanqu msg = (MsgNewBieRewardHuanqu)obj;
            if (msg.userId == Me.userId)
            {
                if (msg.code == 0)
                {
                    NewbieReward.inst.SetNewbieRewardHuanqu(msg);
                    GameReward.Inst.ShowReward(new List<MsgGiftItem>() { new MsgGiftItem(3208, 1) });
                }
                else
                {
                    MessageTip.Inst.Show("需要累计50元才能兑换哦", 2);
                }
            }
        }

        void OnEvtMultipleChange(params object[] arr)
        {
            // arr[0] is the seat and arr[1] the new multiple, both boxed ints; the casts throw for
            // any other type.
            int seatId = (int)arr[0];
            int mul = (int)arr[1];

            if (!NewbieReward.isShowNewbieTask) return;


            // Only while the newbie task is shown and for the own seat is the needed fire count
            // set, to the ceiling of needCostChip divided by the multiple.
            if (seatId == Game.seatId)
            {
                NewbieReward.inst.needFireNum = System.Math.Ceiling(NewbieReward.inst.needCostChip / mul);
                EventCenter.Trigger("newbie_reward_change");
            }
        }


        #region NianMonster

        public void InitNianMonster()
        {
            NetCenter.Listen("bigNianInfo", OnNianMonsterMsgTableInfo);

            NetCenter.Listen("game_get_bigNianInfo", OnMsgBigMonsterInfo); //获取大年开发时间返回
            NetCenter.Listen("game_big_nian_rank_info", OnMsgBigMonsterRankInfo);   //获取大年击杀排行榜信息返回
            NetCenter.Listen("game_big_nian_co_hp", OnMsgBigMonsterCoHp);     //大年子弹伤害共享,更新大年血量返回
            NetCenter.Listen("game_big_nian_lose_hp", OnMsgBigMonsterLoseHp);     //大年掉血返回
            NetCenter.Listen("game_big_nian_end", OnMsgBigMonsterEnd);      //大年结束返回
            NetCenter.Listen("game_server_big_nian_get_reward", OnMsgBigMonsterReward); //个人获取大年奖励返回      
            NetCenter.Listen("game_big_nian_dead", OnMsgBigMonsterDead);    //大年死亡返回          
            NetCenter.Listen("game_big_nian_near_end", OnMsgBigMonsterNearEnd); //大年即将结束 

            NetCenter.Listen("game_big_nian_ready", OnMsgBigMonsterReady);      //游戏内通知大年即将到来，直接触发客户端弹情报任务过场动画             
            NetCenter.Listen("game_big_nian_start", OnMsgBigMonsterSatrt);      //游戏开始，推送各阶段血量        

        }

        /// <summary>
        /// totalHp is the sum of the first three stage values, so stageHpInfo must hold at least
        /// three entries.
        /// </summary>
        private void OnNianMonsterMsgTableInfo(object obj)
        {
            MsgBigMonsterTableInfo msg = (MsgBigMonsterTableInfo)obj;
            NianMonster.inst.bigNianHp = msg.bigNianHp;
            NianMonster.inst.bigNianLeftTs = msg.bigNianLeftTs;
            NianMonster.inst.bigNianOpen = msg.bigNianOpen;
            NianMonster.inst.bigNianStat = msg.bigNianStat;
            UnityEngine.Debug.Log("OnNianMonsterMsgTableInfo:"+ NianMonster.inst.bigNianStat);
            
            NianMonster.inst.bigNianVersion = msg.bigNianVersion;
            NianMonster.inst.stageHpInfo = msg.stageHpInfo;
            NianMonster.inst.totalHp = NianMonster.inst.stageHpInfo[0] + NianMonster.inst.stageHpInfo[1] + NianMonster.inst.stageHpInfo[2];

            EventCenter.Trigger("big_monster_Info_ready");
        }

        private void OnMsgBigMonsterInfo(object obj)
        {
            MsgBigMonsterInfo msg = (MsgBigMonsterInfo)obj;
            if (msg.code == 0)
            {
                NianMonster.inst.openDateList = msg.dayList;
                EventCenter.Trigger("big_monster_intro", msg.startDate, msg.endDate);
            }
        }

        /// <summary>
        /// The rank keys are sorted ascending in place before the history event fires.
        /// </summary>
        private void OnMsgBigMonsterRankInfo(object obj)
        {
            MsgBigMonsterRankInfo msg = (MsgBigMonsterRankInfo)obj;
            NianMonster.inst.bigMonsterRanks = msg.bigMonsterRanks;
            NianMonster.inst.ransKeyList = msg._bigMonsterRanksKey;
            NianMonster.inst.ransKeyList.Sort();
            EventCenter.Trigger("big_monster_history");
        }

        private void OnMsgBigMonsterCoHp(object obj)
        {
            MsgBigMonsterCoHp msg = (MsgBigMonsterCoHp)obj;
            //大年血量  更新
            EventCenter.Trigger("big_monster_sync_hp", msg.currentHp);

        }

        /// <summary>
        /// The drop event looks up the catcher by user id and reads the own player's weapon; both
        /// players must be at the table.
        /// </summary>
        private void OnMsgBigMonsterLoseHp(object obj)
        {
            MsgBigMonsterLoseHp msg = (MsgBigMonsterLoseHp)obj;
            EventCenter.Trigger("big_monster_update_hp", msg.fishId, msg.catchUserId, msg.lose, msg.leftHp, msg.rewards);
            EventCenter.Trigger("big_monster_drop", 3, Game.players.Get(msg.catchUserId).seatId, 0, msg.fishId, msg._rewards, Game.players.me.curWeapon.weaponId, true, 0);
        }

        /// <summary>
        /// End and death both set the state to 0 and remove the title and HP bar. End uses tip type
        /// 2 and removes the fish with die type 1, and only if a GameView exists.
        /// </summary>
        private void OnMsgBigMonsterEnd(object obj)
        {
            MsgBigMonsterEnd msg = (MsgBigMonsterEnd)obj;
            NianMonster.inst.nextTime = msg.nextTs;
            NianMonster.inst.bigNianStat = 0;
            EventCenter.Trigger("big_monster_tips", 2, msg.rankInfo, msg.mineDamage, msg.startDate, msg.endDate);

            EventCenter.Trigger("big_monster_del_title");
            EventCenter.Trigger("big_monster_del_hp");

            if (GameView.inst)
            {
                GameView.inst.FishDie(msg.fishId, 1, 0, null);
            }
        }

        private void OnMsgBigMonsterReward(object obj)
        {
            MsgBigMonsterGetReward msg = (MsgBigMonsterGetReward)obj;
            if (msg.code == 0 && msg.userId == Me.userId)
            {
                GameReward.Inst.ShowReward(msg.rewards);
            }
        }

        /// <summary>
        /// Death uses tip type 3, plays a catch for the catcher if present, and removes the fish
        /// with die type 3.
        /// </summary>
        private void OnMsgBigMonsterDead(object obj)
        {
            MsgBigMonsterEnd msg = (MsgBigMonsterEnd)obj;
            NianMonster.inst.nextTime = msg.nextTs;
            NianMonster.inst.bigNianStat = 0;

            EventCenter.Trigger("big_monster_tips", 3, msg.rankInfo, msg.mineDamage, msg.startDate, msg.endDate);
            EventCenter.Trigger("big_monster_del_title");
            EventCenter.Trigger("big_monster_del_hp");

            PlayerInfo player = Game.players.Get(msg.catchUserId);

            if (player != null)
            {
                EventCenter.Trigger("catch_boss", 3, player.seatId, 0, msg.fishId, null, player.curWeapon.weaponId, 0, 0, false, 0, 0, 0);
            }

            GameView.inst.FishDie(msg.fishId, 3, 0, null);
        }

        private void OnMsgBigMonsterNearEnd(object obj)
        {
            MsgBigMonsterNearEnd msg = (MsgBigMonsterNearEnd)obj;
            if (msg.userId == Me.userId)
            {
                EventCenter.Trigger("big_monster_near_end");
            }
        }
        /// <summary>
        /// bigNianStat goes to 1 on ready, 2 on start and back to 0 on end or death. Here it is set
        /// after the event fires.
        /// </summary>
        private void OnMsgBigMonsterReady(object obj)
        {
            MsgBigMonsterReady msg = (MsgBigMonsterReady)obj;
            NianMonster.inst.bigNianVersion = msg.bigNianVersion;
            NianMonster.inst.bigNianLeftTs = msg.leftTs;

            EventCenter.Trigger("big_monster_ready");
            NianMonster.inst.bigNianStat = 1;
        }
        /// <summary>
        /// At start the current HP is set to the full total of the three stages.
        /// </summary>
        private void OnMsgBigMonsterSatrt(object obj)
        {
            MsgBigMonsterStart msg = (MsgBigMonsterStart)obj;
            NianMonster.inst.bigNianStat = 2;
            NianMonster.inst.stageHpInfo = msg.stageHpInfo;
            NianMonster.inst.totalHp = NianMonster.inst.stageHpInfo[0] + NianMonster.inst.stageHpInfo[1] + NianMonster.inst.stageHpInfo[2];
            NianMonster.inst.bigNianHp = NianMonster.inst.totalHp;
            NianMonster.inst.bigNianLeftTs = msg.leftTs;

            EventCenter.Trigger("big_monster_start");
            EventCenter.Trigger("big_monster_hp");
        }
        #endregion

        /// <summary>
        /// Treats the text as Unix seconds. Appending seven zeros turns it into 100-nanosecond
        /// ticks, which are added to the Unix epoch converted to local time. "86400" lands exactly
        /// one day after the epoch. Month and day are not zero-padded. The text must be plain
        /// digits or long.Parse throws.
        /// </summary>
        public static string GetTime(string timeStamp)
        {
            DateTime dtStart = new DateTime(1970, 1, 1).ToLocalTime();
            string lTime = timeStamp + "0000000";
            long lt = long.Parse(lTime);
            TimeSpan toNow = new TimeSpan(lt);
            dtStart = dtStart.Add(toNow);
            string mon = string.Format("{0:D1}", dtStart.Month);
            string day = string.Format("{0:D1}", dtStart.Day);
            return mon + "月" + day + "日";
        }

        #region OnlineGift 在线时长礼包
        public void InitOnlineGift()
        {
            NetCenter.Listen("game_room_user_online_gift_info", OnHandleOnlineGiftMessage);
        }

        /// <summary>
        /// The raw message is handed on without a cast; OnlineGiftModel reads it.
        /// </summary>
        void OnHandleOnlineGiftMessage(object obj)
        {
            OnlineGiftModel.inst.HandleOnlineGiftMessage(obj);
        }
        #endregion

        #region Play
        public void InitPlay()
        {
            NetCenter.Listen("gchg", OnMsgMultipleChanged);
            NetCenter.Listen("add_group", OnMsgAddFishGroup);
            NetCenter.Listen("fire_response", OnMsgFireResponse);
            NetCenter.Listen("fire_broadcast", OnMsgFireBroadcast);

            NetCenter.Listen("catch_success", OnMsgCatchSuccess);
            NetCenter.Listen("catch_failed", OnMsgCatchFailed);

            //skill
            NetCenter.Listen("magicLamp", OnMsgSkillSummon);

            NetCenter.Listen("focus_use", OnMsgSkillLockBegin);
            NetCenter.Listen("focus_fish", OnMsgSkillLockFish);
            NetCenter.Listen("focus_release", OnMsgSkillLockEnd);

            NetCenter.Listen("storm_use", OnMsgSkillFuryBegin);
            NetCenter.Listen("storm_fish", OnMsgSkillFuryFish);
            NetCenter.Listen("storm_release", OnMsgSkillFuryEnd);

            NetCenter.Listen("skill_freeze", OnMsgSkillFreezeBegin);
            NetCenter.Listen("freeze_release", OnMsgSkillFreezeEnd);

            NetCenter.Listen("laser_use", OnMsgLaserUse);
            NetCenter.Listen("laser_shot", OnMsgLaserShot);
            NetCenter.Listen("laser_penetrate", OnMsgLaserHit);
            NetCenter.Listen("laser_release", OnMsgLaserOver);
            //核弹
            NetCenter.Listen("nbomb_use", OnMsgNbombBegin);
            NetCenter.Listen("nbomb_shot", OnMsgNbombFire);
            NetCenter.Listen("nbomb_explode", OnMsgNbombExplode);
            //超级核弹
            NetCenter.Listen("supper_nbomb_use", OnMsgSupperNbombBegin);
            NetCenter.Listen("supper_nbomb_shot", OnMsgSupperNbombFire);
            NetCenter.Listen("supper_nbomb_explode", OnMsgSupperNbombExplode);

            NetCenter.Listen("skill_return", OnMsgSkillReturn);

        }

        /// <summary>
        /// Reason above 0 is ignored. seatId 0 or below means the own seat. The current weapon
        /// always changes, while the max weapon only ever grows.
        /// </summary>
        void OnMsgMultipleChanged(object obj)
        {
            MsgGchg msg = (MsgGchg)obj;

            if (msg.reason > 0) return;
            var seatId = msg.seatId > 0 ? msg.seatId : Game.seatId;
            var player = Game.players.Get(seatId);
            if (player == null) return;
            player.curWeapon.Change(msg.gLv);

            if (msg.gLv > player.maxWeapon.weaponId)
            {
                player.maxWeapon.Change(msg.gLv);
            }

            EventCenter.Trigger("multiple_changed", seatId, player.curWeapon.multiple, false);
        }


        /// <summary>
        /// Ignored without a fish manager. Every group is cached. The first group whose id contains
        /// "boss" or "special" and whose wave is found gives the boss fish and resource ids; a
        /// missing wave is logged and the search goes on. special_fish_coming fires at most once
        /// per message.
        /// </summary>
        void OnMsgAddFishGroup(object obj)
        {
            if (Game.fishManager == null) return;

            MsgAddGroup msg = (MsgAddGroup)obj;
            bool hasBoss = false;

            int bossFishId = 0;
            int bossResId = 0;
            for (int i = 0; i < msg.groups.Count; i++)
            {
                MsgAddGroup.Group group = msg.groups[i];
                string grpId = group.grpId;
                Game.fishManager.Cache(grpId, group.fStartId, group.enT, null);
                if (!hasBoss)
                {
                    if (grpId.IndexOf("boss") != -1 || grpId.IndexOf("special") != -1)
                    {
                        bossFishId = group.fStartId;
                        FishWave wave = Game.fishManager.GetByFishId(bossFishId);
                        if (wave == null)
                        {
                            UnityEngine.Debug.LogWarning("specialFish is null : " + grpId);
                            continue;
                        }
                        bossResId = wave.fishResId;
                        hasBoss = true;
                    }
                }
            }

            if (hasBoss)
            {
                EventCenter.Trigger("special_fish_coming", bossFishId, bossResId);

            }
        }
        /// <summary>
        /// A rejected shot removes the own bullet from the view. An accepted one sets gold from the
        /// total, subtracts the cost through the property cache and tells the newbie task about the
        /// shot.
        /// </summary>
        void OnMsgFireResponse(object obj)
        {
            BI.Inst.ReportBiJustOnce(120061);
            MsgFireResponse msg = (MsgFireResponse)obj;
            if (msg.reason != 0)
            {
                if (GameView.inst != null)
                {
                    GameView.inst.BulletDie(Game.seatId, msg.bulletId);
                }
            }
            else
            {
                var player = Game.players.Get(Game.seatId);
                player.gold = msg.totalGold;
                Me.SetGold(msg.totalGold);
                HandlerPlayerProperty.inst.SubtractGold(msg.gold);
                NewbieReward.inst.OnFireResponse(msg.gold, msg.weaponId);
            }
        }
        /// <summary>
        /// Ignored outside a table. Other seats take their gold from this broadcast; the own gold
        /// comes from fire_response. Every seat's bullet is cached with its fury state, weapon and
        /// lock target, at the position converted from percent to UI space.
        /// </summary>
        void OnMsgFireBroadcast(object obj)
        {
            if (!Game.playing) return;

            MsgFireBroadcast msg = (MsgFireBroadcast)obj;
            PlayerInfo player = Game.players.Get(msg.seatId);
            if (player != null)
            {
                if (player.seatId != Game.seatId)
                {
                    player.gold = msg.gold;
                    EventCenter.Trigger("gold_info_change", player.userId, msg.gold);
                }

                EventCenter.Trigger("ARENA_SUB_BULLET", player.seatId);

                Game.bulletManager.Cache(msg.seatId,
                                         msg.bulletId,
                                         player.isFury,
                                         player.curWeapon,
                                         player.lockFishId,
                                         Position.Percent2ValueUI(msg.x, msg.y));
            }
        }


        /// <summary>
        /// Lottery data is updated first. A settle box is queued only for the player's own catches
        /// with a box id. The view removes the fish with its direction.
        /// </summary>
        void OnMsgCatchSuccess(object obj)
        {
            MsgCatchSuccess msg = (MsgCatchSuccess)obj;
            Lottery.inst.UpdateDataFromCatch(msg);
            if (msg.seatId == Game.seatId && msg.boxId > 0)
            {
                GameEffectSettleBox.AddSettleBox(msg.boxId);
            }
            EventCenter.Trigger("catch_success", 3, msg.seatId, msg.bulletId, msg.fishId, msg.items, msg.weaponId, true, msg.boxId);
            if (GameView.inst != null)
            {
                GameView.inst.FishDie(msg.fishId, 3, msg.seatId, msg.items, msg.dirx, msg.diry);
            }
        }


        /// <summary>
        /// Reason 3 is only logged; other reasons do nothing.
        /// </summary>
        void OnMsgCatchFailed(object obj)
        {
            MsgCatchFailed msg = (MsgCatchFailed)obj;
            if (msg.reason == 3)
            {
                UnityEngine.Debug.LogWarningFormat("invalid fish: {0}, {1}", msg.fishId, msg.bulletId);
            }
        }
        /// <summary>
        /// Skill failures show a tip only to the seat that used the skill.
        /// </summary>
        void OnMsgSkillSummon(object obj)
        {
            MsgSummon msg = (MsgSummon)obj;
            if (msg.reason != 0)
            {
                if (msg.seatId == Game.seatId)
                {
                    string tip = Config.Str(msg.str);
                    MessageTip2.Inst.Show(tip, MessageTip2.MessageTypes.skill);
                }
            }
            else
            {
                EventCenter.Trigger("skill_summon", msg.seatId, msg.groupId, msg.isUseDiamond);
            }
        }
        /// <summary>
        /// Lock start needs both players and play state to exist. The own player sets isSkillLock;
        /// effect and sound play for any seat.
        /// </summary>
        void OnMsgSkillLockBegin(object obj)
        {
            MsgLockUse msg = (MsgLockUse)obj;
            if (msg.reason > 0)
            {
                if (msg.seatId == Game.seatId)
                {
                    string tip = Config.Str(msg.str);
                    MessageTip2.Inst.Show(tip, MessageTip2.MessageTypes.skill);
                }
            }
            else
            {
                if (Game.players != null && Game.play != null)
                {
                    PlayerInfo player = Game.players.Get(msg.seatId);
                    if (player == null) return;

                    if (player.userId == Me.userId)
                    {
                        Game.play.isSkillLock = true;
                    }

                    EventCenter.Trigger("set_lock_stat", msg.seatId, true, msg.isUseDiamond);

                    if (GameEffect.inst != null)
                    {
                        GameEffect.inst.LockEffect(msg.seatId);

                    }
                    Audio.PlayEffect("lock", false, null);
                }
            }
        }
        /// <summary>
        /// Stores the locked fish on the player and tells that seat's battery to aim at it.
        /// </summary>
        void OnMsgSkillLockFish(object obj)
        {
            MsgLockFish msg = (MsgLockFish)obj;

            if (Game.players != null)
            {
                PlayerInfo player = Game.players.Get(msg.seatId);
                if (player != null)
                {
                    player.lockFishId = msg.fId;
                    EventCenter.Trigger("battery_lock_fish", msg.seatId, msg.fId);
                }
            }
        }
        /// <summary>
        /// Fury also uses the lock target, so ending a lock clears the target and the effect only
        /// while fury is off.
        /// </summary>
        void OnMsgSkillLockEnd(object obj)
        {
            MsgLockRelease msg = (MsgLockRelease)obj;

            if (Game.players != null)
            {
                PlayerInfo player = Game.players.Get(msg.seatId);
                if (player != null)
                {
                    if (player.userId == Me.userId)
                    {
                        Game.play.isSkillLock = false;
                    }

                    if (!player.isFury)
                    {
                        player.lockFishId = 0;
                        if (GameEffect.inst)
                        {
                            GameEffect.inst.UnLockEffect(msg.seatId);
                        }
                    }

                    EventCenter.Trigger("set_lock_stat", msg.seatId, false, false);
                    EventCenter.Trigger("battery_unlock_fish", msg.seatId);
                }
            }
        }

        /// <summary>
        /// Fury start marks the player, sets the own play flag and plays the effect;
        /// GameEffect.inst must exist.
        /// </summary>
        void OnMsgSkillFuryBegin(object obj)
        {
            MsgLockUse msg = (MsgLockUse)obj;
            if (msg.reason > 0)
            {
                if (msg.seatId == Game.seatId)
                {
                    string tip = Config.Str(msg.str);
                    MessageTip2.Inst.Show(tip, MessageTip2.MessageTypes.skill);
                }
            }
            else
            {
                if (Game.players != null)
                {
                    PlayerInfo player = Game.players.Get(msg.seatId);
                    if (player == null) return;
                    player.isFury = true;

                    if (player.userId == Me.userId)
                    {
                        Game.play.isSkillFury = true;
                    }
                    EventCenter.Trigger("set_fury_stat", msg.seatId, true, msg.isUseDiamond);
                    GameEffect.inst.FuryEffect(msg.seatId);
                }
            }
        }
        void OnMsgSkillFuryFish(object obj)
        {
            MsgLockFish msg = (MsgLockFish)obj;
            PlayerInfo player = Game.players.Get(msg.seatId);
            if (player != null)
            {
                player.lockFishId = msg.fId;
                EventCenter.Trigger("battery_lock_fish", msg.seatId, msg.fId);
            }
        }
        /// <summary>
        /// Fury end always clears both the target and the fury flag of that player.
        /// </summary>
        void OnMsgSkillFuryEnd(object obj)
        {
            MsgLockRelease msg = (MsgLockRelease)obj;
            PlayerInfo player = Game.players.Get(msg.seatId);
            if (Game.players != null && player != null)
            {
                player.lockFishId = 0;
                player.isFury = false;

                if (player.userId == Me.userId && Game.play != null)
                {
                    Game.play.isSkillFury = false;
                }

                EventCenter.Trigger("set_fury_stat", msg.seatId, false, false);
                GameEffect.inst.UnFuryEffect(msg.seatId);
                EventCenter.Trigger("battery_unlock_fish", msg.seatId);
            }
        }
        /// <summary>
        /// Only the first start time is recorded. If a second freeze arrives while frozen, the
        /// earlier frozenBgnTime is kept, and the release later uses it to shift the fish.
        /// </summary>
        void OnMsgSkillFreezeBegin(object obj)
        {
            MsgFreeze msg = (MsgFreeze)obj;
            if (msg.reason > 0)
            {
                if (msg.seatId == Game.seatId)
                {
                    string tip = Config.Str(msg.str);
                    MessageTip2.Inst.Show(tip, MessageTip2.MessageTypes.skill);
                }
            }
            else
            {
                Game.fishManager.Freeze(msg.frozenTime);
                Game.play.isSkillFrozen = true;
                if (Game.play.frozenBgnTime == 0) Game.play.frozenBgnTime = msg.frozenTime;
                EventCenter.Trigger("evt_freeze", msg.seatId, msg.frozenTime, msg.isUseDiamond);

                if (GameView.inst != null && GameEffect.inst != null)
                {
                    GameView.inst.Freeze();
                    GameEffect.inst.FreezeEffect();
                }
                Audio.PlayEffect("freeze", false, null);
            }
        }
        /// <summary>
        /// Unfreezes with the recorded start and the release time, then resets the start to 0 so
        /// the next freeze records a new one.
        /// </summary>
        void OnMsgSkillFreezeEnd(object obj)
        {

            MsgFreezeRelease msg = (MsgFreezeRelease)obj;
            Game.fishManager.Unfreeze(Game.play.frozenBgnTime, msg.releaseTime);
            EventCenter.Trigger("evt_unfreeze", Game.play.frozenBgnTime, msg.releaseTime);

            if (GameView.inst != null && Game.play != null)
            {
                GameView.inst.Unfreeze(Game.play.frozenBgnTime, msg.releaseTime);
                GameEffect.inst.UnFreezeEffect();

                Game.play.isSkillFrozen = false;
                Game.play.frozenBgnTime = 0;
            }
        }

        /// <summary>
        /// Stores the skill id on the player, and the own seat sets isSkillLaser. The effect name
        /// includes the seat, so each seat has its own laser effect.
        /// </summary>
        void OnMsgLaserUse(object obj)
        {
            MsgLaserUse msg = (MsgLaserUse)obj;
            if (msg.reason != 0)
            {
                if (msg.seatId == Game.seatId)
                {
                    string tip = Config.Str(msg.str);
                    MessageTip2.Inst.Show(tip, MessageTip2.MessageTypes.skill);
                }
            }
            else
            {
                PlayerInfo player = Game.players.Get(msg.seatId);
                if (player != null) player.laserSkillId = msg.skillId;
                if (msg.seatId == Game.seatId)
                {
                    Game.play.isSkillLaser = true;
                }

                var laser = GameEffect.inst.AddEffect<GameEffectLaser>("GameEffect_Laser_" + msg.seatId);
                laser.Init(msg.seatId, msg.skillId);

                EventCenter.Trigger("laser_begin", msg.seatId, msg.skillId);
            }
        }
        /// <summary>
        /// The own laser shots are drawn locally, so only other seats' shots are passed on.
        /// </summary>
        void OnMsgLaserShot(object obj)
        {
            MsgLaserShot msg = (MsgLaserShot)obj;
            if (msg.seatId != Game.seatId)
            {
                EventCenter.Trigger("laser_fire", msg.seatId, Position.Percent2ValueUI(msg.x, msg.y));
            }
        }
        /// <summary>
        /// The laser index is the skill id minus 2905, passed where other catches pass a weapon id.
        /// The player must be present.
        /// </summary>
        void OnMsgLaserHit(object obj)
        {
            MsgLaserHit msg = (MsgLaserHit)obj;
            PlayerInfo player = Game.players.Get(msg.seatId);
            int laserSkillIndex = player.laserSkillId - 2905;

            if (msg.isCatched)
            {
                EventCenter.Trigger("catch_success", 4, msg.seatId, 0, msg.fId, msg.items, laserSkillIndex, true, 0);
                if (GameView.inst != null)
                {
                    GameView.inst.FishDie(msg.fId, 3, msg.seatId, msg.items);
                }
            }
        }
        void OnMsgLaserOver(object obj)
        {
            MsgLaserEnd msg = (MsgLaserEnd)obj;
            var player = Game.players.Get(msg.seatId);
            if (player != null)
                player.laserSkillId = 0;
            EventCenter.Trigger("laser_end", msg.seatId, msg.win);
        }

        /// <summary>
        /// Nbomb and super nbomb differ only in the effect id passed on, 5110 or 5111.
        /// </summary>
        void OnMsgNbombBegin(object obj)
        {
            MsgNbombBegin msg = (MsgNbombBegin)obj;
            if (msg.reason != 0)
            {
                if (msg.seatId == Game.seatId)
                {
                    string tip = Config.Str(msg.str);
                    MessageTip2.Inst.Show(tip, MessageTip2.MessageTypes.skill);
                }
            }
            else
            {
                var nbomb = GameEffect.inst.AddEffect<GameEffectNbomb>("GameEffect_Nbomb_" + msg.seatId);
                nbomb.Init(msg.seatId, 5110);

                EventCenter.Trigger("nbomb_begin", msg.seatId, 5110, msg.reason, msg.isUseDiamond);
            }
        }

        void OnMsgNbombFire(object obj)
        {
            MsgNbombFire msg = (MsgNbombFire)obj;
            Vector2 pos = new Vector2(msg.x, msg.y);
            EventCenter.Trigger("nbomb_fire", msg.seatId, pos);
        }

        /// <summary>
        /// Each exploded fish is reported with its gain and removed from the view. Reading the
        /// dictionary again by key gives the same value as item.Value.
        /// </summary>
        void OnMsgNbombExplode(object obj)
        {
            MsgNbombExplode msg = (MsgNbombExplode)obj;

            Vector2 pos = new Vector2(msg.x, msg.y);
            EventCenter.Trigger("nbomb_explode", msg.seatId, msg.win);

            foreach (var item in msg.items)
            {
                int fishId = item.Key;
                long gain = msg.items[fishId];
                

                EventCenter.Trigger("inner_skill_explode_fish", 3, msg.seatId, 0, fishId, gain, 0f, 2205, true, 0);
                if (GameView.inst != null)
                {
                    GameView.inst.FishDie(fishId, 3, msg.seatId, null);
                }
            }
        }

        void OnMsgSupperNbombBegin(object obj)
        {
            MsgNbombBegin msg = (MsgNbombBegin)obj;
            if (msg.reason != 0)
            {
                if (msg.seatId == Game.seatId)
                {
                    string tip = Config.Str(msg.str);
                    MessageTip2.Inst.Show(tip, MessageTip2.MessageTypes.skill);
                }
            }
            else
            {
                var nbomb = GameEffect.inst.AddEffect<GameEffectNbomb>("GameEffect_Nbomb_" + msg.seatId);
                nbomb.Init(msg.seatId, 5111);

                EventCenter.Trigger("nbomb_begin", msg.seatId, 5111, msg.reason, msg.isUseDiamond);
            }
        }

        void OnMsgSupperNbombFire(object obj)
        {
            MsgNbombFire msg = (MsgNbombFire)obj;
            Vector2 pos = new Vector2(msg.x, msg.y);
            EventCenter.Trigger("nbomb_fire", msg.seatId, pos);
        }

        void OnMsgSupperNbombExplode(object obj)
        {
            MsgNbombExplode msg = (MsgNbombExplode)obj;

            Vector2 pos = new Vector2(msg.x, msg.y);
            EventCenter.Trigger("nbomb_explode", msg.seatId, msg.win);

            foreach (var item in msg.items)
            {
                int fishId = item.Key;
                long gain = msg.items[fishId];
                

                EventCenter.Trigger("inner_skill_explode_fish", 3, msg.seatId, 0, fishId, gain, 0f, 2205, true, 0);
                if (GameView.inst != null)
                {
                    GameView.inst.FishDie(fishId, 3, msg.seatId, null);
                }

            }
        }
        void OnMsgSkillReturn(object obj)
        {
            MsgSkillReturn msg = (MsgSkillReturn)obj;
            Debug.Log("msg.item.itemId:" + msg.item.itemId + "  msg.item.itemCount:" + msg.item.itemCount);
            HandlerPlayerProperty.inst.RegisterPropertyEvent(0, msg.item.itemCount, msg.item.itemId);
        }
        #endregion

        public void InitPlaySbomb()
        {
            NetCenter.Listen("sbomb_get", OnMsgSbombGet);
            NetCenter.Listen("sbomb_burst", OnMsgSbombBurst);
            NetCenter.Listen("sbomb_locs", OnMsgSbombLoc);

        }
        /// <summary>
        /// The bomb starts only if the fish is still in the view, and its effect is placed at that
        /// fish's UI position.
        /// </summary>
        void OnMsgSbombGet(object obj)
        {
            MsgSbombGet msg = (MsgSbombGet)obj;
            FishView fish = GameView.inst.GetFishByFishId(msg.fishId);
            if (fish == null) return;
            Vector2 pos = GameView.inst.GetFishPosUI(msg.fishId);
            var sbomb = GameEffect.inst.AddEffect<GameEffectBomb>("1402_sbomb_effect");
            sbomb.Init(msg.seatId, pos, msg.burstTimes, msg.fishId, fish.fishResId);
        }

        void OnMsgSbombLoc(object obj)
        {
            MsgSbombLoc msg = (MsgSbombLoc)obj;
            EventCenter.Trigger("sbomb_loc", msg.locs);
        }

        /// <summary>
        /// Each fish in the burst is reported and removed before the seat's burst total is
        /// announced.
        /// </summary>
        void OnMsgSbombBurst(object obj)
        {
            MsgSbombBurst msg = (MsgSbombBurst)obj;
            Dictionary<int, long> items = msg.items;

            foreach (var item in items)
            {

                int fishId = item.Key;
                long gain = items[fishId];

                EventCenter.Trigger("inner_skill_explode_fish", 3, msg.seatId, 0, fishId, gain, 0f, msg.weaponId, true, 0);
                GameView.inst.FishDie(fishId, 3, msg.seatId, null);
            }
            EventCenter.Trigger("sbomb_burst", msg.seatId, msg.loc, msg.gain);
        }

        #region PlayBoss
        public void InitPlayBoss()
        {
            NetCenter.Listen("catch_boss", OnMsgCatchBoss);

            NetCenter.Listen("round_catch_gain", OnMsgRoundCatchGain);
            NetCenter.Listen("fire_phoenix_dead", OnMsgPhoenixExplode);
        }

        /// <summary>
        /// isShowCatch is true only when rounds is 0 and the boss's resource id is not 1525, 1526
        /// or 1501. That resource id is deleted from the fish manager before the events fire.
        /// </summary>
        void OnMsgCatchBoss(object obj)
        {
            MsgCatchBoss msg = (MsgCatchBoss)obj;
            FishView boss = GameView.inst.GetFishByFishId(msg.fId);
            bool isShowCatch = msg.rounds == 0;
            if (boss != null)
            {
                Game.fishManager.DeleteByFishResId(boss.fishResId);
                if (boss.fishResId == 1525 || boss.fishResId == 1526 || boss.fishResId == 1501)
                {
                    isShowCatch = false;
                }
            }

            if (msg.seatId == Game.seatId && msg.boxId > 0)
            {
                GameEffectSettleBox.AddSettleBox(msg.boxId);
            }
            EventCenter.Trigger("catch_success", 3, msg.seatId, 0, msg.fId, msg.items, msg.weaponId, isShowCatch, msg.boxId);
            EventCenter.Trigger("catch_boss", 3, msg.seatId, 0, msg.fId, msg.items, msg.weaponId, msg.rounds, msg.gain, msg.isCarrierBall, msg.awake_round, msg.max_rounds, msg.boxId);
            GameView.inst.FishDie(msg.fId, 3, msg.seatId, msg.items);
        }

        void OnMsgRoundCatchGain(object obj)
        {
            MsgRoundCatchGain msg = (MsgRoundCatchGain)obj;
            Dictionary<int, List<MsgCommonItem>> catchFishes = msg.catchFishes;
            EventCenter.Trigger("boss_catch_round", msg.fId, msg.round, msg.chip, msg.catchFishes);
        }

        /// <summary>
        /// Each caught fish uses only the first item count of its list.
        /// </summary>
        void OnMsgPhoenixExplode(object obj)
        {
            MsgPhoenixExplode msg = (MsgPhoenixExplode)obj;
            Dictionary<int, List<MsgCommonItem>> dic = msg.catchFishes;
            EventCenter.Trigger("boss_catch_round", msg.fId, msg.round, msg.chip);

            foreach (var kv in dic)
            {
                int fishId = kv.Key;
                MsgCommonItem commonItem = kv.Value[0];
                EventCenter.Trigger("inner_skill_explode_fish", 3, msg.seatId, 0, fishId, commonItem.itemCount, 1f, 0, false, msg.fId);
                GameView.inst.FishDie(fishId, 3, msg.seatId, null);
            }
        }
        #endregion

        #region DragonPlate
        public void InitPlayDragonPlate()
        {
            NetCenter.Listen("dragonplate_get", OnMsgDragonPlateGet);
        }

        /// <summary>
        /// Places the dragon plate effect at the fish's current UI position with the server's
        /// scores, index and gain.
        /// </summary>
        void OnMsgDragonPlateGet(object obj)
        {
            MsgDragonPlate msg = (MsgDragonPlate)obj;
            Vector2 pos = GameView.inst.GetFishPosUI(msg.fishId);
            var dp = GameEffect.inst.AddEffect<GameEffectFishDragonPlate>("1410_dragonplate");
            dp.Init(msg.seatId, pos, msg.fishId, msg.scores, msg.index, msg.gain);
        }
        #endregion

        #region Drill
        public void InitPlayDrill()
        {
            NetCenter.Listen("drill_get", OnMsgDrillGet);
            NetCenter.Listen("drill_fire", OnMsgDrillFire);
            NetCenter.Listen("drill_hit", OnMsgDrillHit);
            NetCenter.Listen("drill_over", OnMsgDrillOver);
            NetCenter.Listen("drill_explode", OnMsgDrillExplode);
        }

        /// <summary>
        /// The own drill sets isSkillDrill, which is cleared again on explode. The seat's isDrill
        /// is set here and cleared on fire.
        /// </summary>
        private void OnMsgDrillGet(object obj)
        {
            MsgDrillGet msgDrillGet = (MsgDrillGet)obj;
            FishView fish = GameView.inst.GetFishByFishId(msgDrillGet.fishId);
            if (fish == null) return;

            if (msgDrillGet.userId == Me.userId)
                Game.play.isSkillDrill = true;

            Vector2 pos = GameView.inst.GetFishPosUI(msgDrillGet.fishId);

            EventCenter.Trigger("drill_drop", msgDrillGet.seatId);
            GameEffect.inst.AddEffect<GameEffectDrill>("1401_drill_effect").Init(msgDrillGet.seatId, pos, msgDrillGet.fishId, fish.fishResId);

            PlayerInfo playerInfo = Game.players.Get(msgDrillGet.seatId);
            if (playerInfo != null)
                playerInfo.isDrill = true;
        }

        private void OnMsgDrillFire(object obj)
        {
            MsgDrillFire msg = (MsgDrillFire)obj;
            if (msg.reason != 0) return;

            if (msg.seatId != Game.seatId)
                EventCenter.Trigger("drill_fire", msg.seatId, Position.Percent2ValueUI(msg.x, msg.y), msg.drillFishId);

            PlayerInfo playerInfo = Game.players.Get(msg.seatId);
            if (playerInfo != null) playerInfo.isDrill = false;
        }

        /// <summary>
        /// drill_hit fires for every hit; fish with isCatched 1 are reported and removed.
        /// </summary>
        private void OnMsgDrillHit(object obj)
        {
            MsgDrillHit msg = (MsgDrillHit)obj;

            EventCenter.Trigger("drill_hit", msg.fishId, msg.isCatched);
            if (msg.isCatched == 1)
            {
                EventCenter.Trigger("inner_laser_hit_fish", 3, msg.seatId, 6001, msg.fishId, msg.items, msg.weaponId);
                GameView.inst.FishDie(msg.fishId, 3, msg.seatId, null);
                
            }
        }

        private void OnMsgDrillOver(object obj)
        {
            MsgDrillOver msg = (MsgDrillOver)obj;
            EventCenter.Trigger("drill_over", msg.seatId, msg.drillFishId);
        }

        /// <summary>
        /// Passes the explosion on at its UI position, clears the own drill flag, then reports and
        /// removes each fish.
        /// </summary>
        private void OnMsgDrillExplode(object obj)
        {
            MsgDrillExplode msg = (MsgDrillExplode)obj;
            Dictionary<int, long> items = msg.items;
            Vector2 pos = Position.Percent2ValueUI(msg.x, msg.y);

            EventCenter.Trigger("drill_explode", msg.seatId, pos, items, msg.gain, msg.drillFishId);

            if (msg.userId == Me.userId)
                Game.play.isSkillDrill = false;

            foreach (var kv in items)
            {
                int fishId = kv.Key;
                long gain = kv.Value;
                EventCenter.Trigger("inner_skill_explode_fish", 3, msg.seatId, 6001, fishId, gain, 1f, msg.weaponId, true, 0);
                GameView.inst.FishDie(fishId, 3, msg.seatId, null);
            }
        }
        #endregion Drill

        #region Hammer
        public void InitPlayHammer()
        {
            NetCenter.Listen("drammer_get", OnMsgHammerGet);
            NetCenter.Listen("drammer_fire", OnMsgHammerExplode);
        }

        /// <summary>
        /// Needs both the fish and the effect layer, or the hammer is not shown.
        /// </summary>
        void OnMsgHammerGet(object obj)
        {
            MsgHammerGet msg = (MsgHammerGet)obj;
            FishView fish = GameView.inst.GetFishByFishId(msg.fishId);
            if (fish == null || GameEffect.inst == null) return;
            var hammer = GameEffect.inst.AddEffect<GameEffectHammer>("1402_hammer_effect");
            hammer.Init(msg.seatId, msg.fishId, fish.fishResId);
        }

        /// <summary>
        /// Announces the burst total, then reports and removes each fish.
        /// </summary>
        void OnMsgHammerExplode(object obj)
        {
            MsgHammerFire msg = (MsgHammerFire)obj;
            Dictionary<int, long> items = msg.items;
            EventCenter.Trigger("hammer_burst", msg.seatId, msg.gain);

            foreach (var kv in items)
            {
                int fishId = kv.Key;
                long gain = kv.Value;
                Vector2 pos = GameView.inst.GetFishPosUI(fishId);

                EventCenter.Trigger("inner_skill_explode_fish", 3, msg.seatId, 0, fishId, gain, 1.6f, msg.weaponId, true, 0);
                GameView.inst.FishDie(fishId, 3, msg.seatId, null);
            }
        }
        #endregion

        #region PlayLanternFish

        public void InitPlayLanternFish()
        {
            NetCenter.Listen("boss_warning", OnMsgBossWarning);
            NetCenter.Listen("boss_clear", OnMsgBossClear);
            NetCenter.Listen("boss_start", OnMsgBossStart);
            NetCenter.Listen("killedFishes", OnMsgKilledFishes);
            NetCenter.Listen("tide_warning", OnMsgTideWarning);
            NetCenter.Listen("tide_clear", OnMsgTideClear);
            NetCenter.Listen("tide_start", OnMsgTideStart);
        }

        void OnMsgBossWarning(object obj)
        {
            MsgBossWarning msg = (MsgBossWarning)obj;
        }

        void OnMsgBossClear(object obj)
        {
            MsgBossClear msg = (MsgBossClear)obj;
        }

        void OnMsgBossStart(object obj)
        {
            MsgBossStart msg = (MsgBossStart)obj;
        }
        /// <summary>
        ///场景大鱼庆祝的时候会发布这个消息，客户端需要删除这些鱼
        /// </summary>
        /// <param name="obj"></param>
        void OnMsgKilledFishes(object obj)
        {
            // Removes the fish from the manager first, then plays die type 1 for each one in the
            // view.
            MsgKilledFishes msg = (MsgKilledFishes)obj;//鱼的id
            var fishes = msg.fishes;

            Game.fishManager.DeleteByFishIds(fishes.ToArray());

            for (int i = 0; i < fishes.Count; i++)
            {
                GameView.inst.FishDie(fishes[i], 1, 0, null);
            }
        }

        void OnMsgTideWarning(object obj)
        {
            MsgTideWarning msg = (MsgTideWarning)obj;
        }

        void OnMsgTideClear(object obj)
        {
            MsgTideClear msg = (MsgTideClear)obj;
        }

        void OnMsgTideStart(object obj)
        {
            MsgTideStart msg = (MsgTideStart)obj;
        }
        #endregion

        #region RuLaiShenZhang 如来神掌
        public void InitPlayRuLaiShenZhang()
        {
            NetCenter.Listen("rulaishenzhang_get", OnMsgRuLaiShenZhangGet);
            NetCenter.Listen("rulaishenzhang_fire", OnMsgRuLaiShenZhangExplode);
        }

        /// <summary>
        /// For the own seat the chip reward is registered and its id given to the effect; other
        /// seats pass -1.
        /// </summary>
        void OnMsgRuLaiShenZhangGet(object obj)
        {
            MsgRuLaiShenZhangStart msg = (MsgRuLaiShenZhangStart)obj;
            var effect = GameEffect.inst.AddEffect<GameEffectRuLaiShenZhang>("1409_rulaishengzhang_effect");
            int evetId = -1;
            if (msg.seatId == Game.seatId)
            {
                evetId = HandlerPlayerProperty.inst.RegisterPropertyEvent(40, msg.chip, 101);
            }
            effect.Init(msg.seatId, msg.fishId, msg.rounds, msg.chip, evetId);
        }

        void OnMsgRuLaiShenZhangExplode(object obj)
        {
            MsgRuLaiShenZhangFire msg = (MsgRuLaiShenZhangFire)obj;
            Dictionary<int, long> items = msg.items;
            EventCenter.Trigger("rulaishenzhang_burst", items, msg.seatId, msg.gain, msg.weaponId);
        }
        #endregion

        #region InitPushGift 推送礼包
        public void InitPushGift()
        {
            NetCenter.Listen("game_push_gift_info", OnHandlePushGiftInfoMessage);
            NetCenter.Listen("game_get_push_gift_reward", OnHandleGetGiftMessage);
        }

        /// <summary>
        /// Both push gift handlers pass the raw message to ActivityPushGiftModel unchanged.
        /// </summary>
        void OnHandlePushGiftInfoMessage(object obj)
        {
            ActivityPushGiftModel.inst.HandleUpdateGiftInfoMessage(obj);
        }

        void OnHandleGetGiftMessage(object obj)
        {
            ActivityPushGiftModel.inst.HandleGetGiftMessage(obj);
        }
        #endregion

        #region Rating//吐槽
        public void InitRating()
        {
            NetCenter.Listen("game_pop_tu_cao", OnMsgRatingPopup);
            NetCenter.Listen("game_tu_cao", OnMsgRatingResult);

            NetCenter.Listen("game_reward_tu_cao", OnMsgRewardTuCao);
            NetCenter.Listen("game_get_tu_cao_url", OnMsgUrlTuCao);
        }

        void OnMsgRatingPopup(object obj)
        {
            MsgRatingPopup msg = (MsgRatingPopup)obj;
            // The server's integer is cast to Rating.Source as it is.
            Rating.source = (Rating.Source)msg.source;
        }

        void OnMsgRatingResult(object obj)
        {
            MsgRatingResult msg = (MsgRatingResult)obj;
            // showMessageBox works as a one-shot flag: only the first own result shows thanks.
            if (msg.userId == Me.userId && Rating.showMessageBox)
            {
                Rating.showMessageBox = false;
                MessageBox.Inst.Show("感谢您的反馈!");
            }
        }

        /// <summary>
        /// Reads result.reward_chip and result.code; success shows the chip as item 101.
        /// </summary>
        void OnMsgRewardTuCao(object obj)
        {
            JObject datainfo = (JObject)((JObject)obj).GetValue("result");
            int reward = (int)datainfo.GetValue("reward_chip");
            int code = (int)datainfo.GetValue("code");

            if (code == 0)
            {
                GameReward.Inst.ShowReward(new List<MsgGiftItem>() { new MsgGiftItem(101, reward) });
            }
        }

        /// <summary>
        /// Opens result.res.url only when the code is 0 and the URL is not empty.
        /// </summary>
        void OnMsgUrlTuCao(object obj)
        {
            JObject datainfo = (JObject)((JObject)obj).GetValue("result");
            string url = (string)((JObject)datainfo.GetValue("res")).GetValue("url");
            int code = (int)datainfo.GetValue("code");
            if (code == 0 && url != "")
            {
                Application.OpenURL(url);
            }
        }
        #endregion

        #region Shenniu（神牛）
        public void InitShenniu()
        {
            NetCenter.Listen("shenniu_boss_update", MsgShenniuBossValue);
        }

        private void MsgShenniuBossValue(object obj)
        {
            Debug.Log("MsgShenniuBossValue");
            MsgShenniu msg = (MsgShenniu)obj;
            shenniuValue = msg.value;
            shenniuType = msg.type;
            shenniuMaxValue = msg.maxValue;

           EventCenter.Trigger("boss_shenniu_update", shenniuValue, shenniuMaxValue);
        }
        #endregion
        
        #region shop

        /// <summary>
        /// Order flow: order reply, then a direct SDK payment or a conch buy, then a buy or
        /// delivery reply, then OnProductHandleContent delivers by product type.
        /// </summary>
        public void InitShop()
        {
            //商品列表
            NetCenter.Listen("game_prod_list", OnGetMsgPordList);

            NetCenter.Listen("store_fish_order_transaction", OnGetMsgOrderTransaction);
            NetCenter.Listen("store_fish_buy", OnGetMsgStoreFishBuy);
            NetCenter.Listen("prod_delivery", OnMsgProductDelivery);
            EventCenter.Listen("buy_cancel_ret", OnBuyCancel);
        }

        /// <summary>
        /// Only fires an event; the product list itself is not read here.
        /// </summary>
        private void OnGetMsgPordList(object obj)
        {
            MsgStoreConfigFishUpdate msg = (MsgStoreConfigFishUpdate)obj;
            EventCenter.Trigger("shop_charge_success");
        }


        /// <summary>
        /// Products unknown to ShopData are ignored. DirectBuy goes to SDK payment, and
        /// ConchExChange buys through the server with the order id.
        /// </summary>
        private void OnGetMsgOrderTransaction(object obj)
        {
            MsgStoreFishOrderTransaction result = (MsgStoreFishOrderTransaction)obj;
            if (ShopData.inst.CheckIsProductExist(result.prodId))
            {
                ShopData.CommonProduct product = ShopData.inst.GetProduct(result.prodId);
                if (product.buyType == ShopData.BuyType.DirectBuy)
                {
                    DealDirectBuyProduct(result);
                }
                else if (product.buyType == ShopData.BuyType.ConchExChange)
                {
                    DealHuanquProduct(result);
                }
            }
        }

        /// <summary>
        /// 处理换取商品返回
        /// </summary>
        /// <param name="result"></param>
        void DealHuanquProduct(MsgStoreFishOrderTransaction result)
        {
            // On failure the text is looked up by code, and errorInfo must contain that code or
            // the indexing throws.
            if (result.code == 0)
            {
                NetSender.StoreFishBuy(result.prodId, result.orderId);
            }
            else
            {
                MessageBox.Inst.Show(result.errorInfo[result.code]);
            }
        }

        void DealDirectBuyProduct(MsgStoreFishOrderTransaction result)
        {
            // The order id is saved with the product before the SDK call, so a later delivery can
            // be matched to it.
            if (result.code == 0)
            {
                ShopData.inst.SetOrderId(result.prodId, result.orderId);
                ReqSdkBuy(result.prodId, result.orderId);
            }
            else
            {
                DealBuyFailed(result);
            }
        }
        //发起cp->sdk购买
        public void ReqSdkBuy(string prodId, string orderId)
        {
            // Looks up the product for its description and price, then calls the SDK.
            ShopData.CommonProduct product = ShopData.inst.GetProduct(prodId);
            this.SdkBuy(prodId, orderId, product);
        }
        //产品，编号，价格，回调
        public void SdkBuy(string prodId, string orderId, ShopData.CommonProduct product)
        {
            // Two fixed groups of seven product ids use the direct coin call, with the same
            // arguments in both; every other product uses the diamond pay call.
            if ((prodId == "TY28C000610101") || (prodId == "TY28C001210102") || (prodId == "TY28C003010103") || (prodId == "TY28C009810104") || (prodId == "TY28C019810105") || (prodId == "TY28C032810106") || (prodId == "TY28C064810107"))
            {
                Framework4Unity.Instance.sdkInterface.buyCoinDirect(prodId, product.des, "1", product.price.ToString(), "", orderId, 0, Me.userId);
            }
            else if ((prodId == "TY28C000611101") || (prodId == "TY28C001211102") || (prodId == "TY28C003011103") || (prodId == "TY28C009811104") || (prodId == "TY28C019811105") || (prodId == "TY28C032811106") || (prodId == "TY28C064811107"))
            {
                Framework4Unity.Instance.sdkInterface.buyCoinDirect(prodId, product.des, "1", product.price.ToString(), "", orderId, 0, Me.userId);
            }
            else
            {
                Framework4Unity.Instance.sdkInterface.payDiamond(prodId, "1", product.des, product.price.ToString(), "", orderId, 0, Me.userId);
            }
        }

        /// <summary>
        /// 处理申请订单失败
        /// </summary>
        /// <param name="result"></param>
        private void DealBuyFailed(MsgStoreFishOrderTransaction result)
        {
            // 30300 asks for certification, and 30301 to 30303 show fixed limit texts. Other codes
            // show the server text only if errorInfo has an entry for them.
            if (result.code == 30300)
            {
                EventCenter.Trigger("certification_tip", 2);
                return;
            }
            if (result.code == 30301)
            {
                MessageBox.Inst.Show("根据国家新闻出版署《关于防止未成年人沉迷网络游戏的通知》要求，您未满18周岁，无法进行充值");
                return;
            }
            // 30302，30303 有符合未成年充值限制
            if (result.code == 30302 || result.code == 30303)
            {
                MessageBox.Inst.Show("根据国家新闻出版署《关于防止未成年人沉迷网络游戏的通知》要求，您的充值金额已达上限，无法继续充值");
                return;
            }

            string content;
            if (result.errorInfo.TryGetValue(result.code, out content))
            {
                MessageBox.Inst.Show(content);
            }
        }
        //充值后服务器会主动下发这个业务
        private void OnGetMsgStoreFishBuy(object obj)
        {
            // Unknown products are ignored. HuanQu products end here: a failure shows the
            // localized error, success fires huanqu_success. Other products are delivered only on
            // code 0.
            MsgStoreFishBuy result = (MsgStoreFishBuy)obj;
            ShopData.CommonProduct product = ShopData.inst.GetProduct(result.prodId);

            if (product == null) return;

            if (product.type == ShopData.ProductType.HuanQu)
            {
                if (result.code != 0)
                {
                    MessageBox.Inst.Show(Config.Str(result.errorInfo[result.code]));
                }
                else if (result.code == 0)
                {
                    EventCenter.Trigger("huanqu_success", result.prodId);
                }
                return;
            }
            if (result.code == 0)
            {
                this.OnProductHandleContent(result.content2, result.prodId, result.chip, result.artifactAddition);
            }
        }

        /// <summary>
        /// Delivers by product type. Chip and diamond purchases show the amounts, ask for the store
        /// config and take the price in conch locally; conch purchases add the bought conch. After
        /// any type the charge sound may play and evt_vip_info_change fires.
        /// </summary>
        public void OnProductHandleContent(Dictionary<string, int> rewards, string proId, int chip, MsgArtifactAddition artifactAddition)
        {
            ShopData.CommonProduct product = ShopData.inst.GetProduct(proId);
            if (product == null)
            {
                Debug.LogError("Can not find the product: " + proId);
                return;
            }

            ShopData.ProductType type = product.type;

            switch (type)
            {
                case ShopData.ProductType.Chip:
                    DeliveryChipDiamond(rewards);
                    NetSender.RequestStoreConfig();
                    HandlerPlayerProperty.inst.SubStractConch(product.price);
                    break;
                case ShopData.ProductType.Diamond:
                    DeliveryChipDiamond(rewards);
                    NetSender.RequestStoreConfig();
                    HandlerPlayerProperty.inst.SubStractConch(product.price);
                    break;
                case ShopData.ProductType.Conch:
                    NetSender.RequestStoreConfig();
                    DeliveryChipDiamond(rewards);
                    int conch;

                    rewards.TryGetValue("conch", out conch);

                    HandlerPlayerProperty.inst.AddConch(conch);

                    break;
                case ShopData.ProductType.Member:
                    string file;
                    // Up to 30 remaining days uses the first-purchase text; more days uses the
                    // renewal text.
                    if (Me.monthMemRemainDays <= 30)
                    {
                        file = string.Format(Config.Str("string_yueka"), chip);
                    }
                    else
                    {
                        file = string.Format(Config.Str("string_yuekaxufei"), chip);
                    }

                    EventCenter.Post("noble_gift_buy");
                    HandlerPlayerProperty.inst.AddGold(chip);
                    // The member reward popup opens after the box closes, and only if a check-in
                    // is possible and the player is not in a room.
                    MessageBox.Inst.Show(() =>
                    {
                        if (Me.monthMemCanCheckin && Game.roomId <= 0)
                        {
                            UIPopup.Load("ui_shop", "member_reward");
                        }
                    }, file);
                    break;

                case ShopData.ProductType.Pnnney:
                    ShopData.inst.isPenny = 1;
                    GameReward.Inst.ShowReward(GetRewardDict(rewards), artifactAddition);
                    if (ShopData.inst.isNewerFirstCharge)
                    {
                        ShopData.inst.isBuyNewerFirstCharge = true;
                    }
                    EventCenter.Trigger("penny_charge_success");
                    break;

                case ShopData.ProductType.GrowthFund://成长基金
                    MessageBox.Inst.Show(Config.Str("string_chengzhangjijingoumaiwancheng"));
                    if (Game.playing)
                    {
                        NetSender.SendTableMsg("table_call2", "grow_up_fund_list");
                    }
                    else
                    {
                        NetSender.SendFishMsg("game", "grow_up_fund_list");
                    }
                    ActivityGrowthBigGift.inst.isUnlock = true;
                    EventCenter.Trigger("evt_buy_grow_up_sucess");
                    break;

                case ShopData.ProductType.ShopGift:
                    GameReward.Inst.ShowReward(GetRewardDict(rewards));
                    if (ShopData.inst.isNewStoreOpen)
                    {
                        NetSender.RequestNewGiftStoreConfig();
                    }
                    else
                    {
                        NetSender.SendFishMsg("game", "get_gift_store_shelves");
                    }
                    break;
                case ShopData.ProductType.BruptGift:

                    // gift1 is chosen when it exists and its product id matches; otherwise gift2.
                    if (DoleData.inst.info.gift1 != null && proId == DoleData.inst.info.gift1.prodId)
                    {
                        DoleData.inst.buyGift = DoleData.inst.info.gift1;

                    }
                    else
                    {
                        DoleData.inst.buyGift = DoleData.inst.info.gift2;
                    }
                    EventCenter.Trigger("dole_buy", proId);
                    break;
                case ShopData.ProductType.GunGift:
                    EventCenter.Trigger("weapon_gift_buy", proId);
                    break;
                case ShopData.ProductType.PrarlGift:
                    EventCenter.Trigger("ZHENZHU_BANKRUPT_BUY_SUCCESS", artifactAddition, GetRewardDict(rewards));
                    break;

                case ShopData.ProductType.AmassFortunes:
                    int num;

                    if (!rewards.TryGetValue("chip", out num))
                    {
                        num = 0;
                    }
                    MessageBox.Inst.Show(Config.Str("string_zhaocaijinbaogoumaichenggong"));
                    break;
                case ShopData.ProductType.HuanQu:
                    EventCenter.Trigger("huanqu_success", proId);
                    break;
                case ShopData.ProductType.Caishen:
                    GameReward.Inst.ShowReward(GetRewardDict(rewards));
                    break;
                case ShopData.ProductType.DailyGift:
                case ShopData.ProductType.WeeklyGift:
                case ShopData.ProductType.MonthGift:
                    GameReward.Inst.ShowReward(GetRewardDict(rewards));
                    NetSender.SendFishMsg("game", "get_new_gift_store_shelves");
                    break;
                case ShopData.ProductType.BallinkoBall:

                    break;
                default:
                    EventCenter.Trigger("evt_on_productdelivery", proId);

                    break;
            }

            if (Game.isLzlAudioOpen)
            {
                Audio.PlayEffect("linzhiling_activity_charge", false, null);//活动充值买礼包音效
            }
            EventCenter.Trigger("evt_vip_info_change");
        }

        public void DeliveryChipDiamond(Dictionary<string, int> content)
        {
            int chip;

            // Missing keys count as 0. The text depends on which amounts are non-zero: none gives
            // the generic text, chip 0 the diamond text, diamond 0 the chip text, both the
            // combined text. chip 5000 with no diamond or conch uses the chip text with 5000.
            if (!content.TryGetValue("chip", out chip))
            {
                chip = 0;
            }
            int dmd;

            if (!content.TryGetValue("diamond", out dmd))
            {
                dmd = 0;
            }

            int conch;
            if (!content.TryGetValue("conch", out conch))
            {
                conch = 0;
            }

            string con = "";

            if (chip == 0 && dmd == 0 && conch == 0)
            {
                con =  Config.Str("string_chongzhihaoqi");
            }
            else if (chip == 0)
            {
                con = string.Format(Config.Str("string_zuanshihaoqi"), dmd);
            }
            else if (dmd == 0)
            {

                con =string.Format(Config.Str("string_jinbihaoqi"), chip);
            }
            else
            {
                con = string.Format(Config.Str("string_zuanshijinbihaoqi"), chip,dmd);
            }

            // A non-zero conch amount replaces whichever text was chosen above.
            if (conch != 0)
            {
                con = string.Format(Config.Str("string_dianquanhaoqi"), conch);
            }

            // Gold and diamonds are added locally at once; missing amounts add 0.
            HandlerPlayerProperty.inst.AddGold(chip);
            HandlerPlayerProperty.inst.AddDiamond(dmd);

            // 新增需求，活动1中，购买金币时，需要特殊处理tip展示
            if (chip != 0 && dmd == 0 && conch == 0 && ActivityLuckyWheelModel.isActivityOpen && ActivityLuckyWheelModel.activityStep != 0)
            {
                LuckyWheelMessageBox.Inst.Show(con);
                EventCenter.Trigger("shop_change_close");
            }
            else
            {
                MessageBox.Inst.Show(con);
            }

            // An item popup follows only when the content has more than one key.
            if (content.Count > 1)
            {
                GameReward.Inst.ShowReward(GetRewardDict(content));
            }

        }

        public static List<MsgGiftItem> GetRewardDict(Dictionary<string, int> rewards)
        {
            // Each reward name is mapped to a client id. Entries mapped to 3089 are dropped, while
            // unknown names map to 0 and are kept.
            List<MsgGiftItem> itemList = new List<MsgGiftItem>();
            foreach (var reward in rewards)
            {
                int count = reward.Value;
                int id = GetItemIdInClient(reward.Key);
                if (id != 3089)
                {
                    MsgGiftItem item = new MsgGiftItem(id, count);
                    itemList.Add(item);
                }
            }
            return itemList;
        }

        public static int GetItemIdInClient(string itemName)
        {
            // Plain names and "user:" names share ids. An "item:" name takes the four characters
            // after the first character of the part after the colon, so "item:13106" gives 3106.
            // That part must have at least five characters or Substring throws.
            if (itemName.Equals("user:diamond") || itemName.Equals("diamond"))
            {
                return 102;
            }
            else if (itemName.Equals("user:chip") || itemName.Equals("chip"))
            {
                return 101;
            }
            else if (itemName.Equals("user:medal") || itemName.Equals("medal") || itemName.Equals("user:coupon") || itemName.Equals("coupon"))
            {
                return 103;
            }
            else if (itemName.Equals("user:conch") || itemName.Equals("conch"))
            {
                return 108;
            }
            else if (itemName.StartsWith("item:", StringComparison.Ordinal))
            {
                return int.Parse(itemName.Split(new char[] { ':' })[1].Substring(1, 4));
            }
            else
            {
                return 0;
            }
        }

        public void OnMsgProductDelivery(object msg)
        {
            // Error deliveries are only logged. Otherwise the content is delivered, the store is
            // told, and the payment is reported with the product price when the product is known.
            MsgProductDelivery result = (MsgProductDelivery)msg;
            if (result.isError)
            {
                Debug.Log("OnProductDelivery Error");

                return;
            }
            string orderId = result.orderId;
            string proId = result.prodId;

            OnProductHandleContent(result.content2, proId, result.chip, result.artifactAddition);

            StoreEx.inst.OnDelivery(proId);

            EventCenter.Trigger("evt_conch_success");
            ShopData.CommonProduct product = ShopData.inst.GetProduct(proId);
            if (product != null)
            {
                Framework4Unity.Instance.sdkInterface.ReportPay(proId, product.price);
            }
        }

        private void OnBuyCancel(params object[] a)
        {
            // Shown for the local buy_cancel_ret event, whatever its arguments.
            MessageBox.Inst.Show("哎～～充值未能成功！渔场里又少了一个高富帅了！");
        }
        #endregion

        #region ShopGift 商店礼包
        public void InitShopGift()
        {
            NetCenter.Listen("game_get_gift_store", OnMsgGiftStore);//获取礼包信息
            NetCenter.Listen("game_gift_store_free_get", OnMsgGiftStoreFreeGet);
            NetCenter.Listen("game_get_new_gift_store", OnMsgNewGiftStore);//获取新礼包信息
        }

        //获取礼包信息
        void OnMsgGiftStore(object obj)
        {
            // Replaces the gift packages before the event fires.
            MsgGiftStore msg = (MsgGiftStore)obj;

            ShopGiftData.inst.packages = msg.packages;

            EventCenter.Trigger("get_gift_store");
        }
        //获取新礼包信息
        void OnMsgNewGiftStore(object obj)
        {
            // Replaces the day, week and month lists together before get_new_gift_store fires.
            MsgNewGiftStore msg = (MsgNewGiftStore)obj;

            ShopData.inst.dayLists = msg.dayLists;
            ShopData.inst.weekLists = msg.weekLists;
            ShopData.inst.monthLists = msg.monthLists;

            EventCenter.Trigger("get_new_gift_store");
        }

        void OnMsgGiftStoreFreeGet(object obj)
        {
            // Success shows the rewards and refreshes the store list, from the new or the old
            // store depending on isNewStoreOpen; a failure shows a localized box.
            MsgGiftStoreReward msg = (MsgGiftStoreReward)obj;
            if (msg.code == 0)
            {
                GameReward.Inst.ShowReward(msg.rewards);

                if (ShopData.inst.isNewStoreOpen)
                {
                    NetSender.RequestNewGiftStoreConfig();
                }
                else
                {
                    NetSender.SendFishMsg("game", "get_gift_store_shelves");
                }

            }
            else
            {
                MessageBox.Inst.Show(Config.Str("string_lingqushibai"));
            }
        }
        #endregion

        #region NewBieTask
        public void InitNewBieTask()
        {
            // Reading inst creates the model if needed; the value itself is discarded.
            var _ = NewbieTaskModel.inst;
        }
        #endregion
    }
}
