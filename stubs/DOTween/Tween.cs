// Stand-in for DG.Tweening.Tween, Tweener and TweenCallback (DOTween): a tween really animates.
// Each frame the hidden "[DOTween]" object advances every live tween by Time.deltaTime; a tween
// reaches its end value when its duration has run out, applies its ease on the way, restarts for
// each loop (SetLoops, -1 = forever), then calls onComplete and is killed. A tween whose target
// object has been destroyed is killed without callbacks.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        /// <summary>Called once when the tween (all its loops) completes.</summary>
        public TweenCallback onComplete;
        /// <summary>The object the tween animates (the transform, the rect transform...), or null.</summary>
        public object target;

        // Times are seconds. position is the time played since the start, past any delay.
        internal float duration;
        internal int loops = 1;
        internal Ease easeType;
        internal float delay;
        internal float delayLeft;
        internal double position;
        internal int completedLoops;
        internal int createdFrame;
        internal bool active = true;
        internal bool playing = true;
        internal bool isComplete;
        internal bool startupDone;
        internal Sequence owner;

        // Positions this close to a loop's end count as the end, so float steps that add up to
        // the duration land on the end value.
        internal const double Epsilon = 1e-5;

        internal Tween() { }

        /// <summary>Stops the tween for good (optionally sending it to its end first).</summary>
        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) Complete();
            KillNow();
        }

        public void Pause()
        {
            if (owner == null) playing = false;
        }

        public void Play()
        {
            if (owner == null && active && !isComplete) playing = true;
        }

        public bool IsActive() { return active; }
        public bool IsPlaying() { return active && playing && !isComplete; }
        public bool IsComplete() { return isComplete; }

        /// <summary>Length of one loop, or of all loops (-1 when they are infinite).</summary>
        public float Duration(bool includeLoops = true)
        {
            if (!includeLoops) return duration;
            return loops < 0 ? -1f : duration * Math.Max(1, loops);
        }

        /// <summary>Time played so far, within the current loop or in total.</summary>
        public float Elapsed(bool includeLoops = true)
        {
            if (includeLoops || duration <= 0) return (float)position;
            return (float)(position - completedLoops * (double)duration);
        }

        /// <summary>Sends the tween to its end, calls onComplete and kills it. No effect with infinite loops.</summary>
        public void Complete()
        {
            if (!active || isComplete || loops < 0 || owner != null) return;
            delayLeft = 0;
            position = TotalDuration;
            Goto(position);
        }

        double TotalDuration { get { return (double)duration * Math.Max(1, loops); } }

        internal void KillNow()
        {
            active = false;
            playing = false;
            OnKilled();
        }

        internal virtual void OnKilled() { }

        internal bool TargetMissing()
        {
            return target is UnityEngine.Object o && o == null;
        }

        /// <summary>Advances a top-level tween by one frame's time.</summary>
        internal void Advance(float dt)
        {
            if (!active || !playing || isComplete) return;
            if (delayLeft > 0)
            {
                delayLeft -= dt;
                if (delayLeft > 0) return;
                dt = -delayLeft;
                delayLeft = 0;
            }
            position += dt;
            Goto(position);
        }

        /// <summary>Puts the tween at time p after its start: runs the loops passed on the way,
        /// applies the eased value and completes it once every loop has run.</summary>
        internal void Goto(double p)
        {
            if (!active || isComplete) return;
            if (TargetMissing()) { KillNow(); return; }
            if (!startupDone)
            {
                startupDone = true;
                Startup();
                if (!active) return;
            }
            position = p;
            if (loops >= 0 && p >= TotalDuration - Epsilon)
            {
                int last = Math.Max(1, loops) - 1;
                if (!RunLoopsUntil(last)) return;
                ApplyAt(duration);
                if (!active) return;
                completedLoops = Math.Max(1, loops);
                isComplete = true;
                playing = false;
                Callback(onComplete);
                if (owner == null) KillNow();
                return;
            }
            if (duration <= 0)
            {
                // Infinite loops of nothing: one loop a step.
                ApplyAt(0);
                if (!active) return;
                completedLoops++;
                RestartLoop();
                return;
            }
            int loop = (int)Math.Floor((p + Epsilon) / duration);
            double t = Math.Max(0, p - loop * (double)duration);
            if (!RunLoopsUntil(loop)) return;
            ApplyAt((float)t);
        }

        // Ends each loop before the given one at its end value and restarts the next.
        bool RunLoopsUntil(int loop)
        {
            while (completedLoops < loop)
            {
                ApplyAt(duration);
                if (!active) return false;
                completedLoops++;
                RestartLoop();
                if (!active) return false;
            }
            return true;
        }

        /// <summary>Resets the tween to its start so a sequence can play it again in its next loop.</summary>
        internal void ResetForReplay()
        {
            if (!active) return;
            isComplete = false;
            completedLoops = 0;
            position = 0;
            if (startupDone)
            {
                RestartLoop();
                ApplyStart();
            }
        }

        /// <summary>Captures the start values; called when the tween first plays.</summary>
        internal abstract void Startup();
        /// <summary>Applies the value for time t (0..duration) within the current loop.</summary>
        internal abstract void ApplyAt(float t);
        /// <summary>Called when a new loop begins.</summary>
        internal virtual void RestartLoop() { }
        /// <summary>Puts the target back at its start value.</summary>
        internal virtual void ApplyStart() { }

        internal float EasedProgress(float t)
        {
            float n = duration > 0 ? t / duration : 1f;
            return EaseCurve.Evaluate(easeType, n);
        }

        internal static void Callback(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { UnityEngine.Debug.LogException(e); }
        }
    }

    /// <summary>A tween that animates one value of its target from the value it has when the tween
    /// starts to an end value.</summary>
    public abstract class Tweener : Tween
    {
        internal Tweener() { easeType = Ease.OutQuad; }

        internal override void ApplyAt(float t)
        {
            Apply(EasedProgress(t));
        }

        internal override void ApplyStart()
        {
            Apply(0f);
        }

        /// <summary>Applies the value at eased progress e (0 = start, 1 = end; may overshoot).</summary>
        internal abstract void Apply(float e);
    }
}
