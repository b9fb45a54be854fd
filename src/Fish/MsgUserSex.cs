/*
 * Reads the reply code and sex, both as ints, from the message's "result" object, each from the
 * key of the same name.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// New sex of the user.
    /// </summary>
    public class MsgUserSex : MsgBase
    {
        public int code;
        public int sex;

        public MsgUserSex(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            sex = Int(result, "sex");
        }
    }
}
