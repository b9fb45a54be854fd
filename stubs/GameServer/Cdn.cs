// Part of the game server stand-in (not the real server): the CDN folder and its manifest.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// The CDN root is a folder holding groups.json ({"group":["bundle",...],...}) and one
    /// sub-folder per bundle.
    /// </summary>
    public sealed class Cdn
    {
        public string Root { get; }

        public Cdn(string root)
        {
            Root = Path.GetFullPath(root ?? ".");
        }

        /// <summary>
        /// {"resourceVersion":N,"files":[{"path":"config/strings.txt","group":"base","size":123,
        /// "md5":"..."},...]}: every file under every bundle of groups.json, sorted by path.
        /// A file reached by two groups is listed once, under the first group naming it.
        /// </summary>
        public JObject BuildManifest(int resourceVersion)
        {
            var files = new SortedDictionary<string, JObject>(StringComparer.Ordinal);
            string groupsPath = Path.Combine(Root, "groups.json");
            if (File.Exists(groupsPath))
            {
                JObject groups = JObject.Parse(File.ReadAllText(groupsPath));
                foreach (JProperty group in groups.Properties())
                {
                    if (!(group.Value is JArray bundles)) continue;
                    foreach (JToken bundle in bundles)
                    {
                        string dir = Resolve(bundle.ToString());
                        if (dir == null || !Directory.Exists(dir)) continue;
                        foreach (string file in Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories))
                        {
                            string rel = Path.GetRelativePath(Root, file).Replace('\\', '/');
                            if (files.ContainsKey(rel)) continue;
                            byte[] bytes = File.ReadAllBytes(file);
                            files[rel] = new JObject
                            {
                                ["path"] = rel,
                                ["group"] = group.Name,
                                ["size"] = bytes.LongLength,
                                ["md5"] = Sign.Md5Hex(bytes),
                            };
                        }
                    }
                }
            }
            return new JObject
            {
                ["resourceVersion"] = resourceVersion,
                ["files"] = new JArray(files.Values),
            };
        }

        /// <summary>Each item's bag actions as the client's config/item.json gives them, by client
        /// item id (none without the file).</summary>
        public Dictionary<int, string[]> ItemActions()
        {
            var actions = new Dictionary<int, string[]>();
            string file = FindFile("config/item.json");
            if (file != null)
                foreach (JObject item in JArray.Parse(File.ReadAllText(file)))
                    actions[(int)item["itemId"]] = item["actions"]?.ToObject<string[]>() ?? new string[0];
            return actions;
        }

        /// <summary>The full path of an existing file under the root, or null (missing, a folder, or outside the root).</summary>
        public string FindFile(string relativePath)
        {
            string full = Resolve(relativePath);
            return full != null && File.Exists(full) ? full : null;
        }

        /// <summary>Root + relative path, or null when the path is empty, rooted or leaves the root.</summary>
        string Resolve(string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath)) return null;
            string rel = relativePath.Replace('\\', '/');
            if (rel.StartsWith("/") || Path.IsPathRooted(rel)) return null;
            foreach (string part in rel.Split('/'))
                if (part == "..") return null;
            string full = Path.GetFullPath(Path.Combine(Root, rel));
            string rootWithSep = Root.EndsWith(Path.DirectorySeparatorChar) ? Root : Root + Path.DirectorySeparatorChar;
            return full.StartsWith(rootWithSep, StringComparison.Ordinal) ? full : null;
        }
    }
}
