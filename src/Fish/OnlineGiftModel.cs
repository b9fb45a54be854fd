using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Online-time gift in a room. The server's info {"code":0,"is_over":false,...} is handed to
    /// the views with "evt_online_gift_update"; when every gift is taken ("is_over":true)
    /// "evt_online_gift_over" hides the entry.
    /// </summary>
    public class OnlineGiftModel
    {
        public static OnlineGiftModel inst = new OnlineGiftModel();

        public void HandleOnlineGiftMessage(object obj)
        {
            JObject result = ((JObject)obj)["result"] as JObject;
            if (result == null || ((int?)result["code"] ?? 0) != 0)
                return;
            if ((bool?)result["is_over"] ?? false)
                EventCenter.Trigger("evt_online_gift_over");
            else
                EventCenter.Trigger("evt_online_gift_update", result);
        }
    }
}
