using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A skill item given back ({"name","count"}).
    /// </summary>
    public class MsgSkillReturn : MsgBase
    {
        public MsgCommonItem item;

        public MsgSkillReturn(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            item = MsgJson.Item(result?.GetValue("item")) ?? new MsgCommonItem();
        }
    }
}
