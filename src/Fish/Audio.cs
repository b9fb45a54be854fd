using System.Collections.Generic;
using FmodSound;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Music and sound effects through FMOD emitters. The emitters live on the "Audio" object
    /// (kept across scenes), or on the object an effect is attached to; each is named after its
    /// event, so what is playing can be read from them.
    /// </summary>
    public static class Audio
    {
        static GameObject root;
        static FmodSoundStudioEmitter music;
        static readonly List<FmodSoundStudioEmitter> effects = new List<FmodSoundStudioEmitter>();
        static float musicVolume = 1f;
        static float effectVolume = 1f;

        public static void InitAudio()
        {
            Root();
        }

        static GameObject Root()
        {
            if (root == null)
            {
                root = new GameObject("Audio");
                Object.DontDestroyOnLoad(root);
            }
            if (music == null)
            {
                music = new GameObject("music").AddComponent<FmodSoundStudioEmitter>();
                music.transform.SetParent(root.transform, false);
                music.volume = musicVolume;
            }
            return root;
        }

        public static void PlayMusic(string name)
        {
            PlayMusic(name, true, null);
        }

        /// <summary>
        /// Plays the music; the same music already playing starts again only when restart is set.
        /// The music follows attach (null: the Audio object).
        /// </summary>
        public static void PlayMusic(string name, bool restart, GameObject attach)
        {
            Root();
            if (!restart && music.eventNmae == name && music.IsPlaying())
                return;
            music.Stop();
            if (attach != null)
                music.transform.SetParent(attach.transform, false);
            music.eventNmae = name;
            music.Play(musicVolume);
        }

        public static void PauseMusic()
        {
            Root();
            music.Pause();
        }

        public static void ContinueMusic()
        {
            Root();
            if (music.IsPaused)
                music.Play(musicVolume);
        }

        public static void SetMusicVolume(float volume)
        {
            musicVolume = Mathf.Clamp01(volume);
            Root();
            music.volume = musicVolume;
        }

        public static void SetEffectVolume(float volume)
        {
            effectVolume = Mathf.Clamp01(volume);
            foreach (var emitter in Effects())
                emitter.volume = effectVolume;
        }

        public static FmodSoundStudioEmitter PlayEffect(string name)
        {
            return PlayEffect(name, false, null);
        }

        public static FmodSoundStudioEmitter PlayEffect(string name, bool isLoop)
        {
            return PlayEffect(name, isLoop, null);
        }

        /// <summary>
        /// Plays the effect on attach (null: the Audio object). The emitter of that effect on the
        /// same object is reused; a looped effect already playing goes on.
        /// </summary>
        public static FmodSoundStudioEmitter PlayEffect(string name, bool isLoop, GameObject attach)
        {
            Transform parent = attach != null ? attach.transform : Root().transform;
            FmodSoundStudioEmitter emitter = null;
            foreach (var e in Effects())
            {
                if (e.eventNmae == name && e.transform.parent == parent)
                {
                    emitter = e;
                    break;
                }
            }
            if (emitter == null)
            {
                emitter = new GameObject(name).AddComponent<FmodSoundStudioEmitter>();
                emitter.transform.SetParent(parent, false);
                emitter.eventNmae = name;
                effects.Add(emitter);
            }
            else if (isLoop && emitter.IsPlaying())
            {
                return emitter;
            }
            emitter.Reuse();
            emitter.Play(effectVolume);
            return emitter;
        }

        /// <summary>Stops every effect.</summary>
        public static void StopEffect()
        {
            foreach (var emitter in Effects())
                emitter.Stop();
        }

        public static void StopEffect(string name)
        {
            foreach (var emitter in Effects())
            {
                if (emitter.eventNmae == name)
                    emitter.Stop();
            }
        }

        /// <summary>The effect emitters still alive (those on destroyed objects are dropped).</summary>
        static List<FmodSoundStudioEmitter> Effects()
        {
            effects.RemoveAll(e => e == null);
            return effects;
        }
    }
}
