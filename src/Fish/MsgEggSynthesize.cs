/*
 * Parses the reply to combining two eggs into one. The header fields come from "result"; on a zero
 * code, the three-element "res" array gives the two used egg ids and the resulting egg id.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace Fish
{
    public class MsgEggSynthesize : MsgBase
    {
        public int gameId;
        public int code;
        public int userId;
        public int used_egg1;
        public int used_egg2;
        public int get_egg;
        public bool synthesizeSuccess;
        public MsgEggSynthesize(JObject obj)
        {
  //          {
  //              "gameId":7002,
  //"code":0,
  //"userId":7263763,
  //"res":[35024,35016,36016],
  //"action":"hatch","method":"mature"
  //          }
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            code = Int(result, "code", 0);
            userId = Int(result, "userId", 0);
            if (code != 0)
                return;
            JArray res = (JArray)result.GetValue("res");
            // With fewer than three entries, the egg fields stay 0 and synthesizeSuccess stays
            // false.
            if (res != null && res.Count > 2)
            {
                used_egg1 = (int)res[0];
                used_egg2= (int)res[1];
                get_egg= (int)res[2];
                // Success means the result egg's thousands group differs from the first used
                // egg's. With 35024, 35016 and 36016, the groups are 35 and 36, so this is true.
                synthesizeSuccess = !((get_egg / 1000) == (used_egg1 / 1000));
            }
        }
    }
}
