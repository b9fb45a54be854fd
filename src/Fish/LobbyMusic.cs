/*
 * Keeps a stack of music names with the newest first and plays the top one. Start seeds it with
 * bg_lobby, special_game_music_begin pushes a track and special_game_music_end removes one.
 * PlayMusic calls Audio.PlayMusic only when the top name differs from the one last started, and it
 * does nothing on an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 大厅音乐
    /// </summary>
    public class LobbyMusic : MonoBehaviour
    {
        List<string> musics = new List<string>();
        string currMusic = null;

        void OnEnable()
        {
            EventCenter.Listen("special_game_music_begin", OnEventAddMusic);
            EventCenter.Listen("special_game_music_end", OnEventRemoveMusic);
        }

        void OnDisable()
        {
            EventCenter.Ignore("special_game_music_begin", OnEventAddMusic);
            EventCenter.Ignore("special_game_music_end", OnEventRemoveMusic);
        }

        void OnEventAddMusic(params object[] arr)
        {
            var music = (string)arr[0];
            musics.Insert(0, music);
            PlayMusic();
        }

        void OnEventRemoveMusic(params object[] arr)
        {
            var music = (string)arr[0];
            // List.Remove drops only the first match, so a name pushed twice needs two end events.
            musics.Remove(music);
            // An end event with a second argument removes the track without switching, so the
            // current music keeps playing until the next change.
            if (arr.Length <= 1)
            {
                PlayMusic();
            }
        }

        void PlayMusic()
        {
            if (musics.Count > 0)
            {
                string music = musics[0];

                if (currMusic != music)
                {
                    currMusic = music;
                    Audio.PlayMusic(currMusic);
                }
            }
        }

        void Start()
        {
            Setting.Init();
            musics.Add("bg_lobby");
            PlayMusic();
        }

        void Update()
        {

        }
    }
}
