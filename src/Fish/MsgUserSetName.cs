using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Rename result; isFree tells whether it cost nothing.
    /// </summary>
    public class MsgUserSetName : MsgBase
    {
        public int code;
        public string name;
        public bool isFree;

        public MsgUserSetName(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            name = String(result, "name");
            isFree = Bool(result, "isFree");
        }
    }
}
