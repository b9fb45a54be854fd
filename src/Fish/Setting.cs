using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The player's saved settings: Init applies the saved music and effect volumes (PlayerPrefs
    /// "music_volume" and "effect_volume", 1 when never saved).
    /// </summary>
    public static class Setting
    {
        public static void Init()
        {
            Audio.SetMusicVolume(PlayerPrefs.GetFloat("music_volume", 1));
            Audio.SetEffectVolume(PlayerPrefs.GetFloat("effect_volume", 1));
        }
    }
}
