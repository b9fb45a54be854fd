using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Video;

namespace Fish
{
    /// <summary>
    /// Plays the start movie (no player here: it runs for the clip's length) and then calls
    /// finishMovie.
    /// </summary>
    public class PlayMoviePopup : MonoBehaviour
    {
        public VideoClip movie;
        public Action finishMovie;

        public void PlayFunc()
        {
            StartCoroutine(Play());
        }

        IEnumerator Play()
        {
            yield return null;
            if (movie != null && movie.length > 0) yield return new WaitForSeconds((float)movie.length);
            finishMovie?.Invoke();
        }
    }
}
