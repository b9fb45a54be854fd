// Stand-in for UnityEngine.Animator and AnimatorStateInfo (Unity engine): no animation runs.
// Play/CrossFade record the state each layer is in (read back through
// GetCurrentAnimatorStateInfo(layer).IsName or currentStateName); parameters are kept. A state's
// length is not known (no controller data), so normalizedTime counts seconds since it started.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Each Animator keeps, per instance, one AnimatorStateInfo per layer, its parameters and
    /// triggers, and a list of states played (bare names on layer 0, "layer:name" elsewhere). A
    /// hash turns back into a name only if StringToHash has seen that name or a state on a layer
    /// has it. Otherwise it becomes "#" plus the number, so SetFloat(id) and SetFloat(name) reach
    /// different entries.
    /// </summary>
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal string layerName;
        internal float startTime;
        internal float stateSpeed;

        public int fullPathHash { get { return Animator.StringToHash(layerName + "." + stateName); } }
        public int shortNameHash { get { return Animator.StringToHash(stateName ?? ""); } }
        public float normalizedTime { get { return stateName == null ? 0f : (Time.time - startTime) * stateSpeed; } }
        public float length { get { return 1f; } }
        public float speed { get { return 1f; } }
        public bool loop { get { return false; } }
        public bool IsName(string name)
        {
            if (stateName == null || name == null) return false;
            return name == stateName || name == layerName + "." + stateName;
        }
    }

    public sealed class Animator : Behaviour
    {
        class State
        {
            public readonly Dictionary<int, AnimatorStateInfo> layers = new Dictionary<int, AnimatorStateInfo>();
            public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
            public readonly Dictionary<string, int> ints = new Dictionary<string, int>();
            public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
            public readonly HashSet<string> triggers = new HashSet<string>();
            public readonly Dictionary<int, float> weights = new Dictionary<int, float>();
            public readonly List<string> played = new List<string>();
        }
        PerInstance<State> state;
        State S { get { return state.Get(this, () => new State()); } }

        public float speed { get; set; } = 1f;

        /// <summary>Stand-in only: the state last played on layer 0, or null.</summary>
        public string currentStateName { get { return CurrentStateName(0); } }
        /// <summary>Stand-in only: the state last played on a layer, or null.</summary>
        public string CurrentStateName(int layer) { return S.layers.TryGetValue(layer, out var s) ? s.stateName : null; }

        string NameOf(int stateNameHash)
        {
            foreach (var p in S.layers)
                if (p.Value.shortNameHash == stateNameHash || p.Value.fullPathHash == stateNameHash) return p.Value.stateName;
            foreach (var p in knownNames) if (p.Key == stateNameHash) return p.Value;
            return "#" + stateNameHash;
        }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            int l = layer < 0 ? 0 : layer;
            float offset = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
            S.layers[l] = new AnimatorStateInfo
            {
                stateName = stateName,
                layerName = l == 0 ? "Base Layer" : "Layer " + l,
                startTime = Time.time - (speed == 0 ? 0 : offset / speed),
                stateSpeed = speed,
            };
            S.played.Add(l == 0 ? stateName : l + ":" + stateName);
        }
        public void Play(int stateNameHash) { Play(NameOf(stateNameHash)); }
        public void Play(int stateNameHash, int layer) { Play(NameOf(stateNameHash), layer); }
        public void Play(int stateNameHash, int layer, float normalizedTime) { Play(NameOf(stateNameHash), layer, normalizedTime); }
        public void PlayInFixedTime(string stateName) { Play(stateName); }
        public void PlayInFixedTime(string stateName, int layer) { Play(stateName, layer); }
        /// <summary>
        /// fixedTime is ignored, so the state starts from its beginning.
        /// </summary>
        public void PlayInFixedTime(string stateName, int layer, float fixedTime) { Play(stateName, layer); }

        /// <summary>
        /// The transition duration is ignored and the state switches at once, instead of blending
        /// as in Unity.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Play(stateName, layer); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Play(stateName, layer, normalizedTimeOffset); }
        public void CrossFade(int stateHashName, float normalizedTransitionDuration) { Play(stateHashName); }
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer) { Play(stateHashName, layer); }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { Play(stateName); }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer) { Play(stateName, layer); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return S.layers.TryGetValue(layerIndex, out var s) ? s : new AnimatorStateInfo { layerName = layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex, stateSpeed = speed };
        }

        public void SetFloat(string name, float value) { S.floats[name] = value; }
        /// <summary>
        /// Damping is ignored and the value is set at once.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { S.floats[name] = value; }
        public void SetFloat(int id, float value) { SetFloat(NameOfParam(id), value); }
        public float GetFloat(string name) { return S.floats.TryGetValue(name, out var v) ? v : 0f; }
        public float GetFloat(int id) { return GetFloat(NameOfParam(id)); }
        public void SetInteger(string name, int value) { S.ints[name] = value; }
        public void SetInteger(int id, int value) { SetInteger(NameOfParam(id), value); }
        public int GetInteger(string name) { return S.ints.TryGetValue(name, out var v) ? v : 0; }
        public int GetInteger(int id) { return GetInteger(NameOfParam(id)); }
        public void SetBool(string name, bool value) { S.bools[name] = value; }
        public void SetBool(int id, bool value) { SetBool(NameOfParam(id), value); }
        public bool GetBool(string name) { return S.bools.TryGetValue(name, out var v) && v; }
        public bool GetBool(int id) { return GetBool(NameOfParam(id)); }
        /// <summary>
        /// Triggers stay set until ResetTrigger, since no transition consumes them as in Unity.
        /// </summary>
        public void SetTrigger(string name) { S.triggers.Add(name); }
        public void SetTrigger(int id) { SetTrigger(NameOfParam(id)); }
        public void ResetTrigger(string name) { S.triggers.Remove(name); }
        public void ResetTrigger(int id) { ResetTrigger(NameOfParam(id)); }

        /// <summary>
        /// Does nothing, where Unity advances the animator by deltaTime.
        /// </summary>
        public void Update(float deltaTime) { }

        static readonly Dictionary<int, string> knownNames = new Dictionary<int, string>();
        static string NameOfParam(int id) { lock (knownNames) return knownNames.TryGetValue(id, out var n) ? n : "#" + id; }

        static uint[] crcTable;
        /// <summary>A hash of the name (CRC-32 of its UTF-8 bytes).</summary>
        public static int StringToHash(string name)
        {
            if (crcTable == null)
            {
                var t = new uint[256];
                for (uint i = 0; i < 256; i++)
                {
                    uint c = i;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[i] = c;
                }
                crcTable = t;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? "")) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            int hash = (int)(crc ^ 0xFFFFFFFFu);
            lock (knownNames) knownNames[hash] = name;
            return hash;
        }
    }
}
