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
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname) { fontSize = size, dynamic = true }; }
        public static string[] GetOSInstalledFontNames() { return new string[0]; }
        public Material material { get; set; }
        public string[] fontNames { get; set; } = new string[0];
        public bool dynamic { get; private set; }
        public int fontSize { get; private set; } = 14;
        public int ascent { get { return fontSize; } }
        public int lineHeight { get { return fontSize + 2; } }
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
        public bool preloadAudioData { get { return true; } }
        public bool loadInBackground { get { return false; } }
        public AudioDataLoadState loadState { get; private set; } = AudioDataLoadState.Loaded;
        public bool LoadAudioData() { loadState = AudioDataLoadState.Loaded; return true; }
        public bool UnloadAudioData() { loadState = AudioDataLoadState.Unloaded; return true; }
        public bool GetData(float[] data, int offsetSamples) { System.Array.Clear(data, 0, data.Length); return true; }
        public bool SetData(float[] data, int offsetSamples) { return true; }
    }

    public class Motion : Object
    {
        public Motion() { }
        public bool isLooping { get; set; }
        public virtual float averageDuration { get { return 0f; } }
    }

    public sealed class AnimationEvent
    {
        public AnimationEvent() { }
        public string functionName;
        public float time;
        public float floatParameter;
        public int intParameter;
        public string stringParameter;
        public Object objectReferenceParameter;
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
        public void AddEvent(AnimationEvent evt) { clipEvents.Add(evt); }
        public void SampleAnimation(GameObject go, float time) { }
    }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController() { }
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }
}
