// Part of the Unity engine stand-in, not Unity API: the player loop. The host (or a test) calls
// Engine.Frame(deltaTime) once a frame; it runs Start, FixedUpdate (once a frame), Update,
// Invoke, coroutines, LateUpdate, OnGUI, end-of-frame coroutines, pending destroys and the
// pending scene load, in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool inFrame;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float rate; }

        /// <summary>Runs one frame of the player loop with the given time step in seconds.</summary>
        public static void Frame(float deltaTime)
        {
            inFrame = true;
            try
            {
                Time.Advance(deltaTime);
                RunStarts();
                // FixedUpdate runs exactly once per Frame call here, whatever the time step, while
                // Unity runs it zero or more times a frame to keep pace with Time.fixedDeltaTime.
                foreach (var b in behaviours.ToArray())
                    if (b.started && b.enabledCalled && !b.destroyed) Call(b, "FixedUpdate", null);
                foreach (var b in behaviours.ToArray())
                    if (b.started && b.enabledCalled && !b.destroyed) Call(b, "Update", null);
                RunInvokes();
                StepCoroutines(false);
                foreach (var b in behaviours.ToArray())
                    if (b.started && b.enabledCalled && !b.destroyed) Call(b, "LateUpdate", null);
                // OnGUI is called once a frame here, while Unity calls it once for each GUI event,
                // often several times a frame, each with its own Event.current.
                foreach (var b in behaviours.ToArray())
                    if (b.started && b.enabledCalled && !b.destroyed) Call(b, "OnGUI", null);
                StepCoroutines(true);
                ProcessDestroys();
            }
            finally
            {
                inFrame = false;
            }
            HostInput.EndFrame();
            SceneManagement.SceneManager.ProcessPendingLoad();
        }

        /// <summary>
        /// The app goes to the background (true) or comes back to the front (false), e.g. around a
        /// visit to the browser: OnApplicationPause on every enabled script, as Unity does.
        /// </summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var b in behaviours.ToArray())
                if (b.enabledCalled && !b.destroyed) Call(b, "OnApplicationPause", paused);
        }

        /// <summary>Runs frames until the condition holds or the frame count runs out.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame(deltaTime);
                System.Threading.Thread.Sleep(1);
            }
            return condition();
        }

        internal static bool InFrame { get { return inFrame; } }

        /// <summary>Destroys every object and forgets all state, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            // Teardown can make objects (a window's OnDisable opens the next one): they go too.
            while (roots.Count > 0)
                foreach (var go in roots.ToArray()) DestroyNow(go);
            objects.Clear(); roots.Clear(); behaviours.Clear(); pendingStart.Clear();
            coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            Time.ResetClock();
            Input.ResetInputAxes();
            SceneManagement.SceneManager.ResetState();
        }

        internal static void Register(GameObject go) { objects.Add(go); roots.Add(go); }
        internal static void Unregister(GameObject go) { objects.Remove(go); roots.Remove(go); }
        internal static void AddRoot(GameObject go) { if (!go.isAsset && !go.destroyed && !roots.Contains(go) && objects.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static List<GameObject> Roots() { return new List<GameObject>(roots); }

        internal static IEnumerable<T> AllObjects<T>() where T : Object
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed) continue;
                if (go is T g) yield return g;
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && c is T t) yield return t;
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour b && !c.gameObject.isAsset)
            {
                behaviours.Add(b);
                Refresh(b);
            }
        }

        /// <summary>Takes in a behaviour copied by Instantiate; Activate then wakes it.</summary>
        internal static void Track(MonoBehaviour b)
        {
            b.awoken = b.enabledCalled = b.started = false;
            behaviours.Add(b);
        }

        internal static void Refresh(MonoBehaviour b)
        {
            if (b.destroyed || b.gameObject == null) return;
            bool goActive = b.gameObject.activeInHierarchy;
            if (goActive && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
                if (b.destroyed) return;
                goActive = b.gameObject.activeInHierarchy;
            }
            bool want = goActive && b.enabled;
            if (want && !b.enabledCalled)
            {
                b.enabledCalled = true;
                if (!b.started && !pendingStart.Contains(b)) pendingStart.Add(b);
                Call(b, "OnEnable", null);
            }
            else if (!want && b.enabledCalled)
            {
                b.enabledCalled = false;
                Call(b, "OnDisable", null);
            }
        }

        /// <summary>Brings the hierarchy under go in line with its active flags.</summary>
        internal static void Activate(GameObject go)
        {
            if (go == null || go.destroyed || go.isAsset) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour b) Refresh(b);
            if (!go.activeInHierarchy)
                coroutines.RemoveAll(co => co.owner.gameObject == go);
            foreach (var child in go.transform.children.ToArray())
                Activate(child.gameObject);
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var b in list)
                {
                    if (b.destroyed || !b.enabledCalled || b.started) continue;
                    b.started = true;
                    var start = Find(b.GetType(), "Start", false);
                    if (start == null) continue;
                    object r = InvokeMethod(b, start, null);
                    if (r is IEnumerator e && !b.destroyed && b.gameObject.activeInHierarchy) StartCoroutine(b, e);
                }
            }
        }

        static MethodInfo Find(Type type, string name, bool withArg)
        {
            var key = (type, withArg ? name + "/1" : name);
            if (methods.TryGetValue(key, out var m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    int n = mi.GetParameters().Length;
                    if (n == 0 || (withArg && n == 1)) { m = mi; break; }
                }
                if (m != null) break;
            }
            methods[key] = m;
            return m;
        }

        /// <summary>Calls a message method by name; returns whether the behaviour has one.</summary>
        internal static bool Call(MonoBehaviour b, string name, object arg)
        {
            var m = Find(b.GetType(), name, arg != null);
            if (m == null) return false;
            InvokeMethod(b, m, arg);
            return true;
        }

        internal static object Invoke(MonoBehaviour b, string name, object arg)
        {
            var m = Find(b.GetType(), name, arg != null);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            return InvokeMethod(b, m, arg);
        }

        static object InvokeMethod(MonoBehaviour b, MethodInfo m, object arg)
        {
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            coroutines.Remove(co);
        }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in coroutines.ToArray())
                if (co.owner == owner && co.root == routine) StopCoroutine(owner, co);
        }
        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            foreach (var co in coroutines.ToArray())
                if (co.owner == owner && co.root.GetType().Name.Contains("<" + name + ">")) StopCoroutine(owner, co);
        }
        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.ToArray())
                if (co.owner == owner) StopCoroutine(owner, co);
        }

        static void Step(Coroutine co)
        {
            co.lastStepFrame = Time.frameCount;
            while (true)
            {
                if (co.done) return;
                if (co.stack.Count == 0) { Finish(co); return; }
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested && !(cur is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.wait = cur;
                if (cur is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (co.lastStepFrame == Time.frameCount) return false;
            if (w == null) return true;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt;
            if (w is Coroutine c) return c.done;
            if (w is AsyncOperation op) return op.isDone;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            return true;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || co.owner.gameObject == null || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (Ready(co, endOfFrame)) Step(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float time, float rate)
        {
            invokes.Add(new InvokeEntry { owner = b, method = method, time = Time.time + Math.Max(0f, time), rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour b, string method)
        {
            invokes.RemoveAll(e => e.owner == b && (method == null || e.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour b, string method)
        {
            return invokes.Exists(e => e.owner == b && (method == null || e.method == method));
        }
        static void RunInvokes()
        {
            foreach (var e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                if (Time.time < e.time) continue;
                if (e.rate > 0) e.time += e.rate;
                else invokes.Remove(e);
                Invoke(e.owner, e.method, null);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void ProcessDestroys()
        {
            foreach (var p in pendingDestroy.ToArray())
            {
                if (p.Value > Time.time) continue;
                pendingDestroy.Remove(p);
                DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour b && b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable", null); }
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy", null);
                go.transform.Detach();
                foreach (var g in all)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) { c.destroyed = true; if (c is MonoBehaviour b) Forget(b); }
                    objects.Remove(g);
                    roots.Remove(g);
                }
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (obj is Component comp)
            {
                if (comp is MonoBehaviour b)
                {
                    if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable", null); }
                    if (b.awoken) Call(b, "OnDestroy", null);
                    Forget(b);
                }
                comp.destroyed = true;
                comp.gameObject?.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void Forget(MonoBehaviour b)
        {
            b.destroyed = true;
            behaviours.Remove(b);
            pendingStart.Remove(b);
            coroutines.RemoveAll(co => co.owner == b);
            invokes.RemoveAll(e => e.owner == b);
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var c in go.transform.children.ToArray()) Collect(c.gameObject, all);
        }

        /// <summary>Destroys the scene's root objects, keeping those marked DontDestroyOnLoad.</summary>
        internal static void UnloadScene()
        {
            foreach (var go in roots.ToArray())
                if (!go.dontDestroyOnLoad) DestroyNow(go);
        }
    }
}
