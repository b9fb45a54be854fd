// Stand-in for UnityEngine.ParticleSystem and the modules the code uses (Unity engine): no
// particles. Play/Stop/Pause/Clear keep the state (isPlaying, isPaused, isStopped, isEmitting);
// the modules are views onto the system's settings, as in Unity (`var m = ps.main; m.x = ...`
// changes the system). Play and Stop act on the child systems too unless asked not to. A system
// that ends (Stop, or a non-looping one after its duration) with stopAction Destroy destroys its
// game object once its particles would have died (after startLifetime), or at once when cleared.
using System;

namespace UnityEngine
{
    public enum ParticleSystemStopAction { None = 0, Disable = 1, Destroy = 2, Callback = 3 }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
    public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }

    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant) { mode = ParticleSystemCurveMode.Constant; constantMin = constantMax = constant; curveMultiplier = 1f; }
            public MinMaxCurve(float min, float max) { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; curveMultiplier = 1f; }
            public ParticleSystemCurveMode mode { get; set; }
            public float constant { get { return constantMax; } set { constantMin = constantMax = value; } }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public float curveMultiplier { get; set; }
            /// <summary>
            /// The time argument is ignored: Curve and TwoCurves modes give the stored constant and
            /// curveMultiplier is never applied, whereas Unity samples the curves and scales them
            /// by the multiplier.
            /// </summary>
            public float Evaluate(float time) { return mode == ParticleSystemCurveMode.TwoConstants ? constantMax : constant; }
            public float Evaluate(float time, float lerpFactor) { return mode == ParticleSystemCurveMode.TwoConstants ? constantMin + (constantMax - constantMin) * lerpFactor : constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color) { mode = ParticleSystemGradientMode.Color; colorMin = colorMax = color; }
            public MinMaxGradient(Color min, Color max) { mode = ParticleSystemGradientMode.TwoColors; colorMin = min; colorMax = max; }
            public ParticleSystemGradientMode mode { get; set; }
            public Color color { get { return colorMax; } set { colorMin = colorMax = value; } }
            public Color colorMin { get; set; }
            public Color colorMax { get; set; }
            /// <summary>
            /// Always colorMax, whatever the mode or time; Unity samples the gradient in the
            /// Gradient modes.
            /// </summary>
            public Color Evaluate(float time) { return colorMax; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float duration { get { return ps.m_Duration; } set { ps.m_Duration = value; } }
            public bool loop { get { return ps.m_Loop; } set { ps.m_Loop = value; ps.Reschedule(); } }
            public MinMaxCurve startLifetime { get { return ps.m_StartLifetime; } set { ps.m_StartLifetime = value; } }
            public MinMaxCurve startRotation { get { return ps.m_StartRotation; } set { ps.m_StartRotation = value; } }
            public ParticleSystemStopAction stopAction { get { return ps.m_StopAction; } set { ps.m_StopAction = value; ps.Reschedule(); } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get { return ps.m_EmissionEnabled; } set { ps.m_EmissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return ps.m_RateOverTime; } set { ps.m_RateOverTime = value; } }
        }

        // Settings (Unity's defaults for a new system).
        float m_Duration = 5f;
        bool m_Loop = true;
        bool m_Prewarm;
        bool m_PlayOnAwake = true;
        MinMaxCurve m_StartDelay = 0f;
        MinMaxCurve m_StartLifetime = 5f;
        MinMaxCurve m_StartSpeed = 5f;
        MinMaxCurve m_StartSize = 1f;
        MinMaxCurve m_StartRotation = 0f;
        MinMaxGradient m_StartColor = Color.white;
        MinMaxCurve m_Gravity = 0f;
        float m_SimulationSpeed = 1f;
        bool m_UnscaledTime;
        ParticleSystemSimulationSpace m_SimulationSpace;
        ParticleSystemScalingMode m_ScalingMode = ParticleSystemScalingMode.Local;
        int m_MaxParticles = 1000;
        ParticleSystemStopAction m_StopAction;
        bool m_EmissionEnabled = true;
        MinMaxCurve m_RateOverTime = 10f;
        MinMaxCurve m_RateOverDistance = 0f;

        // State: a system plays on awake unless told otherwise; times are Time.time.
        enum Run { Unset, Playing, Paused, Stopping, Stopped }
        Run run;
        float playStart, stopAt, pausedAt;
        int scheduledFor;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        float Now { get { return m_UnscaledTime ? Time.unscaledTime : Time.time; } }
        float Lifetime { get { return Math.Max(0f, m_StartLifetime.constantMax); } }

        Run Current
        {
            get
            {
                // A play-on-awake system starts counting from the first read of its state by any
                // member, not from when its object woke as in Unity; e.g. first read at Time.time
                // 3 makes playStart 3.
                if (run == Run.Unset) { run = m_PlayOnAwake ? Run.Playing : Run.Stopped; playStart = Now; }
                if (run == Run.Playing && !m_Loop && Now >= playStart + m_StartDelay.constant + m_Duration)
                {
                    run = Run.Stopping;
                    stopAt = playStart + m_StartDelay.constant + m_Duration;
                }
                if (run == Run.Stopping && Now >= stopAt + Lifetime) run = Run.Stopped;
                return run;
            }
        }

        public bool isPlaying { get { return Current == Run.Playing; } }
        public bool isEmitting { get { return Current == Run.Playing && m_EmissionEnabled; } }
        public bool isStopped { get { return Current == Run.Stopped; } }
        public bool isPaused { get { return Current == Run.Paused; } }
        public float time
        {
            get
            {
                var r = Current;
                if (r == Run.Stopped) return 0f;
                float t = (r == Run.Paused ? pausedAt : Now) - playStart - m_StartDelay.constant;
                if (t < 0) return 0f;
                return m_Loop && m_Duration > 0 ? t % m_Duration : Math.Min(t, m_Duration);
            }
            set { playStart = Now - m_StartDelay.constant - value; }
        }
        public float totalTime { get { return Math.Max(0f, Now - playStart); } }

        ParticleSystem[] Targets(bool withChildren)
        {
            return withChildren && gameObject != null ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (var p in Targets(withChildren)) p.PlaySelf(); }
        void PlaySelf()
        {
            var r = Current;
            if (r == Run.Paused) { playStart += Now - pausedAt; run = Run.Playing; }
            else if (r != Run.Playing) { run = Run.Playing; playStart = Now; }
            Reschedule();
        }

        public void Stop() { Stop(true, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { foreach (var p in Targets(withChildren)) p.StopSelf(stopBehavior); }
        void StopSelf(ParticleSystemStopBehavior how)
        {
            var r = Current;
            if (r == Run.Stopped) return;
            if (how == ParticleSystemStopBehavior.StopEmittingAndClear) { run = Run.Stopped; stopAt = Now - Lifetime; Reschedule(true); return; }
            if (r != Run.Stopping) { run = Run.Stopping; stopAt = Now; }
            Reschedule();
        }

        public void Pause() { Pause(true); }
        public void Pause(bool withChildren)
        {
            foreach (var p in Targets(withChildren))
            {
                var r = p.Current;
                if (r == Run.Playing || r == Run.Stopping) { p.run = Run.Paused; p.pausedAt = p.Now; }
            }
        }

        public void Clear() { Clear(true); }
        public void Clear(bool withChildren)
        {
            foreach (var p in Targets(withChildren))
                if (p.Current == Run.Stopping) { p.run = Run.Stopped; p.stopAt = p.Now - p.Lifetime; p.Reschedule(true); }
        }

        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
        public void Simulate(float t, bool withChildren, bool restart) { Simulate(t, withChildren, restart, true); }
        public void Simulate(float t, bool withChildren, bool restart, bool fixedTimeStep)
        {
            foreach (var p in Targets(withChildren))
            {
                // With restart false on a system that is not stopped, playStart stays put, so the
                // paused time is the current one and is not moved on by t as Unity does; e.g. at
                // time 2 into playback, Simulate(1, true, false) leaves time at 2, not 3.
                // fixedTimeStep is ignored.
                if (restart || p.Current == Run.Stopped) p.playStart = p.Now - t;
                p.run = Run.Paused;
                p.pausedAt = p.Now;
            }
        }

        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren)
        {
            foreach (var p in Targets(withChildren)) if (p.Current != Run.Stopped) return true;
            return false;
        }

        // With stopAction Destroy, destroys the game object when the particles would have died
        // (once per instance; a copy made by Instantiate schedules its own). A system on an inactive
        // object does not run, so it is not scheduled.
        void Reschedule(bool endedNow = false)
        {
            if (m_StopAction != ParticleSystemStopAction.Destroy || gameObject == null || !gameObject.activeInHierarchy || scheduledFor == GetInstanceID()) return;
            var r = Current;
            float end;
            if (endedNow) end = Now;
            else if (r == Run.Stopping) end = stopAt + Lifetime;
            else if (r == Run.Playing && !m_Loop) end = playStart + m_StartDelay.constant + m_Duration + Lifetime;
            else return;
            scheduledFor = GetInstanceID();
            Object.Destroy(gameObject, Math.Max(0f, end - Now));
        }
    }
}
