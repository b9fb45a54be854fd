/*
 * Parses lucky wheel state from result.info: the position fields, and the 'wheels' array of int
 * arrays, copied into wheelInfo in order. While copying, it sets multiple to the last value of the
 * last wheel. smallReward and bigReward become the largest values of the second and third wheels.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;

    public class MsgLuckyWheelGetResult : MsgBase
    {
        public int baseChip;
        public int bigReward;
        public int index;
        public int multiple;
        public int other_addition;
        public int round;
        public int smallReward;
        public List<List<int>> wheelInfo = new List<List<int>>();

        public MsgLuckyWheelGetResult(JObject jobj) : base(jobj)
        {
            JObject jobj2 = (JObject) ((JObject) jobj.GetValue("result")).GetValue("info");
            this.round = base.Int(jobj2, "wheel_deep", 0);
            this.index = base.Int(jobj2, "wheel_index", 0);
            this.other_addition = base.Int(jobj2, "other_addition", 0);
            this.baseChip = base.Int(jobj2, "base_chip", 0);
            JArray array = (JArray) jobj2.GetValue("wheels");
            for (int i = 0; i < array.Count; i++)
            {
                List<int> item = new List<int>();
                JArray array2 = (JArray) array[i];
                for (int j = 0; j < array2.Count; j++)
                {
                    int num3 = (int) array2[j];
                    item.Add(num3);
                    // For example, wheels [[1,2],[5,9,3],[10,20]] gives multiple 20, smallReward 9
                    // and bigReward 20.
                    if ((i == (array.Count - 1)) && (j == (array2.Count - 1)))
                    {
                        this.multiple = num3;
                    }
                    // The running maximum starts from 0. A wheel holding only negative values
                    // leaves the reward at 0, and so does having fewer than two or three wheels.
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
        }
    }
}
