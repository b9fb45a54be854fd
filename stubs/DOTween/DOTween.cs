// Stand-in for DG.Tweening.DOTween and its engine (DOTween): the list of live tweens and the
// hidden "[DOTween]" object (DontDestroyOnLoad, made on first use) whose Update advances them all
// by Time.deltaTime once a frame. A tween starts playing on the frame after the one it is made in.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>Ease of new tweeners when none is set.</summary>
        public static Ease defaultEaseType = Ease.OutQuad;

        /// <summary>A new, empty sequence that plays once filled.</summary>
        public static Sequence Sequence()
        {
            var s = new Sequence();
            TweenManager.Add(s);
            return s;
        }

        /// <summary>Kills the tweens whose target is the given object; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in TweenManager.WithTarget(targetOrId)) { t.Kill(complete); n++; }
            return n;
        }

        public static int Pause(object targetOrId)
        {
            int n = 0;
            foreach (var t in TweenManager.WithTarget(targetOrId)) if (t.IsPlaying()) { t.Pause(); n++; }
            return n;
        }

        public static int Play(object targetOrId)
        {
            int n = 0;
            foreach (var t in TweenManager.WithTarget(targetOrId)) if (!t.IsPlaying()) { t.Play(); n++; }
            return n;
        }

        public static int Complete(object targetOrId)
        {
            int n = 0;
            foreach (var t in TweenManager.WithTarget(targetOrId)) { t.Complete(); n++; }
            return n;
        }
    }

    /// <summary>The live top-level tweens (tweens inside a sequence are played by the sequence).</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        internal static void Add(Tween t)
        {
            Ensure();
            t.easeType = t is Sequence ? Ease.Linear : DOTween.defaultEaseType;
            t.createdFrame = Time.frameCount;
            tweens.Add(t);
        }

        internal static void Remove(Tween t) { tweens.Remove(t); }

        static void Ensure()
        {
            if (component != null) return;
            // The engine was reset (or this is the first use): tweens of the old world are gone.
            if (!ReferenceEquals(component, null)) tweens.Clear();
            var go = new GameObject("[DOTween]");
            component = go.AddComponent<DOTweenComponent>();
            Object.DontDestroyOnLoad(go);
        }

        internal static List<Tween> All()
        {
            return tweens.FindAll(t => t.active);
        }

        internal static List<Tween> WithTarget(object target)
        {
            return tweens.FindAll(t => t.active && target != null && t.target != null && (ReferenceEquals(t.target, target) || (!(target is Object) && target.Equals(t.target))));
        }

        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || t.owner != null) continue;
                if (t.TargetMissing()) { t.KillNow(); continue; }
                if (t.createdFrame == Time.frameCount) continue;
                t.Advance(dt);
            }
            tweens.RemoveAll(t => !t.active || t.owner != null);
        }
    }

    /// <summary>The behaviour on the hidden "[DOTween]" object that runs the tweens each frame.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }
    }
}
