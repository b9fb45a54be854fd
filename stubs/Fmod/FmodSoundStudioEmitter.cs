// Stand-in for FmodSound.FmodSoundStudioEmitter (the game's FMOD middleware, FmodSound): a sound
// emitter component. No sound is made: what the code sets (event name, volume, parameters, the
// playing and paused state) is kept and can be read back.
using System.Collections.Generic;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;

namespace FmodSound
{
    public class FmodSoundStudioEmitter : MonoBehaviour
    {
        static long nextHandle;

        // Made on first use, so a copy made by Instantiate does not share a prefab's dictionaries.
        Dictionary<string, float> parameters;
        Dictionary<(uint, uint), float> parametersById;
        bool playing;
        bool paused;
        bool triggered;
        EventDescription description;
        EventInstance instance;

        // Serialized settings, as on the prefab.
        /// <summary>Path of the FMOD event (the misspelling is the real member name).</summary>
        public string eventNmae;
        public float volume = 1f;
        /// <summary>Whether Stop lets the sound fade out rather than cutting it.</summary>
        public bool AllowFadeout = true;
        /// <summary>Whether the emitter plays only the first time Play is called (until Reuse).</summary>
        public bool TriggerOnce;
        public bool Preload;
        public ParamRef[] Params = new ParamRef[0];

        public EventDescription EventDescription { get { return description; } }
        public EventInstance EventInstance { get { return instance; } }

        /// <summary>Whether Pause was called since the last Play.</summary>
        public bool IsPaused { get { return paused; } }
        /// <summary>How many times Play actually started the sound.</summary>
        public int PlayCount { get; private set; }
        /// <summary>Whether the last Stop asked for a fade-out (AllowFadeout).</summary>
        public bool StoppedWithFadeout { get; private set; }

        /// <summary>Starts the event. A volume of 0 or more becomes the emitter's volume; a negative
        /// one (the binding passes -1 when Lua gives none) keeps the current volume.</summary>
        public void Play(float volume)
        {
            if (TriggerOnce && triggered) return;
            triggered = true;
            if (volume >= 0f) this.volume = volume;
            if (!description.isValid()) description = new EventDescription(NewHandle());
            instance = new EventInstance(NewHandle());
            playing = true;
            paused = false;
            PlayCount++;
        }

        /// <summary>Stops the event (fading out when AllowFadeout is set) and releases its instance.</summary>
        public void Stop()
        {
            StoppedWithFadeout = playing && AllowFadeout;
            playing = false;
            paused = false;
            instance.clearHandle();
        }

        /// <summary>Pauses the playing event; Play starts it again. A paused event still counts as playing.</summary>
        public void Pause()
        {
            if (playing) paused = true;
        }

        /// <summary>The event has played to its end.</summary>
        public void PlayFinish()
        {
            playing = false;
            paused = false;
            instance.clearHandle();
        }

        /// <summary>Readies a pooled emitter to be played again: stopped, and TriggerOnce may play once more.</summary>
        public void Reuse()
        {
            playing = false;
            paused = false;
            triggered = false;
            instance.clearHandle();
        }

        public bool IsPlaying() { return playing; }

        public void SetParameter(string name, float value, bool ignoreseekspeed = false)
        {
            if (name == null) return;
            ByName()[name] = value;
            if (Params == null) return;
            foreach (var p in Params)
                if (p != null && p.Name == name) { p.Value = value; ById()[(p.ID.data1, p.ID.data2)] = value; }
        }

        public void SetParameter(PARAMETER_ID id, float value, bool ignoreseekspeed = false)
        {
            ById()[(id.data1, id.data2)] = value;
            if (Params == null) return;
            foreach (var p in Params)
                if (p != null && p.ID.data1 == id.data1 && p.ID.data2 == id.data2)
                {
                    p.Value = value;
                    if (p.Name != null) ByName()[p.Name] = value;
                }
        }

        /// <summary>The last value set for a parameter, or the value in Params, or 0.</summary>
        public float GetParameter(string name)
        {
            if (name != null && parameters != null && parameters.TryGetValue(name, out var v)) return v;
            if (Params != null)
                foreach (var p in Params) if (p != null && p.Name == name) return p.Value;
            return 0f;
        }

        public float GetParameter(PARAMETER_ID id)
        {
            if (parametersById != null && parametersById.TryGetValue((id.data1, id.data2), out var v)) return v;
            if (Params != null)
                foreach (var p in Params) if (p != null && p.ID.data1 == id.data1 && p.ID.data2 == id.data2) return p.Value;
            return 0f;
        }

        Dictionary<string, float> ByName() { return parameters ??= new Dictionary<string, float>(); }
        Dictionary<(uint, uint), float> ById() { return parametersById ??= new Dictionary<(uint, uint), float>(); }

        void OnDestroy()
        {
            playing = false;
            instance.clearHandle();
        }

        static System.IntPtr NewHandle()
        {
            return new System.IntPtr(System.Threading.Interlocked.Increment(ref nextHandle));
        }
    }
}
