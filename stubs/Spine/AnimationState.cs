// Stand-in for the Spine runtime's Spine.AnimationState, TrackEntry, Animation, Event, EventType
// and Skeleton (spine-csharp): no skeleton data and no animation runs. What the code asks to play
// is recorded: SetAnimation makes an entry current on its track (the old one is interrupted and
// ended), AddAnimation queues one after the last on the track (current at once if the track is
// empty). Clip lengths are unknown, so queued entries do not start on their own; track time
// advances with Update.
using System.Collections.Generic;

namespace Spine
{
    public enum EventType { Start, Interrupt, End, Dispose, Complete, Event }

    public class Animation
    {
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public string Name { get; }
        public float Duration { get; set; }
        public override string ToString() { return Name; }
    }

    public class EventData
    {
        public EventData(string name) { Name = name; }
        public string Name { get; }
        public int Int { get; set; }
        public float Float { get; set; }
        public string String { get; set; }
        public override string ToString() { return Name; }
    }

    public class Event
    {
        public Event(float time, EventData data) { Time = time; Data = data; }
        public EventData Data { get; }
        public float Time { get; }
        public int Int { get; set; }
        public float Float { get; set; }
        public string String { get; set; }
        public override string ToString() { return Data.Name; }
    }

    public class TrackEntry
    {
        internal TrackEntry() { }

        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TrackTime { get; set; }
        public float AnimationStart { get; set; }
        public float AnimationEnd { get; set; }
        public float TimeScale { get; set; } = 1f;
        public float Alpha { get; set; } = 1f;
        public TrackEntry Next { get; internal set; }
        public TrackEntry Previous { get; internal set; }
        /// <summary>
        /// Stays false unless AnimationEnd is set by hand, because Entry never sets it.
        /// spine-csharp's IsComplete is only TrackTime &gt;= AnimationEnd - AnimationStart, with
        /// AnimationEnd taken from the clip's duration.
        /// </summary>
        public bool IsComplete { get { return !Loop && AnimationEnd > 0 && TrackTime >= AnimationEnd - AnimationStart; } }

        public event AnimationState.TrackEntryDelegate Start, Interrupt, End, Dispose, Complete;
        public event AnimationState.TrackEntryEventDelegate Event;

        internal void Raise(EventType type)
        {
            switch (type)
            {
                case EventType.Start: Start?.Invoke(this); break;
                case EventType.Interrupt: Interrupt?.Invoke(this); break;
                case EventType.End: End?.Invoke(this); break;
                case EventType.Dispose: Dispose?.Invoke(this); break;
                case EventType.Complete: Complete?.Invoke(this); break;
            }
        }

        public override string ToString() { return Animation == null ? "<none>" : Animation.Name; }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        const string EmptyName = "<empty>";
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        readonly List<string> played = new List<string>();

        public event TrackEntryDelegate Start, Interrupt, End, Dispose, Complete;
        public event TrackEntryEventDelegate Event;

        public float TimeScale { get; set; } = 1f;

        void Raise(TrackEntry entry, EventType type)
        {
            entry.Raise(type);
            switch (type)
            {
                case EventType.Start: Start?.Invoke(entry); break;
                case EventType.Interrupt: Interrupt?.Invoke(entry); break;
                case EventType.End: End?.Invoke(entry); break;
                case EventType.Dispose: Dispose?.Invoke(entry); break;
                case EventType.Complete: Complete?.Invoke(entry); break;
            }
        }

        TrackEntry Entry(int trackIndex, string animationName, bool loop, float delay)
        {
            // Any name is accepted and gets a zero-length Animation. spine-csharp looks the name
            // up in the skeleton data and throws when it is not found.
            return new TrackEntry { TrackIndex = trackIndex, Animation = new Animation(animationName, 0f), Loop = loop, Delay = delay };
        }

        void SetCurrent(int index, TrackEntry entry)
        {
            while (tracks.Count <= index) tracks.Add(null);
            var old = tracks[index];
            tracks[index] = entry;
            if (old != null)
            {
                Raise(old, EventType.Interrupt);
                Raise(old, EventType.End);
                Raise(old, EventType.Dispose);
                entry.Previous = old;
            }
            played.Add(index == 0 ? entry.Animation.Name : index + ":" + entry.Animation.Name);
            Raise(entry, EventType.Start);
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (animationName == null) throw new System.ArgumentNullException(nameof(animationName));
            var entry = Entry(trackIndex, animationName, loop, 0f);
            SetCurrent(trackIndex, entry);
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            if (animationName == null) throw new System.ArgumentNullException(nameof(animationName));
            var entry = Entry(trackIndex, animationName, loop, delay);
            var last = GetCurrent(trackIndex);
            if (last == null) { SetCurrent(trackIndex, entry); return entry; }
            while (last.Next != null) last = last.Next;
            last.Next = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex) { return trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null; }

        public void Update(float delta)
        {
            delta *= TimeScale;
            foreach (var e in tracks)
                if (e != null) e.TrackTime += delta * e.TimeScale;
        }
        /// <summary>
        /// Always returns true, even when no track has an entry; spine-csharp returns whether any
        /// track applied an animation.
        /// </summary>
        public bool Apply(Skeleton skeleton) { return true; }
        public override string ToString()
        {
            var names = new List<string>();
            foreach (var e in tracks) if (e != null) names.Add(e.ToString());
            return names.Count == 0 ? "<none>" : string.Join(", ", names);
        }
    }

    public class Skin
    {
        public Skin(string name) { Name = name; }
        public string Name { get; }
        public override string ToString() { return Name; }
    }

    public class Skeleton
    {
        public Skin Skin { get; private set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float R { get; set; } = 1f;
        public float G { get; set; } = 1f;
        public float B { get; set; } = 1f;
        public float A { get; set; } = 1f;
        public float Time { get; set; }
        /// <summary>
        /// Any name gives a new Skin here; spine-csharp throws for a skin the skeleton data does
        /// not have.
        /// </summary>
        public void SetSkin(string skinName) { Skin = skinName == null ? null : new Skin(skinName); }
        public void SetSkin(Skin newSkin) { Skin = newSkin; }
        public void Update(float delta) { Time += delta; }
    }
}
