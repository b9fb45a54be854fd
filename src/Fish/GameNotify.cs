/*
 * Tracks notification counts by name. Server messages merge entries into _notifyList and fire
 * game_notify so listeners can refresh. GetNotify then answers whether a name should show a
 * notice, either from its own entry or, for group names such as lobby_menu, by combining several
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class GameNotify
    {
        private static GameNotify _inst;
        /// <summary>
        /// Created lazily on first access, with no locking.
        /// </summary>
        public static GameNotify Inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new GameNotify();
                }
                return _inst;
            }
        }

        /// <summary>
        /// Maps a notification name to the server's NotifyBase; entries are added or replaced,
        /// never removed here.
        /// </summary>
        public Dictionary<string, NotifyBase> _notifyList;

        private List<string> _noticeName;

        private GameNotify() 
        {
            Init();
        }

        public void Init() 
        {
            _noticeName = new List<string>() 
            { 
                "actDailyTk", 
                "checkin", 
                "message", 
                "charge",
                "dailyTask",
                "free_coin_lottery",
                "wx_share_3d_activity",
                "achievement_system_1",
                "achievement_system_2",
                "achievement_system_3",
                "rechargeGifts",
                "magicbox",
                "grow_up_fund",
                "new_year_checkin",
                "gan_nian_shou",
                "theme_task", 
                "theme_exchange", 
                "egg_collect"
            };
            _notifyList = new Dictionary<string, NotifyBase>();
        }

        public void OnMsgGameNotify( MsgGameNotify notify )
        {
            // Upserts each received entry, so names absent from the message keep their old values.
            foreach (var pair in notify.notifyList)
            {
                if (_notifyList.ContainsKey(pair.Key))
                {
                    _notifyList[pair.Key] = pair.Value;
                }else
                {
                    _notifyList.Add(pair.Key, pair.Value) ;
                }
            }
            EventCenter.Trigger("game_notify");
        }

        /// <summary>
        /// Merges exactly like OnMsgGameNotify, from the report message type.
        /// </summary>
        public void OnMsgGameNotifyUpdate( MsgGameNotifyReport notify )
        {
            foreach (var pair in notify.notifyList)
            {
                if (_notifyList.ContainsKey(pair.Key))
                {
                    _notifyList[pair.Key] = pair.Value;
                }else
                {
                    _notifyList.Add(pair.Key, pair.Value) ;
                }
            }
            EventCenter.Trigger("game_notify");
        }

        public bool GetNotify(string name) 
        {
            // A direct entry wins: true if its count is positive or PlayerPrefs holds a positive
            // int under the same name.
            if ( _notifyList.ContainsKey(name) )
                return _notifyList[name]._count > 0 || (PlayerPrefs.GetInt(name, 0) > 0);

            // Group names are reached only when no entry exists under that exact name;
            // game_competition reads PlayerPrefs alone, and unknown names give false.
            switch ( name ) 
            {
                case "lobby_menu":
                    return GetNotifyLobbySetting();
                case "activity_fish":
                    return GetNotifyActivity();
                case "gift_store":
                    return GetNotifyShopGift();
                case "achievement_system":
                    return GetNotifyAchievement();
                case "game_competition":
                    return (PlayerPrefs.GetInt(name, 0) > 0);
            }
            return false;
        }

        /// <summary>
        /// Returns 0 for names never received.
        /// </summary>
        public int GetNotifyCount(string name)
        {
            if (_notifyList.ContainsKey(name))
                return _notifyList[name]._count;
            return 0;
        }

        public bool GetNotifyLobbySetting()
        {
            return has("message") || has("checkin") ;
        }

        public bool GetNotifyActivity() 
        {
            return has("charge") || has("dailyTask") || has("grow_up_fund") || has("free_coin_lottery") || has("wx_share_3d_activity") || has("second_anniversary_lottery") || has("theme_task") || has("theme_exchange") || has("rechargeGifts") || has("magicbox");
        }

        public bool GetNotifyShopGift() 
        {
            return has("gift_store_TY28GIFTSTORE12001") || has("gift_store_TY28GIFTSTORE12101") || has("gift_store_TY28GIFTSTORE12202")
                || has("gift_store_TY28GIFTSTORE12203") || has("gift_store_TY28GIFTSTORE12204") || has("gift_store_TY28GIFTSTORE12205")
                || has("gift_store_TY28GIFTSTORE12206") || has("gift_store_TY28GIFTSTORE12207") || has("gift_store_TY28GIFTSTORE1220");
        }

        /// <summary>
        /// Unlike GetNotify, counts only the entry and ignores PlayerPrefs; a missing name is
        /// false.
        /// </summary>
        private bool has(string name)
        {
            return _notifyList.ContainsKey(name) && _notifyList[name]._count > 0;
        }

        /// <summary>
        /// True if any of the three achievement tiers has a positive count.
        /// </summary>
        private bool GetNotifyAchievement() 
        {
            return has("achievement_system_1") || has("achievement_system_2") || has("achievement_system_3");
        }
    }
}
