/*
 * Parses the same 'wheels' layout as MsgLuckyWheelGetResult, from result.info of an info reply. It
 * also reads the base chip and the 'conch' count, which is stored in couch.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;

    public class MsgLuckyWheelInfo : MsgBase
    {
        public int baseChip;
        public int bigReward;
        public int couch;
        public int multiple;
        public int smallReward;
        public List<List<int>> wheelInfo = new List<List<int>>();

        public MsgLuckyWheelInfo(JObject jobj) : base(jobj)
        {
            JObject jobj2 = (JObject) ((JObject) jobj.GetValue("result")).GetValue("info");
            JArray array = (JArray) jobj2.GetValue("wheels");
            for (int i = 0; i < array.Count; i++)
            {
                List<int> item = new List<int>();
                JArray array2 = (JArray) array[i];
                for (int j = 0; j < array2.Count; j++)
                {
                    int num3 = (int) array2[j];
                    item.Add(num3);
                    // multiple takes the final value of the final wheel. If the last wheel is
                    // empty, multiple stays 0.
                    if ((i == (array.Count - 1)) && (j == (array2.Count - 1)))
                    {
                        this.multiple = num3;
                    }
                    // smallReward and bigReward are running maxima over the second and third
                    // wheels, starting from 0.
                    if (i == 1)
                    {
                        this.smallReward = (num3 > this.smallReward) ? num3 : this.smallReward;
                    }
                    if (i == 2)
                    {
                        this.bigReward = (num3 > this.bigReward) ? num3 : this.bigReward;
                    }
                }
                this.wheelInfo.Add(item);
            }
            // These scalar reads come after the wheels loop but do not depend on it.
            this.baseChip = base.Int(jobj2, "base_chip", 0);
            this.couch = base.Int(jobj2, "conch", 0);
        }
    }
}
