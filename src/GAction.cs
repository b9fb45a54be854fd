/*
 * Each action gets Start when run, which records the target, resets its time and takes start
 * values, and then Step each frame, which returns the time left over once it has finished so that
 * a composite can hand the rest of the frame to its next child. Tween is the leaf: its begin
 * delegate reads the start values and returns a setter that is called with eased progress.
 * Sequence, Spawn and Repeat drive their children through the same Start and Step calls on the
 * same target. The static running list and the lazily created Runner are shared by every target.
 */
using System;
using System.Collections.Generic;
using Fish;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Cocos-style actions: built with the static makers, combined with Sequence/Spawn/Repeat and
/// started with gameObject.RunAction(action). One hidden object steps every running action each
/// frame with Time.deltaTime, also while its target is inactive (a sequence may start with Show),
/// until the action ends, StopAllActions is called or the target is destroyed.
/// </summary>
public class GAction
{
    /// <summary>
    /// Target and action pairs in the order they were started; one target may have several.
    /// </summary>
    static readonly List<Running> running = new List<Running>();
    static Runner runner;

    protected GameObject target;
    protected float duration;
    float elapsed;
    /// <summary>
    /// Applied only by the base Step; Sequence, Spawn and Repeat override Step and never call
    /// Eased, so Ease on them has no effect.
    /// </summary>
    EaseType ease = EaseType.Linear;

    /// <summary>Sets the easing curve of this action's progress.</summary>
    public GAction Ease(EaseType type)
    {
        ease = type;
        return this;
    }

    /// <summary>(Re)starts the action on a target; start values are taken now.</summary>
    protected virtual void Start(GameObject go)
    {
        target = go;
        elapsed = 0f;
    }

    /// <summary>Advances by dt; returns the time left over once the action has ended, else -1.</summary>
    protected virtual float Step(float dt)
    {
        elapsed += dt;
        // Example: duration 0.5, elapsed 0.4 and dt 0.2 give elapsed 0.6, t clamped to 1 and 0.1
        // left over. With duration 0, t is 1 and the first Step ends the action after applying it
        // once.
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        Update(Eased(ease, t));
        return elapsed >= duration ? elapsed - duration : -1f;
    }

    protected virtual void Update(float t) { }

    #region makers

    public static GAction MoveTo(float duration, Vector3 to)
    {
        return new Tween(duration, go =>
        {
            // The start is read when the action starts, not when it is built, and the lerp is
            // unclamped so Back easing overshoots the target.
            var from = go.transform.localPosition;
            return t => go.transform.localPosition = Vector3.LerpUnclamped(from, to, t);
        });
    }

    /// <summary>Moves in x and y; z stays.</summary>
    public static GAction MoveTo(float duration, Vector2 to)
    {
        return new Tween(duration, go =>
        {
            var from = go.transform.localPosition;
            return t => go.transform.localPosition = Vector3.LerpUnclamped(from, new Vector3(to.x, to.y, from.z), t);
        });
    }

    public static GAction MoveBy(float duration, Vector2 delta)
    {
        return new Tween(duration, go =>
        {
            var from = go.transform.localPosition;
            // The Vector2 delta becomes a Vector3 with z 0, so z keeps its start value.
            return t => go.transform.localPosition = from + (Vector3)(delta * t);
        });
    }

    /// <summary>Cubic Bezier curve from start through two control points to end; z stays start's.</summary>
    public static GAction BezierTo(float duration, Vector3 start, Vector2 control1, Vector2 control2, Vector2 end)
    {
        // Starts from the start argument, not from the object's current position: at t 0 the point
        // is start's x and y, and at t 0.5 the four weights are 0.125, 0.375, 0.375 and 0.125.
        return new Tween(duration, go => t =>
        {
            float u = 1f - t;
            Vector2 p = u * u * u * (Vector2)start + 3f * u * u * t * control1 + 3f * u * t * t * control2 + t * t * t * end;
            go.transform.localPosition = new Vector3(p.x, p.y, start.z);
        });
    }

    public static GAction ScaleTo(float duration, float x, float y, float z)
    {
        return Scale(duration, from => new Vector3(x, y, z));
    }

    public static GAction ScaleTo(float duration, float x, float y)
    {
        return Scale(duration, from => new Vector3(x, y, from.z));
    }

