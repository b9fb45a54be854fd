/*
 * Reads magic box state from result.res. When the box is open, it lists the used positions, works
 * out the free ones among 1 to 30, and reads the round, slot and timer fields. When the box is
 * closed, both lists stay null and the other fields keep their defaults.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;

    public class MsgMagicBoxInfo : MsgBase
    {
        public int dayLeftSeconds;
        public bool hasGotSlotTime;
        public bool isOpen;
        public bool isRoundEnd;
        public int slotTimes;
        public List<int> usedPositions;
        public List<int> canUsePos;

        public MsgMagicBoxInfo(JObject obj) : base(obj)
        {
            JObject jobj = (JObject) obj.GetValue("result");
            // The box counts as closed only when String returns exactly '{}' for 'res'. Any other
            // result is treated as open, and 'res' is then read as an object.
            this.isOpen = base.String(jobj, "res", "") == "{}" ? false : true;
            if (this.isOpen)
            {
                JObject jobj1 = (JObject) jobj.GetValue("res");
                JArray array = (JArray) jobj1.GetValue("usedPositions");
                this.usedPositions = new List<int>();
                int index = 0;
                while (index < array.Count)
                {
                    this.usedPositions.Add((int) array[index]);
                    index++;
                }
                this.canUsePos = new List<int>();
                // Example: usedPositions [2,5] gives canUsePos 1, 3, 4 and 6 through 30, which is
                // 28 entries. Used values outside 1..30 have no effect.
                for (int i = 1; i < 31; i++)
                {
                    if (!this.usedPositions.Contains(i))
                    {
                        this.canUsePos.Add(i);
                    }
                }
                // isRoundEnd and hasGotSlotTime are true only when the int value is 1.
                this.isRoundEnd = base.Int(jobj1, "isRoundEnd", 0) == 1;
                this.slotTimes = base.Int(jobj1, "slotTimes", 0);
                this.hasGotSlotTime = base.Int(jobj1, "hasGotSlotTime", 0) == 1;
                this.dayLeftSeconds = base.Int(jobj1, "dayLeftSeconds", 0);
            }
        }
    }
}
