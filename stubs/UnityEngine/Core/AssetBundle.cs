// Stand-in for UnityEngine.AssetBundle, TextAsset and Resources (Unity engine). A bundle is a
// folder: a file "<name>.prefab" in it is a view (see View.cs), a folder is an atlas (a blank sprite
// for each file in it), any other file is a text asset, and art that is not there (sprites,
// textures, sounds...) is a blank object of the asked type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
        public Object[] allAssets { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> loaded = new List<AssetBundle>();
        readonly string folder;
        readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        internal AssetBundle(string folder)
        {
            this.folder = folder;
            name = Path.GetFileName(folder.TrimEnd('/', '\\'));
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (path == null || !Directory.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            var ab = new AssetBundle(Path.GetFullPath(path));
            loaded.Add(ab);
            return ab;
        }
        /// <summary>
        /// crc and offset are ignored in this stub, whereas Unity checks the archive against a
        /// non-zero crc and starts reading it at offset.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset) { return LoadFromFile(path); }
        /// <summary>
        /// The request is complete before it returns, whereas in Unity it finishes on a later
        /// frame; the same holds for LoadAssetAsync and Resources.LoadAsync.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var req = new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
            req.Complete();
            return req;
        }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc, ulong offset) { return LoadFromFileAsync(path); }

        public bool Contains(string assetName) { return FindFile(assetName) != null; }

        string FindFile(string assetName)
        {
            return FindAsset(folder, assetName);
        }

        internal static string FindAsset(string folder, string assetName)
        {
            if (string.IsNullOrEmpty(assetName) || !Directory.Exists(folder)) return null;
            string rel = assetName.Replace('\\', '/');
            string direct = Path.Combine(folder, rel);
            if (File.Exists(direct)) return direct;
            string dir = Path.GetDirectoryName(direct);
            string stem = Path.GetFileName(rel);
            if (!Directory.Exists(dir))
            {
                // Unity also finds an asset by its bare name wherever it sits in the bundle.
                dir = folder;
                foreach (var f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                    if (string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase)) return f;
                return null;
            }
            foreach (var f in Directory.GetFiles(dir))
                if (string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileName(f), stem, StringComparison.OrdinalIgnoreCase)) return f;
            return null;
        }

        internal static Object LoadFile(string file, string assetName, Type type)
        {
            if (file == null)
                return type == null || type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) || typeof(Component).IsAssignableFrom(type)
                    ? null : Blank(type, assetName);
            if (file.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase))
            {
                var go = View.Load(file);
                if (type == null || type == typeof(Object) || type == typeof(GameObject)) return go;
                if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return null;
            }
            if (type == null || type == typeof(Object) || type == typeof(TextAsset))
                return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
            return Blank(type, assetName);
        }

        /// <summary>A blank object of an art type (sprite, texture, sound...), named as asked.</summary>
        internal static Object Blank(Type type, string assetName)
        {
            if (type.IsAbstract || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = Path.GetFileNameWithoutExtension(assetName ?? "");
            return o;
        }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name, Type type)
        {
            string key = name + "|" + type.FullName;
            if (cache.TryGetValue(key, out var o) && o != null) return o;
            o = LoadFile(FindFile(name), name, type);
            if (o != null) cache[key] = o;
            return o;
        }
        public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return LoadAssetAsync(name, typeof(T)); }
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var o = LoadAsset(name, type);
            var req = new AssetBundleRequest { asset = o, allAssets = o == null ? new Object[0] : new[] { o } };
            req.Complete();
            return req;
        }
        public Object[] LoadAssetWithSubAssets(string name) { return LoadAssetWithSubAssets(name, typeof(Object)); }
        public T[] LoadAssetWithSubAssets<T>(string name) where T : Object
        {
            var all = LoadAssetWithSubAssets(name, typeof(T));
            var r = new T[all.Length];
            for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
            return r;
        }
        public Object[] LoadAssetWithSubAssets(string name, Type type)
        {
            // An atlas is a folder of its sprites' (empty) files: a blank sprite of each name.
            string atlas = Path.Combine(folder, name ?? "");
            if (Directory.Exists(atlas) && type.IsAssignableFrom(typeof(Sprite)))
                return Array.ConvertAll(Directory.GetFiles(atlas), f => Blank(typeof(Sprite), f));
            var o = LoadAsset(name, type);
            return o == null ? new Object[0] : new[] { o };
        }
        public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }
        public Object[] LoadAllAssets(Type type)
        {
            var list = new List<Object>();
            foreach (var f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                var o = LoadAsset(Path.GetRelativePath(folder, f), type);
                if (o != null) list.Add(o);
            }
            return list.ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            loaded.Remove(this);
            if (unloadAllLoadedObjects)
                foreach (var o in cache.Values) Engine.DestroyNow(o);
            cache.Clear();
            destroyed = true;
        }
    }

    /// <summary>Resources: the folder Assets/Resources beside the program, loaded like a bundle.</summary>
    public static class Resources
    {
        static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Assets", "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            return AssetBundle.LoadFile(AssetBundle.FindAsset(Folder, path), path, type);
        }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var req = new ResourceRequest { asset = Load(path, type) };
            req.Complete();
            return req;
        }
        /// <summary>
        /// Completes at once and frees nothing, whereas Unity unloads the assets that nothing
        /// references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
