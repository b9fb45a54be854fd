using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A player sat down at the table; player has the shape of a table_info player.
    /// </summary>
    public class MsgSit : MsgBase
    {
        public MsgTableInfo.Player player;

        public MsgSit(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            player = MsgJson.Get<MsgTableInfo.Player>(result, "player");
        }
    }
}