    public static GAction ScaleTo(float duration, float scale)
    {
        return Scale(duration, from => new Vector3(scale, scale, scale));
    }

    public static GAction ScaleBy(float duration, float x, float y, float z)
    {
        // Multiplies the scale found at Start: from (2, 2, 1), ScaleBy(d, 0.5, 0.5) ends at (1, 1,
        // 1).
        return Scale(duration, from => Vector3.Scale(from, new Vector3(x, y, z)));
    }

    public static GAction ScaleBy(float duration, float x, float y)
    {
        return Scale(duration, from => Vector3.Scale(from, new Vector3(x, y, 1f)));
    }

    static GAction Scale(float duration, Func<Vector3, Vector3> end)
    {
        return new Tween(duration, go =>
        {
            var from = go.transform.localScale;
            var to = end(from);
            return t => go.transform.localScale = Vector3.LerpUnclamped(from, to, t);
        });
    }

    /// <summary>Turns by angle degrees about the local z axis.</summary>
    public static GAction RotateBy(float duration, float angle)
    {
        return new Tween(duration, go =>
        {
            var from = go.transform.localRotation;
            // Composing with Euler keeps the turn relative to the start and lets 360 degrees make
            // a full turn, which a lerp between two rotations would not.
            return t => go.transform.localRotation = from * Quaternion.Euler(0f, 0f, angle * t);
        });
    }

    /// <summary>UI alpha: the target's CanvasGroup, else every Graphic under the target.</summary>
    public static GAction FadeTo(float duration, float alpha)
    {
        return new Tween(duration, go =>
        {
            var group = go.GetComponent<CanvasGroup>();
            // With a CanvasGroup only its alpha changes; otherwise every Graphic under the target,
            // inactive ones included, is captured once at Start.
            if (group != null)
            {
                float start = group.alpha;
                return t => group.alpha = Mathf.LerpUnclamped(start, alpha, t);
            }
            var graphics = go.GetComponentsInChildren<Graphic>(true);
            var from = new float[graphics.Length];
            for (int i = 0; i < graphics.Length; i++) from[i] = graphics[i].color.a;
            return t =>
            {
                for (int i = 0; i < graphics.Length; i++)
                {
                    var c = graphics[i].color;
                    c.a = Mathf.LerpUnclamped(from[i], alpha, t);
                    graphics[i].color = c;
                }
            };
        });
    }

    /// <summary>Model alpha: the "_Alpha" property of the materials of every renderer under the target.</summary>
    public static GAction BlendTo(float duration, float alpha)
    {
        return new Tween(duration, go =>
        {
            var materials = Materials(go);
            var from = new float[materials.Count];
            for (int i = 0; i < from.Length; i++)
                from[i] = materials[i].HasProperty("_Alpha") ? materials[i].GetFloat("_Alpha") : 1f;
            return t =>
            {
                for (int i = 0; i < from.Length; i++) materials[i].SetFloat("_Alpha", Mathf.LerpUnclamped(from[i], alpha, t));
            };
        });
    }

    /// <summary>Hit flash: the materials under the target turn red and go back to their colour in 0.2 s.</summary>
    public static GAction Flash()
    {
        return new Tween(0.2f, go =>
        {
            var materials = Materials(go);
            var from = new Color[materials.Count];
            for (int i = 0; i < from.Length; i++) from[i] = materials[i].color;
            return t =>
            {
                // Red at t 0, back to each material's colour captured at Start when t reaches 1.
                for (int i = 0; i < from.Length; i++) materials[i].color = Color.LerpUnclamped(Color.red, from[i], t);
            };
        });
    }

    static List<Material> Materials(GameObject go)
    {
        var list = new List<Material>();
        foreach (var r in go.GetComponentsInChildren<Renderer>(true)) list.AddRange(r.materials);
        return list;
    }

    public static GAction DelayTime(float duration)
    {
        // Does nothing for its duration; inside a Sequence it delays the children that follow.
        return new Tween(duration, go => t => { });
    }

    public static GAction CallFunc(Action func)
    {
        // Duration 0, so func runs once per Start; under RepeatForever that means once per frame.
        return new Tween(0f, go => t => func?.Invoke());
    }

