// Stand-in for UnityEngine.Animation and AnimationState (Unity engine, legacy animation): nothing
// moves. Play/CrossFade/PlayQueued record what plays. Any name can be played (the art is blank, so
// clips are not known); a clip added with a length (AddClip) and not looping ends after that
// length and the next queued one starts; one of unknown length plays until stopped.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each Animation keeps, per instance, its states by name, a queue of names, the names started
    /// and one current state. Play clears the queue. Clips end only when Advance runs, which
    /// happens from isPlaying, IsPlaying, PlayQueued or Stop(name), and it starts each queued state
    /// at the previous one's end time.
    /// </summary>
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

    public sealed class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public float speed { get; set; } = 1f;
        public int layer { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        internal float startTime;
        public float time
        {
            get { return enabled ? (Time.time - startTime) * speed : 0f; }
            set { startTime = Time.time - (speed == 0 ? 0 : value / speed); }
        }
        public float normalizedTime
        {
            get { return length > 0 ? time / length : 0f; }
            set { time = value * length; }
        }
        internal bool Ends { get { return length > 0 && wrapMode != WrapMode.Loop && wrapMode != WrapMode.PingPong && wrapMode != WrapMode.ClampForever && speed > 0; } }
        internal float EndTime { get { return startTime + length / speed; } }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        class Data
        {
            public readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
            public readonly Queue<string> queue = new Queue<string>();
            public readonly List<string> played = new List<string>();
            public AnimationState current;
        }
        PerInstance<Data> data;
        Data D { get { return data.Get(this, () => new Data()); } }

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public Bounds localBounds { get; set; }

        public AnimationState this[string name] { get { return State(name, false); } }

        AnimationState State(string name, bool create)
        {
            if (name == null) return null;
            if (D.states.TryGetValue(name, out var s)) return s;
            if (!create) return null;
            s = new AnimationState { name = name, wrapMode = wrapMode };
            if (clip != null && clip.name == name) { s.clip = clip; s.wrapMode = clip.wrapMode == WrapMode.Default ? wrapMode : clip.wrapMode; }
            D.states[name] = s;
            return s;
        }

        void Start(AnimationState s, float at)
        {
            if (D.current != null && D.current != s) D.current.enabled = false;
            s.enabled = true;
            s.startTime = at;
            D.current = s;
            D.played.Add(s.name);
        }

        // Ends what has run its length and starts the queued clips in turn, at the times they would have.
        void Advance()
        {
            var d = D;
            while (d.current != null && d.current.Ends && Time.time >= d.current.EndTime)
            {
                float end = d.current.EndTime;
                d.current.enabled = false;
                d.current = null;
                if (d.queue.Count > 0) Start(State(d.queue.Dequeue(), true), end);
            }
        }

        public bool isPlaying { get { Advance(); return D.current != null && isActiveAndEnabled; } }
        public bool IsPlaying(string name) { Advance(); return D.current != null && D.current.name == name && isActiveAndEnabled; }

        public bool Play() { return Play(PlayMode.StopSameLayer); }
        public bool Play(PlayMode mode) { return clip != null ? Play(clip.name, mode) : false; }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        /// <summary>
        /// The mode is ignored and one state plays at a time, while Unity keeps states on other
        /// layers playing under StopSameLayer.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            if (animation == null) return false;
            D.queue.Clear();
            Start(State(animation, true), Time.time);
            return true;
        }

        /// <summary>
        /// CrossFade and Blend switch at once with full weight; unlike Unity, Blend here stops the
        /// state that was playing.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public void Blend(string animation) { Play(animation); }
        public void Blend(string animation, float targetWeight) { Play(animation); }
        public void Blend(string animation, float targetWeight, float fadeLength) { Play(animation); }

        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            if (animation == null) return null;
            Advance();
            var s = State(animation, true);
            if (queue == QueueMode.PlayNow || D.current == null) Start(s, Time.time);
            else D.queue.Enqueue(animation);
            return s;
        }
        public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue, mode); }

        public void Stop()
        {
            D.queue.Clear();
            if (D.current != null) D.current.enabled = false;
            D.current = null;
        }
        public void Stop(string name)
        {
            Advance();
            if (D.current != null && D.current.name == name) Stop();
        }
        /// <summary>
        /// Only the current state is rewound, where Unity rewinds every state.
        /// </summary>
        public void Rewind() { if (D.current != null) D.current.startTime = Time.time; }
        public void Rewind(string name) { var s = State(name, false); if (s != null) s.startTime = Time.time; }

        public void AddClip(AnimationClip clip, string newName)
        {
            var s = State(newName, true);
            s.clip = clip;
            s.wrapMode = clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode;
        }
        /// <summary>
        /// The frame range is ignored, so the whole clip is added rather than the cut Unity makes.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(clip, newName); }
        public void RemoveClip(AnimationClip clip)
        {
            foreach (var p in new List<KeyValuePair<string, AnimationState>>(D.states))
                if (p.Value.clip == clip) D.states.Remove(p.Key);
        }
        public void RemoveClip(string clipName) { D.states.Remove(clipName); }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(D.states.Values).GetEnumerator(); }
    }
}
