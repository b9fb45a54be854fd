using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Fish group tracks: the text asset named after the group (in the config bundle) is a JSON
    /// array of waves, one fish each: [{"fishResId":1001,"pathId":2001,"enterTime":0,"exitTime":20}].
    /// Times are seconds from the group's enter time. Parsed tracks are kept until Reload.
    /// </summary>
    public class Track
    {
        public class Wave
        {
            public int fishResId;
            public int pathId;
            public double enterTime;
            public double exitTime;
        }

        private static readonly Dictionary<string, List<Wave>> tracks = new Dictionary<string, List<Wave>>();

        /// <summary>
        /// Returns null when the track file is missing.
        /// </summary>
        public static List<Wave> GetWaves(string trackFile)
        {
            List<Wave> waves;
            if (tracks.TryGetValue(trackFile, out waves))
                return waves;

            string text = Asset.LoadText(trackFile);
            if (string.IsNullOrEmpty(text))
                return null;

            waves = new List<Wave>();
            foreach (JObject item in JArray.Parse(text))
            {
                waves.Add(new Wave
                {
                    fishResId = (int)item["fishResId"],
                    pathId = (int)item["pathId"],
                    enterTime = (double)item["enterTime"],
                    exitTime = (double)item["exitTime"],
                });
            }
            tracks[trackFile] = waves;
            return waves;
        }

        public static void Reload()
        {
            tracks.Clear();
        }
    }
}
