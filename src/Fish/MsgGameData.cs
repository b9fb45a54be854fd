/*
 * Turns a server reply's JSON into typed game data. The constructor takes a JObject, reads
 * result.gameId and result.userId, then walks result.gdata and copies its values into a freshly
 * created GData, using the Int, Bool, Long, Double and String helpers from MsgBase for scalars.
 * Nested objects and arrays become GData's inner classes, lists and dictionaries. Many are built
 * only when their key is present, so absent sections leave fields null or at their initializers.
 * Order matters in one place, because the recharge gift list tests isNewRechargeOpen, which must
 * already be read. laserSaleStatus is also copied into the shared Me state when the reply's game
 * id matches Global.gameId.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System.Diagnostics;
using Fish;

namespace Fish
{
	/// <summary>
	/// Holds the ids from the reply and the GData built from it. All parsing happens in the
	/// constructor, so an instance is fully populated once construction returns. There is no
	/// try/catch, so a failing cast in any section stops construction with an exception.
	/// </summary>
	public class MsgGameData:MsgBase
	{
		/// <summary>
		/// Expects obj to contain a "result" object, which itself contains a "gdata" object; both
		/// are cast directly, and a reply without them stops with an exception before gdata is
		/// filled. Each message gets a new GData, so the lists that GData pre-creates start empty
		/// and appended entries never carry over from an earlier message.
		/// </summary>
		public MsgGameData(JObject obj)
		{

			JObject _result = (JObject) obj.GetValue ("result");
			gameId = Int (_result, "gameId", 0);
			userId = Int (_result, "userId", 0);
			JObject _gdata =(JObject) _result.GetValue ("gdata");
            gdata = new GData();
			// Checking the key first keeps achievement_open at false when the server omits it. The
			// logged value is read again from the JSON, not from the field.
			if (_gdata["achievement_open"]!=null)
            {
				gdata.achievement_open = Bool(_gdata, "achievement_open", false);
                UnityEngine.Debug.Log("gdata.chievement_open:" + Bool(_gdata, "achievement_open", false));
            }
			if (_gdata["lzl_audio"]!=null)
            {
				gdata.lzl_audio = Bool(_gdata, "lzl_audio", false);
                UnityEngine.Debug.Log("gdata.lzl_audio:" + Bool(_gdata, "lzl_audio", false));
            }

            // Appends every array entry as a string to curUseArtifact, which GData creates up
            // front. The same array is read again further down into the separate artifact list.
            if (_gdata["artifact"] != null)
			{
				JArray artifact = (JArray)_gdata.GetValue ("artifact");
				for (int i = 0; i < artifact.Count; i++)
				{
					gdata.curUseArtifact.Add((string) artifact[i]);
				}
			}

			// Every property of artifact_detail becomes one dictionary entry from name to integer
			// value. JObject property names are unique, so Add does not meet a duplicate key here.
			if (_gdata["artifact_detail"] != null) {
				gdata.artifact_detail = new Dictionary<string, int> ();
				IEnumerator<KeyValuePair<string,JToken>> enumerator = (((JObject)_gdata.GetValue ("artifact_detail"))).GetEnumerator ();
				while (enumerator.MoveNext ()) {
					var item = enumerator.Current;
					gdata.artifact_detail.Add (item.Key, (int)item.Value);
				}

			}
			// Integers are appended to the pre-created present_limit_items list, so that list is
			// empty rather than null when the key is missing.
			if (_gdata["present_limit_items"] != null)
			{
				JArray artifact = (JArray)_gdata.GetValue ("present_limit_items");
				for (int i = 0; i < artifact.Count; i++)
				{
					gdata.present_limit_items.Add((int) artifact[i]);
				}
			}
            // firstRecharge stays null unless the server sends this object, so callers must check
            // it before reading isFirstRecharged or reward.
            if (_gdata["firstRecharge"] != null)
            {
                JObject fr = (JObject)_gdata.GetValue("firstRecharge");
                gdata.firstRecharge = new GData.FirstRecharge();
                gdata.firstRecharge.isFirstRecharged = Bool(fr, "isFirstRecharged", false);
                gdata.firstRecharge.reward = Int(fr, "reward", 0);
            }
            // Unlike present_limit_items, rareGunLists is only allocated here, so it is null when
            // rareGunIds is absent.
            if (_gdata["rareGunIds"] != null)
            {
                gdata.rareGunLists = new List<int>();
                JArray artifact = (JArray)_gdata.GetValue("rareGunIds");
                for (int i = 0; i < artifact.Count; i++)
                {
                    gdata.rareGunLists.Add((int)artifact[i]);
                }
            }
            // Same name-to-integer copy as artifact_detail, into rareGunDict; the dictionary stays
            // null when rareGunLevelInfo is absent.
            if (_gdata["rareGunLevelInfo"] != null)
            {
                gdata.rareGunDict = new Dictionary<string, int>();
                IEnumerator<KeyValuePair<string, JToken>> enumerator = (((JObject)_gdata.GetValue("rareGunLevelInfo"))).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var item = enumerator.Current;
                    string key = item.Key;
                    gdata.rareGunDict.Add(item.Key, (int)item.Value);
                }

            }
            // sell_items is copied the same way into sellLists, which is a dictionary keyed by
            // property name, not a list, and null when the key is missing.
            if (_gdata["sell_items"] != null)
            {
                gdata.sellLists = new Dictionary<string, int>();
                IEnumerator<KeyValuePair<string, JToken>> enumerator = (((JObject)_gdata.GetValue("sell_items"))).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var item = enumerator.Current;
                    string key = item.Key;
                    gdata.sellLists.Add(item.Key, (int)item.Value);
                }

            }
            // These scalars are read without a presence check, so what they hold for a missing key
            // depends on the inherited Int and Bool helpers.
            gdata.memCard = Int(_gdata, "memCard", 0);
			gdata.checkIn = Int(_gdata, "checkIn", 0);
			gdata.isShowTravel = Int(_gdata, "isShowTravel", 0);
			gdata.isShowTravelAll = Int(_gdata, "isShowTravelAll", 0);
			gdata.penny = Int(_gdata, "penny", 0);
			gdata.pennyType = Int(_gdata, "penny_type", 0);
			gdata.TY28T000102_bought = Int(_gdata, "TY28T000102_bought", 0);
			gdata.push = Int (_gdata, "push", 0);
			gdata.isnewshare = Bool(_gdata, "isnewshare", false);
			gdata.BIShareState = Int (_gdata, "BIShareState", 0);
            // Guarded so the flag stays false when absent. isNewRechargeOpen must be set before
            // the newRechargeGiftInfo block, because that block tests it.
            if (_gdata["isNewStoreOpen"]!=null)
            {
                gdata.isNewStoreOpen = Bool(_gdata, "isNewStoreOpen", false);
            }
            if (_gdata["isNewRechargeOpen"] != null)
            {
                gdata.isNewRechargeOpen = Bool(_gdata, "isNewRechargeOpen", false);
            }
            if (_gdata["firstRechargeBuyTimes"] != null)
            {
                gdata.firstRechargeBuyTimes = Int(_gdata, "firstRechargeBuyTimes", 0);
            }
            // The gift list is built only when isNewRechargeOpen is true and the nested "res"
            // object exists; otherwise newRechargeGiftInfos stays null and newRechargeGiftEndtime
            // stays 0. Each property of res becomes one NewRechargeGiftInfo: its name is the
            // productId, and its object value supplies buy_count and wing. For example, res {"p1":
            // {"buy_count": 2, "wing": 5}} yields productId "p1", buy_count 2 and wingId 5.
            if (_gdata["newRechargeGiftInfo"] != null)
            {
                JObject fr = (JObject)_gdata.GetValue("newRechargeGiftInfo");

                JObject buycount = (JObject)fr.GetValue("res");
                if (gdata.isNewRechargeOpen && buycount != null)
                {
                    IEnumerator<KeyValuePair<string,JToken>> enumerator = buycount.GetEnumerator();
                    gdata.newRechargeGiftInfos = new List<GData.NewRechargeGiftInfo>();
                    gdata.newRechargeGiftEndtime = Long(fr, "end_ts", 0);
                     while (enumerator.MoveNext()) {
					KeyValuePair<string,JToken> item = enumerator.Current;
                        GData.NewRechargeGiftInfo newRechargeGiftInfos = new GData.NewRechargeGiftInfo();
                        newRechargeGiftInfos.buy_count = Int((JObject)item.Value, "buy_count", 0);
                        newRechargeGiftInfos.productId = item.Key;
                        newRechargeGiftInfos.wingId= Int((JObject)item.Value, "wing", 0);
                        gdata.newRechargeGiftInfos.Add (newRechargeGiftInfos);
				}
 }
            }

            // shareInfo is created only when the object is sent, and each integer field is copied
            // from the JSON key of the same name.
            if (_gdata["shareInfo"]!=null)
            {
                JObject shareInfo = (JObject)_gdata.GetValue("shareInfo");
                gdata.shareInfo = new GData.ShareInfo();
                gdata.shareInfo.cj = Int(shareInfo, "cj", 0);
                gdata.shareInfo.dns = Int(shareInfo, "dns", 0);
                gdata.shareInfo.dnsup = Int(shareInfo, "dnsup", 0);
                gdata.shareInfo.dtfx = Int(shareInfo, "dtfx", 0);
                gdata.shareInfo.fxzl = Int(shareInfo, "fxzl", 0);
                gdata.shareInfo.hdfx = Int(shareInfo, "hdfx", 0);
                gdata.shareInfo.hfs = Int(shareInfo, "hfs", 0);
                gdata.shareInfo.hyyq = Int(shareInfo, "hyyq", 0);
                gdata.shareInfo.jjc = Int(shareInfo, "jjc", 0);
                gdata.shareInfo.xns = Int(shareInfo, "xns", 0);

            }
			gdata.autoHallNotice = Int (_gdata, "autoHallNotice", 0);
			gdata.openUserUpgrade = Int (_gdata, "openUserUpgrade", 0);
			gdata.login_auth_tip = Int (_gdata, "login_auth_tip", 0);
			gdata.recharge_auth_tip = Int (_gdata, "recharge_auth_tip", 0);
			gdata.game_adult = Int (_gdata, "game_adult", 0);
			gdata.new_certification = Int (_gdata, "new_certification", 0);
			gdata.login_out_show = Int (_gdata, "login_out_show", 0);

            // The value is converted with as, not a direct cast, so a non-object value reaches the
            // helpers as null instead of throwing on this line. menuWords itself is only allocated
            // when the key exists.
            if (_gdata["menuWords"] != null)
            {
                JObject k = _gdata.GetValue("menuWords") as JObject;

                gdata.menuWords = new GData.MenuWords();
                gdata.menuWords.communicate = String(k, "communicate", "");
                gdata.menuWords.cs = String(k, "cs", "");
                gdata.menuWords.cstype = Int(k, "cstype", 0);
                gdata.menuWords.huanqu =Int(k, "huanqu", 0);

            }

			gdata.isShowLotteryPool = Bool (_gdata, "isShowLotteryPool", false);
	


				gdata.certificationStatus = Bool (_gdata, "certificationStatus", false);
				gdata.tradeStatus = Int (_gdata, "tradeStatus", 0);
			// laserSaleStatus is read only for replies whose gameId equals Global.gameId. For
			// other games it stays false and the shared Me.laserSaleStatus is left untouched, so a
			// reply about another game cannot overwrite the current game's value.
			if (gameId == Global.gameId) {
				gdata.laserSaleStatus = Bool (_gdata, "laserSaleStatus", false);
				Me.laserSaleStatus = gdata.laserSaleStatus;
			}

				gdata.canChatWithFriends = Bool (_gdata, "canChatWithFriends", false);
				gdata.gzh = Int (_gdata, "gzh", 0);
				gdata.isNewWeaponForgeOpen = Int (_gdata, "isNewWeaponForgeOpen", 0);
				gdata.memberCardAddRatio = Int (_gdata, "memberCardAddRatio", 0);

            // Both timestamps are read as long and only when present, so an absent key leaves its
            // field at 0.
            if (_gdata["auto_fire_end_ts"] != null)
                gdata.auto_fire_end_ts = Long(_gdata, "auto_fire_end_ts", 0);

            if (_gdata["baicaishen_new_user_end_time"] != null)
                gdata.investNewUserEndTS = Long(_gdata, "baicaishen_new_user_end_time", 0);

            // Every SharePointIds field is a string taken from the JSON key of the same name. The
            // whole object stays null when sharePointIds is missing.
            if (_gdata["sharePointIds"]!=null)
            {
                JObject k = _gdata.GetValue("sharePointIds") as JObject;

                gdata.sharePointIds = new GData.SharePointIds();
                gdata.sharePointIds.cjfx = String(k, "cjfx", "");
                gdata.sharePointIds.djfx = String(k, "djfx", "");
                gdata.sharePointIds.hbfx =String(k, "hbfx", "");
                gdata.sharePointIds.hdfx = String(k, "hdfx", "");
                gdata.sharePointIds.hyyq = String(k, "hyyq", "");
                gdata.sharePointIds.hyzh = String(k, "hyzh", "");
                gdata.sharePointIds.jjj = String(k, "jjj", "");
                gdata.sharePointIds.jjjgg = String(k, "jjjgg", "");
                gdata.sharePointIds.scfx = String(k, "scfx", "");
                gdata.sharePointIds.scgg = String(k, "scgg", "");
                gdata.sharePointIds.sign = String(k, "sign", "");
                gdata.sharePointIds.signgg = String(k, "signgg", "");
                gdata.sharePointIds.sjfx = String(k, "sjfx", "");
                gdata.sharePointIds.sjgg = String(k, "sjgg", "");
                gdata.sharePointIds.sscs = String(k, "sscs", "");
                gdata.sharePointIds.sslx = String(k, "sslx", "");
                gdata.sharePointIds.table = String(k, "table", "");
               

            }

				gdata.authType = Int (_gdata, "authType", 0);
				gdata.bigNianType = Int (_gdata, "bigNianType", 0);
            // startTime and endTime are kept as the strings the server sends; no date parsing
            // happens here.
            if (_gdata["limitTimeInfo"] != null)
            {
                JObject k = _gdata.GetValue("limitTimeInfo") as JObject;

                gdata.limitTimeInfo = new GData.LimitTimeInfo();
                gdata.limitTimeInfo.startTime = String(k, "startTime", "");
                gdata.limitTimeInfo.endTime = String(k, "endTime", "");
              


            }
				gdata.isShowGrowUPFund = Bool (_gdata, "isShowGrowUPFund", false);

			gdata.headUrl = String(_gdata, "headUrl", "");
			gdata.fishFirst = Int (_gdata, "fishFirst", 0);
			gdata.activityCheckin = Int (_gdata, "activityCheckin", 0);
			gdata.unionId = Int (_gdata, "unionId", 0);
			gdata.newFreeGold = Int (_gdata, "newFreeGold", 0);
			gdata.lastlogin = String (_gdata, "lastlogin", "");
			gdata.nslogin = Int (_gdata, "nslogin", 0);
			gdata.exp = Int (_gdata, "exp", 0);
			gdata.level = Int (_gdata, "level", 0);
			gdata.master_point = Int (_gdata, "master_point", 0);
			gdata.gunLevel = Int (_gdata, "gunLevel", 0);
			gdata.lotteryFishNum = Int (_gdata, "lotteryFishNum", 0);
			gdata.lotteryPool = Int (_gdata, "lotteryPool", 0);
			gdata.userGuideStep = Int (_gdata, "userGuideStep", 0);
			gdata.luckyTurntableTimes = Int (_gdata, "luckyTurntableTimes", 0);
			gdata.dressWing = Int (_gdata, "dressWing", 0);
			gdata.newshareCount = Int (_gdata, "newshareCount", 0);
			gdata.newVersionNotify = String(_gdata, "newVersionNotify", "");
			gdata.isNeedNewUserGuide = Bool (_gdata, "isNeedNewUserGuide", false);
			gdata.hasLoginFromMyCollectGames = Bool (_gdata, "hasLoginFromMyCollectGames", false);
			gdata.hasGotEveryDayReward = Bool (_gdata, "hasGotEveryDayReward", false);
			gdata.curDayShareCount = String(_gdata, "curDayShareCount", "");
			// nowServerTime is read as a double, and new_exp and new_total_exp as long while
			// new_level stays int. The underscored JSON names are stored in camel-case fields.
			gdata.nowServerTime = Double (_gdata, "nowServerTime", 0);
			gdata.newExp = Long( _gdata, "new_exp", 0);
            gdata.newLevel = Int(_gdata, "new_level", 0);
			gdata.newTotalExp = Long (_gdata, "new_total_exp", 0);
			gdata.gunCrgId = Int (_gdata, "gunCrgId", 0);
            // These guarded card-book and conch flags keep their field initializers when their key
            // is missing, which is 0 for all but one of them.
            if (_gdata["isConchStore"] != null)
            {
                gdata.isConchStore = Int(_gdata, "isConchStore", 0);
            }
            if (_gdata["card_book_icon"] != null)
            {
                gdata.card_book_icon = Int(_gdata, "card_book_icon", 0);
            }

            // The field is initialized to 1 and the helper is also given 1, so both a missing key
            // and the helper's fallback mean 1 rather than 0.
            if (_gdata["is_show_cardbook_reward_in_lottery_task"] != null)
            {
                gdata.is_show_cardbook_reward_in_lottery_task = Int(_gdata, "is_show_cardbook_reward_in_lottery_task", 1);
            }

            if (_gdata["card_book_season_open"] != null)
            {
                gdata.card_book_season_open = Int(_gdata, "card_book_season_open", 0);
            }
            if (_gdata["conch_lottery_icon"] != null)
            {
                gdata.conch_lottery_icon = Int(_gdata, "conch_lottery_icon", 0);

            }
            // jjjShare and signShare share the ShareConfig shape and are parsed identically; each
            // is null unless its object is present.
            if (_gdata["jjjShare"] != null)
            {
                JObject shareInfo = (JObject)_gdata.GetValue("jjjShare");
                gdata.jjjShare = new GData.ShareConfig();
                gdata.jjjShare.code = Int(shareInfo, "code", 0);
                gdata.jjjShare.count = Int(shareInfo, "count", 0);
                gdata.jjjShare.needShareGroup = Int(shareInfo, "needShareGroup", 0);

            }
            if (_gdata["signShare"] != null)
            {
                JObject shareInfo = (JObject)_gdata.GetValue("signShare");
                gdata.signShare = new GData.ShareConfig();
                gdata.signShare.code = Int(shareInfo, "code", 0);
                gdata.signShare.count = Int(shareInfo, "count", 0);
                gdata.signShare.needShareGroup = Int(shareInfo, "needShareGroup", 0);
            }


            gdata.isRewardedWeekGift = Bool(_gdata, "isRewardedWeekGift", false);
            gdata.canGetComeBackReward = Bool(_gdata, "canGetComeBackReward", false);
            gdata.isShowGuideFlow = Bool(_gdata, "isShowGuideFlow", false);
            gdata.isShowCmtbMatch = Int(_gdata, "isShowCmtbMatch", 0);

            gdata.isNewYearCheckInOpen = Bool(_gdata, "isNewYearCheckInOpen", false);

            gdata.newUser3GiftDays = Int(_gdata, "newUser3GiftDays", 0);
            gdata.hw_customer_service = Int(_gdata, "hw_customer_service", 0);
            gdata.is_need_new_user_guide = Int(_gdata, "is_need_new_user_guide", 0);
            gdata.is_user_guide_fast_forward = Bool(_gdata, "is_user_guide_fast_forward", false);
            gdata.is_need_lottery_guide = Int(_gdata, "is_need_lottery_guide", 0);
            // When the String helper renders is_need_new_user_guide_v3 as the text "null", the
            // flag becomes 0 and the asset info is skipped. In that case new_user_guide_chip keeps
            // its initializer of 4000 and new_user_guide_diamond stays 0.
            if (String(_gdata, "is_need_new_user_guide_v3", "").Equals("null"))
            {
                gdata.is_need_new_user_guide_v3 = 0;
            }
            else
            {
                gdata.is_need_new_user_guide_v3 = Int(_gdata, "is_need_new_user_guide_v3", 0);


                // HasValues is false for an empty object, so {} is treated like a missing key and
                // leaves the chip and diamond defaults in place. Only when it holds values are
                // chip and diamond read as long.
                if (_gdata.GetValue("new_user_guide_asset_info") != null && _gdata.GetValue("new_user_guide_asset_info").HasValues)
                {
                    JObject new_user_data = (JObject)_gdata.GetValue("new_user_guide_asset_info");

                    gdata.new_user_guide_chip = Long(new_user_data, "chip", 0);
                    gdata.new_user_guide_diamond = Long(new_user_data, "diamond", 0);
                    UnityEngine.Debug.Log("------------new_user_data");
                }
                else
                {
                    UnityEngine.Debug.Log("!_gdata.GetValue(new_user_guide_asset_info).HasValues");
                }

            }
            gdata.novice_activity_flag = Int(_gdata, "novice_activity_flag", 0);

            // A product_descs object must exist inside card_book_send_card_info, because it is
            // enumerated without a null check. Each of its properties becomes a name-to-string
            // entry in productDescs, next to the send_open_state integer.
            if (_gdata["card_book_send_card_info"] != null)
            {//赠送功能
                gdata.shopSendCardInfo = new GData.CardBookSendCardInfo();
                gdata.shopSendCardInfo.productDescs = new Dictionary<string, string>();
                JObject card_book_send_card_info = (JObject)_gdata.GetValue("card_book_send_card_info");
                JObject product_descs = (JObject)card_book_send_card_info.GetValue("product_descs");
                gdata.shopSendCardInfo.send_open_state = Int(card_book_send_card_info, "send_open_state", 0);
                IEnumerator<KeyValuePair<string, JToken>> enumerator = product_descs.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    var item = enumerator.Current;
                    string k = item.Key;
                    string v = (string)item.Value;
                    gdata.shopSendCardInfo.productDescs.Add(k, v);
                }
            }


            // This section is tested with ContainsKey rather than the indexer. Days and rewards
            // are read only under the fixed keys "1" through "7". rewards must hold an array under
            // each of those keys, because each array's Count is read directly.
            if (_gdata.ContainsKey("high_vip_come_back_info"))
            {//高价值老玩家回归
                gdata.highVipBack = new GData.HighVipBack();
                JObject high_vip_other_info = (JObject)_gdata.GetValue("high_vip_come_back_info");
                gdata.highVipBack.uidType = Int(high_vip_other_info, "uidType", 0);
                gdata.highVipBack.is_login_first = Int(high_vip_other_info, "is_login_first", 0);
                gdata.highVipBack.leftSeconds = Int(high_vip_other_info, "leftSeconds", 0);

                gdata.highVipBack.dayIndex = Int(high_vip_other_info, "dayIndex", 0);
                gdata.highVipBack.days = new Dictionary<int, MsgHighVipBackStatus.DayInfo>();
                JObject days = (JObject)high_vip_other_info.GetValue("days");
                // Fills days with integer keys 1 to 7 from the JSON's string keys. Each DayInfo
                // copies day as a string and value, state and target as integers.
                for (int d = 1; d <= 7; d++)
                {
                    JObject cur_day = (JObject)days.GetValue(d.ToString());
                    MsgHighVipBackStatus.DayInfo day_info = new MsgHighVipBackStatus.DayInfo();
                    day_info.day = String(cur_day, "day", "");
                    day_info.value = Int(cur_day, "value", 0);
                    day_info.state = Int(cur_day, "state", 0);
                    day_info.target = Int(cur_day, "target", 0);
                    gdata.highVipBack.days.Add(d, day_info);
                }
                gdata.highVipBack.rewards = new Dictionary<int, List<MsgHighVipBackReward.RewardItem>>();
                JObject rewards = (JObject)high_vip_other_info.GetValue("rewards");
                // cj is reset for every day, so the id merging below applies only within one day's
                // rewards.
                for (int d = 1; d <= 7; d++)
                {
                    List<MsgHighVipBackReward.RewardItem> items = new List<MsgHighVipBackReward.RewardItem>();
                    JArray cur_day = (JArray)rewards.GetValue(d.ToString());
                    bool cj = false;
                    for (int i = 0; i < cur_day.Count; i++)
                    {
                        MsgHighVipBackReward.RewardItem rewardItem = new MsgHighVipBackReward.RewardItem();
                        JObject item = (JObject)cur_day[i];
                        rewardItem.itemCount = Int(item, "count", 0);
                        string name = String(item, "name", "");
                        // The two user: names map to the fixed ids 101 and 102. Any other name is
                        // split on ":1" and the piece after the first occurrence is parsed as the
                        // id, so "x:13112" gives 3112. A name without ":1" makes the index-1
                        // lookup throw.
                        if (name == "user:chip")
                        {
                            rewardItem.itemId = 101;
                        }
                        else if (name == "user:diamond")
                        {
                            rewardItem.itemId = 102;
                        }
                        else rewardItem.itemId = int.Parse(name.Split(new string[] { ":1" }, System.StringSplitOptions.None)[1]);
                        // Ids 3111 through 3115 collapse into one entry with id 3511. The first
                        // such item of the day keeps its own count and is relabelled. Any later
                        // ones that day are skipped by continue, and their counts are not added.
                        // Example: a day listing 3112 with count 1 and then 3114 with count 2
                        // yields a single 3511 entry with count 1.
                        if (rewardItem.itemId >= 3111 && rewardItem.itemId <= 3115)
                        {
                            if (cj)
                            {
                                continue;
                            }
                            cj = true;
                            rewardItem.itemId = 3511;
                        }
                        items.Add(rewardItem);
                    }
                    gdata.highVipBack.rewards.Add(d, items);
                }
            }
            gdata.show_troy=Bool(_gdata, "show_troy", false);

            gdata.show_chat = Int(_gdata, "show_chat", 0);

            // show_ad_video is true only when the integer equals 1; 0, 2 or any other value gives
            // false.
            gdata.show_ad_video= Int(_gdata, "show_ad_video", 0)==1;
            gdata.show_video_name = String(_gdata, "show_video_name", "");
            gdata.wx_share_multi_boss= Int(_gdata, "wx_share_multi_boss", 0);
            gdata.wx_share_multi_caishen = Int(_gdata, "wx_share_multi_caishen", 0);
            gdata.betTimes = Int(_gdata, "betTimes", 0);
            gdata.unLockMap = Int(_gdata, "unLockMap", 0);
            gdata.gain = Int(_gdata, "gain", 0);
            gdata.artifactAddUp = Int(_gdata, "artifactAddUp", 0);
            gdata.pieceCnt = Int(_gdata, "pieceCnt", 0);
            gdata.pieceAddUp = Int(_gdata, "pieceAddUp", 0);
            gdata.defFood = Int(_gdata, "defFood", 0);
            gdata.isShowMap = Int(_gdata, "isShowMap", 0);


                  // This second read of artifact builds a new list apart from curUseArtifact, so
                  // both end up with the same strings. artifact is null when the key is absent,
                  // while curUseArtifact is empty.
                  if (_gdata["artifact"] != null)
                {
                gdata.artifact=new List<string>();
                    JArray artifact = (JArray)_gdata.GetValue("artifact");
                    for (int i = 0; i < artifact.Count; i++)
                    {
                        gdata.artifact.Add((string)artifact[i]);
                    }
                }

               
                // foods is copied like artifact_detail, one integer per property name, and stays
                // null when the key is missing.
                if (_gdata["foods"]!=null)
                {
                gdata.foods =new Dictionary<string, int>();
                 IEnumerator<KeyValuePair<string,JToken>> enumerator1 =(((JObject)_gdata.GetValue ("foods"))).GetEnumerator ();
                 while (enumerator1.MoveNext ()) {
                     var  item = enumerator1.Current;
                         string key=item.Key;
                    gdata.foods.Add (item.Key, (int)item.Value);
                     }

                }


                // Each entry of room_user_guide_steps is stored in a field whose name adds
                // FireCount, so DockFreeSeason goes to DockFreeSeasonFireCount.
                if (_gdata["room_user_guide_steps"]!=null)
                {
                var  k = _gdata.GetValue ("room_user_guide_steps") as JObject;
                     gdata.DockFreeNewbieTaskFireCount  = Int (k, "DockFreeNewbieTask",0);
                     gdata.DockFreePearlGiftFireCount = Int (k, "DockFreePearlGift",0);
                     gdata.DockFreeAchievementFireCount = Int (k, "DockFreeAchievement",0);
                     gdata.DockFreeSeasonFireCount = Int (k, "DockFreeSeason",0);
                     gdata.DockFreeAutoFireFireCount = Int (k, "DockFreeAutoFire",0);
                }
            // Strings are appended to the pre-created lucky_wheel_shop_info list, which is empty
            // rather than null when the key is missing.
            if (_gdata["luck_roulette_pids"] != null)
            {
                JArray artifact = (JArray)_gdata.GetValue("luck_roulette_pids");
                for (int i = 0; i < artifact.Count; i++)
                {
                    string pid= ((string)artifact[i]);
                    gdata.lucky_wheel_shop_info.Add(pid);
                }
            }
            
		}

		/// <summary>
		/// The constructor compares gameId with Global.gameId to decide whether laserSaleStatus is
		/// read and shared.
		/// </summary>
		public int userId, gameId;

		/// <summary>
		/// Never null after construction, but several of its nested objects and collections are
		/// null unless their keys were present.
		/// </summary>
		public GData gdata;

		/// <summary>
		/// Plain data container filled only by the MsgGameData constructor. Most fields mirror one
		/// gdata key, a few under other names, such as penny_type in pennyType and
		/// baicaishen_new_user_end_time in investNewUserEndTS.
		/// </summary>
		public class GData
		{
            public long auto_fire_end_ts,investNewUserEndTS;			
            public bool achievement_open;
            public bool lzl_audio;
            /// <summary>
            /// curUseArtifact, present_limit_items and lucky_wheel_shop_info are allocated here, so
            /// code can iterate them even when the server omits their keys; the constructor only
            /// appends to them.
            /// </summary>
            public List<string> curUseArtifact=new List<string>();
            public List<int> present_limit_items = new List<int>();
            public List<int> rareGunLists;
            public Dictionary<string, int> rareGunDict;
            public Dictionary<string, int> sellLists;
            public int gunCrgId;


            public FirstRecharge firstRecharge;

			public class FirstRecharge
			{
				public bool isFirstRecharged;
				public int reward;
			}


			public int memCard;
			public int checkIn;
			public int penny;
			public int pennyType;
			public int TY28T000102_bought;
			public int push;
			public int isShowTravel;
			public int isShowTravelAll;

			public bool isnewshare;
			public int BIShareState;

			public ShareInfo shareInfo;

			public class ShareInfo
			{
				public int cj;
				public int dns;
				public int dnsup;
				public int dtfx;
				public int fxzl;
				public int hdfx;
				public int hfs;
				public int hyyq;
				public int jjc;
				public int xns;
			}


			public int autoHallNotice;
			public int openUserUpgrade;
			public int login_auth_tip;
			public int recharge_auth_tip;
			public int game_adult;
			public int new_certification;
			public MenuWords menuWords;

			public class MenuWords
			{
				public string communicate;
				public string cs;
				public int cstype;
				public int huanqu;
			}


			public int login_out_show;
			public bool certificationStatus;
			public int tradeStatus;

			public bool laserSaleStatus;
			public bool isShowLotteryPool;
			public bool canChatWithFriends;
			public int gzh;
			public int isNewWeaponForgeOpen;
			public int memberCardAddRatio;



            public SharePointIds sharePointIds;

			public class SharePointIds
			{
				public string cjfx;
				public string djfx;
				public string hbfx;
				public string hdfx;
				public string hyyq;
				public string hyzh;
				public string jjj;
				public string jjjgg;
				public string scfx;
				public string scgg;
				public string sign;
				public string signgg;
				public string sjfx;
				public string sjgg;
				public string sscs;
				public string sslx;
				public string table;
			}


			public int authType;
			public int bigNianType;
			public LimitTimeInfo limitTimeInfo;

			public class LimitTimeInfo
			{
				public string startTime;
				public string endTime;
			}


			public bool isShowGrowUPFund;
			public string headUrl;
			public int fishFirst;
			public int activityCheckin; 
			public int unionId;
			public int newFreeGold;
			public string lastlogin;
			public int nslogin;
			public int exp;
			public int level;
			public int master_point;
			public int gunLevel;
			public int lotteryFishNum;
			public int lotteryPool;
			public int userGuideStep;
			public int luckyTurntableTimes;
			public int dressWing; 
			public int newshareCount;
			public string newVersionNotify;
			public bool isNeedNewUserGuide;
			public bool hasLoginFromMyCollectGames;
			public bool hasGotEveryDayReward;
			public string curDayShareCount;
			public double nowServerTime;
            public ShareConfig jjjShare, signShare;

            public bool isRewardedWeekGift;
            public bool canGetComeBackReward;
            public bool isShowGuideFlow;
            public int isShowCmtbMatch;
            public bool isNewYearCheckInOpen;

            public int newUser3GiftDays;
            public int hw_customer_service;
            public int is_need_new_user_guide;
            public bool is_user_guide_fast_forward;
            public int is_need_lottery_guide;
            public int novice_activity_flag;
            public int is_need_new_user_guide_v3;
            /// <summary>
            /// 4000 remains whenever the reply carries no non-empty new_user_guide_asset_info, and
            /// also when is_need_new_user_guide_v3 reads as "null".
            /// </summary>
            public long new_user_guide_chip = 4000;
            public long new_user_guide_diamond;

            public int DockFreeNewbieTaskFireCount;
			public int DockFreePearlGiftFireCount;
			public int DockFreeAchievementFireCount;
			public int DockFreeSeasonFireCount;
			public int DockFreeAutoFireFireCount;

            public int newLevel;
			public long newExp;
			public long newTotalExp;
			public int isConchStore;
			public int card_book_icon;
            public int is_show_cardbook_reward_in_lottery_task = 1;
            public int card_book_season_open;
			public int conch_lottery_icon;

            public CardBookSendCardInfo shopSendCardInfo;

            public bool isNewStoreOpen;
            public bool isNewRechargeOpen;
            public int firstRechargeBuyTimes;
            public long newRechargeGiftEndtime;
            /// <summary>
            /// Null unless isNewRechargeOpen was true and the gift info held a "res" object.
            /// </summary>
            public List<NewRechargeGiftInfo> newRechargeGiftInfos;
            public class CardBookSendCardInfo{
                public int send_open_state;
                public Dictionary<string,string> productDescs;
            }
            public class NewRechargeGiftInfo
            {
                public string productId;
                public int buy_count;
                public int wingId;
            }
            /// <summary>
            /// After parsing, days and rewards are keyed 1 to 7. A day's reward list can be empty,
            /// and any ids 3111 to 3115 in it are merged into one 3511 entry.
            /// </summary>
            public class HighVipBack
            {
                public int uidType;
                public Dictionary<int, MsgHighVipBackStatus.DayInfo> days;
                public int is_login_first;
                public int leftSeconds;
                public Dictionary<int, List<MsgHighVipBackReward.RewardItem>> rewards;
                public int dayIndex;
            }

            public int betTimes;
            public int unLockMap;
            public int gain;
            public int artifactAddUp;
            public int pieceCnt;
            public int pieceAddUp;
            public int defFood;
            public int isShowMap;
            /// <summary>
            /// Filled from the same JSON array as curUseArtifact, but allocated only when that key
            /// exists.
            /// </summary>
            public List<string> artifact;
            public Dictionary<string, int> foods;
            public Dictionary<string, int> artifact_detail;
             public HighVipBack highVipBack;
            public bool show_troy;
            public bool show_ad_video;
            public string show_video_name;
            public int wx_share_multi_boss;
            public int wx_share_multi_caishen;
            public int show_chat;
            public List<string> lucky_wheel_shop_info = new List<string>();
            /// <summary>
            /// Used by both jjjShare and signShare.
            /// </summary>
            public class ShareConfig
            {
                public int code;
                public int count;
                public int needShareGroup;
            }
        }

	}
}
