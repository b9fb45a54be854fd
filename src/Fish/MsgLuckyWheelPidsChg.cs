/*
 * Collects the elements of the result.pids array into pids, in order. Each element is converted
 * with an explicit string cast.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;

    public class MsgLuckyWheelPidsChg : MsgBase
    {
        public int code;
        public List<string> pids = new List<string>();

        public MsgLuckyWheelPidsChg(JObject jobj) : base(jobj)
        {
            JArray array = (JArray) ((JObject) jobj.GetValue("result")).GetValue("pids");
            for (int i = 0; i < array.Count; i++)
            {
                string str = (string) array[i];
                this.pids.Add(str);
            }
        }
    }
}
