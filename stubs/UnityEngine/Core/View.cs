// Part of the Unity engine stand-in, not Unity API: loads a view (a prefab) from its JSON file.
//   { "name": "login", "active": true, "scripts": ["Fish.LoginUI"],
//     "fields": { "luafile": "main", "startView": "Panel/StartView", "items": ["A", "B"] },
//     "events": [ { "event": "onClick", "target": "", "method": "OnBtnPlay", "arg": "1" } ],
//     "children": [ { "name": "Panel", "children": [ ... ] } ] }
// "scripts" names the scripts on a node (full or short type name); "fields" sets serialized fields
// of those scripts: an object field takes a path from the view's root ("" is the root), other
// fields take the JSON value (null leaves an object field empty: no blank is made for it); a name
// that no script has sets a property of an engine component of the node (an input field's
// "textComponent", a text's "text"). "events" wires an event of the node's components (a button's
// onClick, a toggle's onValueChanged...) to a method of the script on the target path, with an
// optional fixed argument, as Unity's inspector does. "stretch": true makes the node fill its
// parent (anchors from 0 to 1, as a popup's full-screen mask). Art is not drawn, so a serialized
// field that the view leaves empty gets a blank object of its type: a child named after the field
// (an existing one with that name is used), a blank sprite, texture or sound, an empty list or text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class View
    {
        const int MaxBlankDepth = 3;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>Loads a view file as a prefab: an asset that Instantiate copies into the scene.</summary>
        public static GameObject Load(string file)
        {
            return Build(JObject.Parse(File.ReadAllText(file)), Path.GetFileNameWithoutExtension(file));
        }

        /// <summary>
        /// Creates a scene's objects from its line in the scene table: objects separated by ";",
        /// each "path[#tag][:Script,Script]" with "/" between names, e.g.
        /// "Canvas:Fish.SceneLogin,Fish.UI;Canvas/Popup:Fish.UIPopup". They are made like a view,
        /// so their empty serialized fields get blank objects; each fills its parent (the scene's
        /// layers fill the screen).
        /// </summary>
        public static List<GameObject> Scene(string spec)
        {
            var roots = new List<JObject>();
            var nodes = new Dictionary<string, JObject>();
            foreach (var item in spec.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                string[] parts = item.Split(':', 2);
                string[] pathTag = parts[0].Split('#', 2);
                var node = Node(pathTag[0], roots, nodes);
                node["stretch"] = true;
                if (pathTag.Length > 1) node["tag"] = pathTag[1];
                if (parts.Length > 1) node["scripts"] = new JArray(parts[1].Split(',', StringSplitOptions.TrimEntries));
            }
            var made = new List<GameObject>();
            foreach (var json in roots)
            {
                var go = Object.Instantiate(Build(json, (string)json["name"]));
                go.name = (string)json["name"];
                made.Add(go);
            }
            return made;
        }

        static JObject Node(string path, List<JObject> roots, Dictionary<string, JObject> nodes)
        {
            if (nodes.TryGetValue(path, out var node)) return node;
            int slash = path.LastIndexOf('/');
            node = new JObject { ["name"] = path.Substring(slash + 1) };
            nodes[path] = node;
            if (slash < 0) roots.Add(node);
            else
            {
                var parent = Node(path.Substring(0, slash), roots, nodes);
                if (!(parent["children"] is JArray list)) parent["children"] = list = new JArray();
                list.Add(node);
            }
            return node;
        }

        static GameObject Build(JObject json, string name)
        {
            var scripts = new List<KeyValuePair<GameObject, JObject>>();
            var nulls = new HashSet<(Component, FieldInfo)>();
            var root = Build(json, null, name, scripts);
            foreach (var pair in scripts) SetFields(root, pair.Key, pair.Value, nulls);
            foreach (var pair in scripts) AddEvents(root, pair.Key, pair.Value);
            foreach (var pair in scripts)
                foreach (var c in pair.Key.components.ToArray()) FillBlanks(c, 0, nulls);
            return root;
        }

        static GameObject Build(JObject node, Transform parent, string defaultName, List<KeyValuePair<GameObject, JObject>> scripts)
        {
            var go = new GameObject((string)node["name"] ?? defaultName, false);
            go.isAsset = true;
            go.fromView = true;
            go.ReplaceTransform(new RectTransform());
            if ((bool?)node["stretch"] == true)
            {
                var rt = (RectTransform)go.transform;
                rt.anchorMin = Vector2.zero;
                rt.anchorMax = Vector2.one;
            }
            if (parent != null) go.transform.SetParentRaw(parent);
            go.activeSelfRaw = (bool?)node["active"] ?? true;
            if (node["tag"] != null) go.tag = (string)node["tag"];
            if (node["scripts"] is JArray list)
                foreach (var s in list)
                {
                    string typeName = s.Type == JTokenType.String ? (string)s : (string)s["type"];
                    var type = FindType(typeName);
                    if (type == null) throw new InvalidDataException("View " + go.name + ": no script " + typeName);
                    go.AddComponent(type);
                }
            scripts.Add(new KeyValuePair<GameObject, JObject>(go, node));
            if (node["children"] is JArray children)
                foreach (JObject child in children) Build(child, go.transform, "GameObject", scripts);
            return go;
        }

        public static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = asm.GetType(name);
                if (t != null) break;
            }
            if (t == null)
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] all;
                    try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
                    foreach (var c in all)
                        if (c != null && c.Name == name && typeof(Component).IsAssignableFrom(c)) { t = c; break; }
                    if (t != null) break;
                }
            types[name] = t;
            return t;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType)) yield return f;
                }
        }

        // The types Unity serializes: plain values, engine types and objects, [Serializable] classes
        // of the game, and arrays and lists of them.
        static bool Serializable(Type t)
        {
            if (t.IsArray) t = t.GetElementType();
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.Assembly == typeof(Object).Assembly || typeof(Object).IsAssignableFrom(t)
                || (t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t));
        }

        static void SetFields(GameObject root, GameObject go, JObject node, HashSet<(Component, FieldInfo)> nulls)
        {
            if (!(node["fields"] is JObject fields)) return;
            foreach (var prop in fields.Properties())
            {
                bool set = false;
                foreach (var c in go.components)
                    foreach (var f in SerializedFields(c.GetType()))
                        if (f.Name == prop.Name)
                        {
                            f.SetValue(c, Convert(root, prop.Value, f.FieldType));
                            if (prop.Value.Type == JTokenType.Null) nulls.Add((c, f));
                            set = true;
                        }
                // An engine component's own settings (an input field's textComponent, a text's text...).
                if (!set)
                    foreach (var c in go.components)
                    {
                        var p = c.GetType().Assembly == typeof(Object).Assembly ? c.GetType().GetProperty(prop.Name) : null;
                        if (p != null && p.CanWrite) { p.SetValue(c, Convert(root, prop.Value, p.PropertyType)); set = true; break; }
                    }
                if (!set) throw new InvalidDataException("View " + go.name + ": no field " + prop.Name);
            }
        }

        static void AddEvents(GameObject root, GameObject go, JObject node)
        {
            if (!(node["events"] is JArray list)) return;
            var calls = go.AddComponent<PersistentCalls>();
            foreach (JObject e in list)
            {
                string path = (string)e["target"] ?? "";
                var t = path == "" || path == "." ? root.transform : root.transform.FindExisting(path);
                if (t == null) throw new InvalidDataException("View " + root.name + ": no child " + path);
                calls.events.Add((string)e["event"]);
                calls.targets.Add(t.gameObject);
                calls.methods.Add((string)e["method"]);
                calls.args.Add((string)e["arg"]);
            }
        }

        static object Convert(GameObject root, JToken value, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (value.Type == JTokenType.Null) return null;
                string path = (string)value;
                var t = path == "" || path == "." ? root.transform : root.transform.FindExisting(path);
                if (t == null) throw new InvalidDataException("View " + root.name + ": no child " + path);
                return ObjectOn(t.gameObject, type, path);
            }
            if (type.IsArray && value is JArray arr)
            {
                var a = Array.CreateInstance(type.GetElementType(), arr.Count);
                for (int i = 0; i < arr.Count; i++) a.SetValue(Convert(root, arr[i], type.GetElementType()), i);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && value is JArray items)
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items) list.Add(Convert(root, item, type.GetGenericArguments()[0]));
                return list;
            }
            return value.ToObject(type);
        }

        static Object ObjectOn(GameObject go, Type type, string name)
        {
            if (type == typeof(GameObject)) return go;
            if (typeof(Component).IsAssignableFrom(type))
            {
                var c = go.GetComponent(type);
                if (c == null && !type.IsAbstract) c = go.AddComponent(type);
                return c;
            }
            return AssetBundle.Blank(type, name);
        }

        static void FillBlanks(Component c, int depth, HashSet<(Component, FieldInfo)> nulls)
        {
            if (c is Transform || depth > MaxBlankDepth) return;
            foreach (var f in SerializedFields(c.GetType()))
            {
                if (f.IsDefined(typeof(HideInInspector)) || nulls.Contains((c, f))) continue;
                object v = f.GetValue(c);
                Type type = f.FieldType;
                if (typeof(Object).IsAssignableFrom(type))
                {
                    if (v is Object o && o != null) continue;
                    if (type.IsAbstract || type.IsInterface) continue;
                    Object blank;
                    if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                    {
                        var child = FindChild(c.transform, f.Name) ?? NewChild(c.transform, f.Name);
                        bool added = typeof(Component).IsAssignableFrom(type) && child.gameObject.GetComponent(type) == null;
                        blank = ObjectOn(child.gameObject, type, f.Name);
                        if (added && blank is Component bc) FillBlanks(bc, depth + 1, nulls);
                    }
                    else blank = AssetBundle.Blank(type, f.Name);
                    f.SetValue(c, blank);
                }
                else if (v == null && type == typeof(string)) f.SetValue(c, "");
                else if (v == null && type.IsArray) f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
                else if (v == null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(type));
                else if (v == null && type.IsClass && type.IsDefined(typeof(SerializableAttribute)) && type.GetConstructor(Type.EmptyTypes) != null
                         && type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type))
                    f.SetValue(c, Activator.CreateInstance(type));
            }
        }

        static Transform FindChild(Transform t, string name)
        {
            foreach (var c in t.children)
                if (string.Equals(c.name, name, StringComparison.OrdinalIgnoreCase)) return c;
            foreach (var c in t.children)
            {
                var r = FindChild(c, name);
                if (r != null) return r;
            }
            return null;
        }

        static Transform NewChild(Transform parent, string name)
        {
            var go = new GameObject(name, false);
            go.isAsset = parent.gameObject.isAsset;
            go.fromView = true;
            go.ReplaceTransform(new RectTransform());
            if (!go.isAsset) Engine.Register(go);
            go.transform.SetParentRaw(parent);
            return go.transform;
        }
    }
}
