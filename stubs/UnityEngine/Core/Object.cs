// Stand-in for UnityEngine.Object (Unity engine): identity, the destroyed-equals-null rule,
// Instantiate (deep copy of a hierarchy), Destroy and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other)
        {
            if (other == null) return IsNull(this);
            return other is Object o && this == o;
        }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        /// <summary>
        /// allowDestroyingAssets is ignored, while Unity refuses to destroy an asset unless it is
        /// true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            // AllObjects skips only destroyed objects, so this also finds inactive objects and
            // components on them, while Unity's FindObjectOfType leaves inactive objects out.
            foreach (var o in Engine.AllObjects<T>()) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return new List<T>(Engine.AllObjects<T>()).ToArray(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object { return (T)Clone(original, parent, instantiateInWorldSpace, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, false, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, false, position, rotation); }
        public static Object Instantiate(Object original) { return Clone(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, false, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, false, position, rotation); }

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // This is a shallow member copy, so any arrays, lists and objects it refers to are
                // shared with the original, while Unity copies the serialized data of such an
                // object.
                var copy = (Object)original.MemberwiseClone();
                copy.RenewId();
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CopyHierarchy(srcGo, map);
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) RemapFields(c, map);
            clone.name = srcGo.name + "(Clone)";
            Transform t = clone.transform;
            t.SetParentRaw(null);
            if (parent != null)
            {
                if (worldStays) t.SetParent(parent, true);
                else t.SetParentRaw(parent);
            }
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            Engine.Activate(clone);
            return (Object)map[original];
        }

        void RenewId()
        {
            typeof(Object).GetField("id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, ++nextId);
            destroyed = false;
        }

        static GameObject CopyHierarchy(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, true);
            if (src.transform is RectTransform) go.ReplaceTransform(new RectTransform());
            go.activeSelfRaw = src.activeSelfRaw;
            go.tag = src.tag;
            go.layer = src.layer;
            go.fromView = src.fromView;
            map[src] = go;
            Transform st = src.transform, dt = go.transform;
            map[st] = dt;
            dt.CopyLocalFrom(st);
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)c.MemberwiseClone();
                nc.RenewId();
                Reinitialise(nc);
                nc.AttachTo(go);
                if (nc is MonoBehaviour b) Engine.Track(b);
                map[c] = nc;
            }
            for (int i = 0; i < st.childCount; i++)
            {
                GameObject child = CopyHierarchy(st.GetChild(i).gameObject, map);
                child.transform.SetParentRaw(dt);
            }
            return go;
        }

        // As in Unity, a script's copy starts from its own field initialisers: only its serialized
        // fields are copied.
        static void Reinitialise(Component copy)
        {
            Type type = copy.GetType();
            if (type.Assembly == typeof(Object).Assembly) return;
            object fresh = Activator.CreateInstance(type, true);
            var kept = new HashSet<FieldInfo>(View.SerializedFields(type));
            for (Type t = type; t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!kept.Contains(f)) f.SetValue(copy, f.GetValue(fresh));
        }

        static void RemapFields(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                    object v = f.GetValue(c);
                    if (v == null) continue;
                    object nv = Remap(v, map);
                    if (!ReferenceEquals(nv, v)) f.SetValue(c, nv);
                }
            }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v is Object)
                return map.TryGetValue(v, out var m) ? m : v;
            if (v is Events.UnityEventBase ev)
                return ev.CloneEmpty();
            if (v is Array arr && !(v is string))
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    var e = copy.GetValue(i);
                    if (e is Object) copy.SetValue(Remap(e, map), i);
                }
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(e is Object ? Remap(e, map) : e);
                return copy;
            }
            return v;
        }
    }
}
