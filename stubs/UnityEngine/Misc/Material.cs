// Stand-in for UnityEngine.Material and Shader (Unity engine): nothing is rendered; the shader,
// keywords and property values the code sets are kept and can be read back. A property "exists"
// (HasProperty) once it has a value on the material.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly HashSet<string> globalKeywords = new HashSet<string>();
        static readonly Dictionary<string, object> globals = new Dictionary<string, object>();

        /// <summary>Stand-in only: a blank shader, for the asset loader.</summary>
        public Shader() { }

        /// <summary>A blank shader of that name; the same object for the same name.</summary>
        public static Shader Find(string name)
        {
            // Any name, known or not, yields a shader here (a new blank one the first time),
            // whereas Unity's Shader.Find gives null for a shader it cannot find.
            if (name == null) return null;
            if (!found.TryGetValue(name, out var s) || s == null) found[name] = s = new Shader { name = name };
            return s;
        }

        public static int globalMaximumLOD { get; set; } = int.MaxValue;
        public int renderQueue { get; set; } = 2000;

        internal static string NameOf(int id)
        {
            lock (ids) foreach (var p in ids) if (p.Value == id) return p.Key;
            return "#" + id;
        }

        public static void EnableKeyword(string keyword) { globalKeywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { globalKeywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) { return globalKeywords.Contains(keyword); }
        public static void SetGlobalFloat(string name, float value) { globals[name] = value; }
        public static void SetGlobalFloat(int nameID, float value) { globals[NameOf(nameID)] = value; }
    }

    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        HashSet<string> keywords = new HashSet<string>();

        /// <summary>Stand-in only: a blank material, for the asset loader.</summary>
        public Material() { shader = Shader.Find("Standard"); }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }
        /// <summary>
        /// Reads -1 until something sets it, with no regard to the shader; Unity's getter gives the
        /// shader's own queue when the material does not override it.
        /// </summary>
        public int renderQueue { get; set; } = -1;

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public string[] shaderKeywords
        {
            get { return new List<string>(keywords).ToArray(); }
            set { keywords = new HashSet<string>(value ?? new string[0]); }
        }
        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }

        public bool HasProperty(string name) { return props.ContainsKey(name); }
        public bool HasProperty(int nameID) { return HasProperty(Shader.NameOf(nameID)); }

        T Get<T>(string name, T fallback) { return props.TryGetValue(name, out var v) && v is T t ? t : fallback; }

        public void SetFloat(string name, float value) { props[name] = value; }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.NameOf(nameID), value); }
        public float GetFloat(string name) { return Get(name, 0f); }
        public float GetFloat(int nameID) { return GetFloat(Shader.NameOf(nameID)); }
        public void SetInt(string name, int value) { props[name] = (float)value; }
        public void SetInt(int nameID, int value) { SetInt(Shader.NameOf(nameID), value); }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public int GetInt(int nameID) { return GetInt(Shader.NameOf(nameID)); }
        public void SetColor(string name, Color value) { props[name] = value; }
        public void SetColor(int nameID, Color value) { SetColor(Shader.NameOf(nameID), value); }
        public Color GetColor(string name) { return props.TryGetValue(name, out var v) && v is Color c ? c : (v is Vector4 w ? (Color)w : Color.white); }
        public Color GetColor(int nameID) { return GetColor(Shader.NameOf(nameID)); }
        public void SetVector(string name, Vector4 value) { props[name] = value; }
        public void SetVector(int nameID, Vector4 value) { SetVector(Shader.NameOf(nameID), value); }
        public Vector4 GetVector(string name) { return props.TryGetValue(name, out var v) && v is Vector4 w ? w : (v is Color c ? (Vector4)c : Vector4.zero); }
        public Vector4 GetVector(int nameID) { return GetVector(Shader.NameOf(nameID)); }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public void SetTexture(int nameID, Texture value) { SetTexture(Shader.NameOf(nameID), value); }
        public Texture GetTexture(string name) { return props.TryGetValue(name, out var v) ? v as Texture : null; }
        public Texture GetTexture(int nameID) { return GetTexture(Shader.NameOf(nameID)); }
        /// <summary>
        /// No setter in this stub stores a string, so both GetTag overloads only ever give their
        /// default (an empty string here, defaultValue below) and ignore searchFallbacks; Unity
        /// reads the tag from the shader instead.
        /// </summary>
        public string GetTag(string tag, bool searchFallbacks) { return Get<string>("tag:" + tag, ""); }
        public string GetTag(string tag, bool searchFallbacks, string defaultValue) { return Get("tag:" + tag, defaultValue); }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            props = new Dictionary<string, object>(mat.props);
            keywords = new HashSet<string>(mat.keywords);
        }

        public void Lerp(Material start, Material end, float t)
        {
            foreach (var p in start.props)
            {
                if (!end.props.TryGetValue(p.Key, out var e)) continue;
                if (p.Value is float a && e is float b) props[p.Key] = a + (b - a) * t;
                else if (p.Value is Color ca && e is Color cb) props[p.Key] = Color.Lerp(ca, cb, t);
            }
        }
    }
}
