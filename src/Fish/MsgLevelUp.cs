/*
 * Turns a level-up reply into fields. The 'result' object gives the game, user and new level. An
 * optional 'gain' object gives chip and diamond amounts, and every other key of 'gain' is treated
 * as an item entry and stored in gain.items.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;

    public class MsgLevelUp : MsgBase
    {
        public int gameId;
        public MsgLevelUp.Gain gain;
        public int uLv;
        public int userId;

        public MsgLevelUp(JObject obj) : base(obj)
        {
            JObject jobj = (JObject) obj.GetValue("result");
            this.gameId = Int(jobj, "gameId", 0);
            this.userId = Int(jobj, "userId", 0);
            this.uLv = Int(jobj, "uLv", 0);
            // Without 'gain', the gain field stays null, so callers must check it before reading
            // chip, dmd or items.
            if (jobj["gain"] != null)
            {
                JObject obj3 = (JObject) jobj.GetValue("gain");
                this.gain = new MsgLevelUp.Gain {
                    chip = base.Int(obj3, "chip", 0),
                    dmd = base.Int(obj3, "dmd", 0)
                };
                IEnumerator<KeyValuePair<string, JToken>> enumerator = obj3.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    // 'chip' and 'dmd' were already read into their own fields above, so they are
                    // skipped here.
                    if ((enumerator.Current.Key == "dmd") || (enumerator.Current.Key == "chip"))
                    {
                        continue;
                    }
                    KeyValuePair<string, JToken> current = enumerator.Current;
                    // The text after the first ':1' in the key must parse as an int. For example,
                    // 'a:1200' splits into 'a' and '200' and gives item id 200.
                    int key = int.Parse(current.Key.Split(new string[] { ":1" }, StringSplitOptions.None)[1]);
                    int value = (int) current.Value;
                    // Add throws if two keys produce the same item id.
                    this.gain.items.Add(key, value);
                }
            }
        }

        public class Gain
        {
            public int chip;
            public int dmd;
            public Dictionary<int, int> items = new Dictionary<int, int>();
        }
    }
}