    public static GAction Show()
    {
        return new Tween(0f, go => t => go.SetActive(true));
    }

    public static GAction Hide()
    {
        return new Tween(0f, go => t => go.SetActive(false));
    }

    public static GAction RemoveSelf()
    {
        // Object.Destroy takes effect at the end of the frame; the Runner then finds the target
        // null and drops its entries.
        return new Tween(0f, go => t => Object.Destroy(go));
    }

    public static GAction Sequence(params GAction[] actions)
    {
        return new SequenceAction(actions);
    }

    public static GAction Spawn(params GAction[] actions)
    {
        return new SpawnAction(actions);
    }

    /// <summary>
    /// With times 0 the child is started but never stepped, and the repeat ends at once.
    /// </summary>
    public static GAction Repeat(GAction action, uint times)
    {
        return new RepeatAction(action, times);
    }

    public static GAction RepeatForever(GAction action)
    {
        return new RepeatAction(action, null);
    }

    #endregion

    #region running

    internal static void Run(GameObject go, GAction action)
    {
        if (go == null || action == null) return;
        if (runner == null)
        {
            var host = new GameObject("[GAction]");
            Object.DontDestroyOnLoad(host);
            runner = host.AddComponent<Runner>();
        }
        // Start values are taken now; the first Step comes from the Runner's Update, not from this
        // call.
        action.Start(go);
        running.Add(new Running { target = go, action = action });
    }

    internal static void StopAll(GameObject go)
    {
        // Actions are dropped where they stand: values stay wherever the last Step left them.
        running.RemoveAll(r => r.target == go);
    }

    sealed class Running
    {
        public GameObject target;
        public GAction action;
    }

    sealed class Runner : MonoBehaviour
    {
        void Update()
        {
            float dt = Time.deltaTime;
            // Iterates over a copy because Step can call Run or StopAll (through CallFunc);
            // Contains skips entries that an earlier action stopped in this same frame.
            foreach (var r in running.ToArray())
            {
                if (!running.Contains(r)) continue;
                // A failing action is dropped and logged, as Unity logs a failing Update; the others go on.
                try { if (r.target == null || r.action.Step(dt) >= 0f) running.Remove(r); }
                catch (Exception e) { running.Remove(r); Debug.LogException(e); }
            }
        }
    }

    #endregion

    #region action kinds

    /// <summary>An action over time: begin takes the start values and gives the setter for progress t.</summary>
    sealed class Tween : GAction
    {
        readonly Func<GameObject, Action<float>> begin;
        Action<float> apply;

        public Tween(float duration, Func<GameObject, Action<float>> begin)
        {
            this.duration = Mathf.Max(0f, duration);
            this.begin = begin;
        }

        protected override void Start(GameObject go)
        {
            base.Start(go);
            // begin runs on every Start, so each repeat takes fresh start values: Repeat(MoveBy(1,
            // (10, 0)), 3) ends 30 units further on.
            apply = begin(go);
        }

        protected override void Update(float t)
        {
            apply(t);
        }
    }

    sealed class SequenceAction : GAction
    {
        readonly GAction[] actions;
        int index;
        bool started;

        public SequenceAction(GAction[] actions)
        {
            this.actions = actions ?? new GAction[0];
        }

        protected override void Start(GameObject go)
        {
            base.Start(go);
            index = 0;
            started = false;
        }

        /// <summary>
        /// Children start only when reached, and the time left by one goes straight to the next.
        /// Example: children of 0.5 and 1.0 s, first step of 0.6: the first returns 0.1, the second
        /// starts and gets 0.1. Null entries are skipped, and an empty sequence ends at once,
        /// returning all of dt.
        /// </summary>
        protected override float Step(float dt)
        {
            while (index < actions.Length)
            {
                var a = actions[index];
                if (a == null) { index++; continue; }
                if (!started)
                {
                    a.Start(target);
                    started = true;
                }
                float left = a.Step(dt);
                if (left < 0f) return -1f;
                dt = left;
                index++;
                started = false;
            }
            return dt;
        }
    }

    sealed class SpawnAction : GAction
    {
        readonly GAction[] actions;
        readonly bool[] done;

