/*
 * Holds the two push-gift flags for the UI. The send methods ask the server, and the two handlers
 * read the replies, update the flags and raise "evt_push_gift_update". Both handlers raise the
 * event on a failed code too, with the flags left as they were, so listeners can check ErrorCode.
 * The static inst is the one copy that the handlers and the UI share.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Weekly gift for keeping push notifications on. The info reply
    /// {"code":0,"is_push_open":true,"is_get":false} says whether the server holds a push token
    /// for the device and whether this week's gift is taken; the reward reply carries
    /// {"code":0,"rewards":[{"name":"user:chip","count":1000}]}.
    /// </summary>
    public class ActivityPushGiftModel
    {
        public enum ServerErrorCode
        {
            NONE = 0,
        }

        public static ActivityPushGiftModel inst = new ActivityPushGiftModel();

        public ServerErrorCode ErrorCode { get; private set; }

        /// <summary>
        /// Both flags stay false until a reply with code 0 sets them.
        /// </summary>
        bool isPushOpen;
        bool isGetReward;

        public bool IsEnableNotification()
        {
            return isPushOpen;
        }

        public bool IsGetReward()
        {
            return isGetReward;
        }

        public void SendUpdateGiftInfoMessage()
        {
            NetSender.SendFishMsg("game", "push_gift_info");
        }

        public void SendGetGiftMessage()
        {
            NetSender.SendFishMsg("game", "get_push_gift_reward");
        }

        /// <summary>Opens the system settings page of the app, where notifications are turned on.</summary>
        public void OpenMobileNotificationView()
        {
            Application.OpenURL("app-settings:");
        }

        public void HandleUpdateGiftInfoMessage(object obj)
        {
            JObject result = ((JObject)obj)["result"] as JObject;
            // A reply without a result object is dropped and raises no event.
            if (result == null)
                return;
            // A missing code counts as 0. A non-zero code becomes an ErrorCode value that has no
            // name in the enum.
            ErrorCode = (ServerErrorCode)((int?)result["code"] ?? 0);
            if (ErrorCode == ServerErrorCode.NONE)
            {
                isPushOpen = (bool?)result["is_push_open"] ?? false;
                isGetReward = (bool?)result["is_get"] ?? false;
            }
            EventCenter.Trigger("evt_push_gift_update");
        }

        public void HandleGetGiftMessage(object obj)
        {
            JObject result = ((JObject)obj)["result"] as JObject;
            if (result == null)
                return;
            ErrorCode = (ServerErrorCode)((int?)result["code"] ?? 0);
            if (ErrorCode == ServerErrorCode.NONE)
            {
                // The flag is set as soon as a successful reply is handled, before its rewards are
                // read.
                isGetReward = true;
                var items = new List<MsgGiftItem>();
                JArray rewards = result["rewards"] as JArray;
                if (rewards != null)
                {
                    foreach (JObject r in rewards)
                        items.Add(new MsgGiftItem(Config.GetItemId((string)r["name"]), (long?)r["count"] ?? 0));
                }
                GameReward.Inst.ShowReward(items);
            }
            EventCenter.Trigger("evt_push_gift_update");
        }
    }
}
