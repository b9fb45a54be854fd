using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A fish path of the "path" table in the "config" bundle: points are the path's corners in
    /// view space ([x, y], the table's centre at 0, 0) and times the time (seconds from the
    /// fish's entry) at each of them, so the last time is the path's length. A fish swims
    /// straight from one point to the next.
    /// </summary>
    public class Path
    {
        public int id;
        public List<float> times;
        public List<float[]> points;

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

        /// <summary>
        /// Where the fish is t seconds after its entry, and the way it swims there (not
        /// normalised); before the start it waits at the first point, after the end at the last.
        /// </summary>
        public Vector2 GetPosition(double t, out Vector2 dir)
        {
            dir = Vector2.right;
            int n = points == null ? 0 : Mathf.Min(points.Count, times.Count);
            if (n == 0)
                return Vector2.zero;
            if (n == 1)
                return Point(0);

            int i = 1;
            while (i < n - 1 && t > times[i])
                i++;
            Vector2 from = Point(i - 1), to = Point(i);
            dir = to - from;
            float span = times[i] - times[i - 1];
            float k = span > 0 ? Mathf.Clamp01((float)((t - times[i - 1]) / span)) : 1f;
            return Vector2.Lerp(from, to, k);
        }

        Vector2 Point(int i)
        {
            float[] p = points[i];
            return new Vector2(p.Length > 0 ? p[0] : 0, p.Length > 1 ? p[1] : 0);
        }
    }
}