        public SpawnAction(GAction[] actions)
        {
            this.actions = actions ?? new GAction[0];
            done = new bool[this.actions.Length];
        }

        protected override void Start(GameObject go)
        {
            base.Start(go);
            for (int i = 0; i < actions.Length; i++)
            {
                done[i] = actions[i] == null;
                actions[i]?.Start(go);
            }
        }

        /// <summary>
        /// Every unfinished child gets the full dt; the spawn ends when all have, returning the
        /// smallest leftover among the children that finished in this step. Example: children of
        /// 0.3 and 0.5 s, steps of 0.4 then 0.2: the first step returns -1, and the second returns
        /// min(0.2, 0.1) = 0.1.
        /// </summary>
        protected override float Step(float dt)
        {
            float left = dt;
            bool all = true;
            for (int i = 0; i < actions.Length; i++)
            {
                if (done[i]) continue;
                float l = actions[i].Step(dt);
                if (l < 0f) all = false;
                else
                {
                    done[i] = true;
                    left = Mathf.Min(left, l);
                }
            }
            return all ? left : -1f;
        }
    }

    sealed class RepeatAction : GAction
    {
        readonly GAction action;
        readonly uint? times;
        uint count;

        /// <summary>times null repeats forever.</summary>
        public RepeatAction(GAction action, uint? times)
        {
            this.action = action;
            this.times = times;
        }

        protected override void Start(GameObject go)
        {
            base.Start(go);
            count = 0;
            action?.Start(go);
        }

        /// <summary>
        /// Leftover time runs into the next round in the same frame. Example:
        /// Repeat(DelayTime(0.2), 3) stepped by 0.5 finishes rounds with 0.3 and then 0.1 left, and
        /// the third round is still running, so Step returns -1.
        /// </summary>
        protected override float Step(float dt)
        {
            while (true)
            {
                if (action == null || (times.HasValue && count >= times.Value)) return dt;
                float left = action.Step(dt);
                if (left < 0f) return -1f;
                count++;
                if (times.HasValue && count >= times.Value) return left;
                action.Start(target);
                // An endless repeat of an action that takes no time goes on next frame.
                if (!times.HasValue && left >= dt) return -1f;
                dt = left;
            }
        }
    }

    #endregion

    /// <summary>
    /// t arrives in [0, 1] from Step's clamp; BackIn and BackInOut give values outside [0, 1],
    /// which the unclamped lerps follow. Types not listed here are linear. The Expo ends are pinned
    /// because the formula alone gives 2^-10 at the edge; ExpoOut at 0.5 is 1 - 2^-5 = 0.96875.
    /// </summary>
    static float Eased(EaseType type, float t)
    {
        const float c1 = 1.70158f, c2 = c1 * 1.525f, c3 = c1 + 1f;
        switch (type)
        {
            case EaseType.QuadIn: return t * t;
            case EaseType.QuadOut: return 1f - (1f - t) * (1f - t);
            case EaseType.CubicIn: return t * t * t;
            case EaseType.CubicOut: return 1f - Mathf.Pow(1f - t, 3f);
            case EaseType.CubicInOut: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
            case EaseType.QuartIn: return t * t * t * t;
            case EaseType.QuartOut: return 1f - Mathf.Pow(1f - t, 4f);
            case EaseType.ExpoIn: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
            case EaseType.ExpoOut: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.BackIn: return c3 * t * t * t - c1 * t * t;
            case EaseType.BackInOut:
                return t < 0.5f
                    ? Mathf.Pow(2f * t, 2f) * ((c2 + 1f) * 2f * t - c2) / 2f
                    : (Mathf.Pow(2f * t - 2f, 2f) * ((c2 + 1f) * (t * 2f - 2f) + c2) + 2f) / 2f;
            case EaseType.BounceIn: return 1f - BounceOut(1f - t);
            default: return t;
        }
    }

    /// <summary>
    /// Piecewise parabolas: each (t -= x) shifts t before it is squared, and t 1 maps to 1 while t
    /// 0 maps to 0. BounceIn mirrors this curve, as 1 - BounceOut(1 - t).
    /// </summary>
    static float BounceOut(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) return n * (t -= 1.5f / d) * t + 0.75f;
        if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
        return n * (t -= 2.625f / d) * t + 0.984375f;
    }
}
