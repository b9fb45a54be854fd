using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The shared HP of the big Nian monster after the table's bullets.
    /// </summary>
    public class MsgBigMonsterCoHp : MsgBase
    {
        public long currentHp;

        public MsgBigMonsterCoHp(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            currentHp = Long(result, "currentHp");
        }
    }
}
