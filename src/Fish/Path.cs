using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fish
{
    /// <summary>
    /// A fish path of the "path" table in the "config" bundle: times holds the time (seconds
    /// from the fish's entry) at each point of the path, so the last one is the path's length.
    /// </summary>
    public class Path
    {
        public int id;
        public List<float> times;

        static Dictionary<int, Path> paths;

        /// <summary>Reads the table again from the "config" bundle.</summary>
        public static void Reload()
        {
            paths = new Dictionary<int, Path>();
            string text = Asset.LoadText("path");
            if (text == null)
                return;
            foreach (var path in JsonConvert.DeserializeObject<List<Path>>(text))
                paths[path.id] = path;
        }

        public static Path Get(int id)
        {
            if (paths == null)
                Reload();
            return paths.TryGetValue(id, out Path path) ? path : null;
        }
    }
}
