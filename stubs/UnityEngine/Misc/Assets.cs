// Stand-in for the plain asset types of the Unity engine: Font, AudioClip, Motion, AnimationClip
// and RuntimeAnimatorController. No data is loaded: each has a public parameterless constructor
// so that the asset loader can make a blank one and name it; what the code sets is kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }

    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public Material material { get; set; }
        public int fontSize { get; private set; } = 14;
        public bool HasCharacter(char c) { return true; }
        public void RequestCharactersInTexture(string characters) { }
        public void RequestCharactersInTexture(string characters, int size) { }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>Stand-in only: a blank, silent clip, for the asset loader.</summary>
        public AudioClip() { }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public bool SetData(float[] data, int offsetSamples) { return true; }
    }

    public class Motion : Object
    {
        public Motion() { }
        public virtual float averageDuration { get { return 0f; } }
    }

    public sealed class AnimationEvent
    {
        public AnimationEvent() { }
        public float time;
    }

    public sealed class AnimationClip : Motion
    {
        readonly List<AnimationEvent> clipEvents = new List<AnimationEvent>();

        /// <summary>A blank clip of length 0 (unknown), for the asset loader.</summary>
        public AnimationClip() { }
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; } = WrapMode.Default;
        public bool legacy { get; set; }
        public bool empty { get { return length <= 0f; } }
        public Bounds localBounds { get; set; }
        public override float averageDuration { get { return length; } }
        public AnimationEvent[] events
        {
            get { return clipEvents.ToArray(); }
            set { clipEvents.Clear(); if (value != null) clipEvents.AddRange(value); }
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController() { }
    }
}
