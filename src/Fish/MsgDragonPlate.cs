using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A dragon plate won from a fish: the scores on the plate, the index it stops at and the
    /// gain.
    /// </summary>
    public class MsgDragonPlate : MsgBase
    {
        public int seatId;
        public int fishId;
        public int[] scores;
        public int index;
        public long gain;

        public MsgDragonPlate(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            fishId = Int(result, "fishId");
            JArray arr = result["scores"] as JArray;
            scores = new int[arr == null ? 0 : arr.Count];
            for (int i = 0; i < scores.Length; i++)
            {
                scores[i] = (int)arr[i];
            }
            index = Int(result, "index");
            gain = Long(result, "gain");
        }
    }
}
