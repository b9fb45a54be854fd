// Stand-in for ToLua's LuaInterface.LuaFileUtils (ToLua): where Lua files are read from. As in
// ToLua's bundle mode, the first folder of a file name picks the bundle "lua_<folder>" and the rest is
// the file in it ("app/main.lua" is main.lua in lua_app). Bundles are plain folders: with beZip the
// bundles given to AddSearchBundle are searched, otherwise the same folders are read straight from
// Application.streamingAssetsPath.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LuaInterface
{
    public class LuaFileUtils
    {
        static LuaFileUtils instance;

        public static LuaFileUtils Instance
        {
            get { return instance ?? (instance = new LuaFileUtils()); }
            protected set { instance = value; }
        }

        /// <summary>Read Lua files from the bundles added with AddSearchBundle.</summary>
        public bool beZip = false;

        readonly Dictionary<string, AssetBundle> zipMap = new Dictionary<string, AssetBundle>();

        public void AddSearchBundle(string name, AssetBundle bundle)
        {
            zipMap[name] = bundle;
        }

        /// <summary>The bytes of a Lua file ("app/x" or "app/x.lua"), or null when there is none.</summary>
        public virtual byte[] ReadFile(string fileName)
        {
            fileName = fileName.Replace('\\', '/');
            if (!fileName.EndsWith(".lua")) fileName += ".lua";
            int slash = fileName.IndexOf('/');
            if (slash <= 0) return null;
            string bundleName = "lua_" + fileName.Substring(0, slash).ToLowerInvariant();
            string path = fileName.Substring(slash + 1);

            if (beZip)
            {
                zipMap.TryGetValue(bundleName, out AssetBundle bundle);
                TextAsset text = bundle != null ? bundle.LoadAsset<TextAsset>(path) : null;
                return text != null ? text.bytes : null;
            }
            string file = AssetBundle.FindAsset(Path.Combine(Application.streamingAssetsPath, bundleName), path);
            return file != null ? File.ReadAllBytes(file) : null;
        }
    }
}
