using UnityEngine;

namespace Fish
{
    /// <summary>Camera post effects. Nothing is drawn here: the settings are kept.</summary>
    public static class PostEffect
    {
        /// <summary>Bloom on the camera it sits on; the quality setting turns it on and off.</summary>
        public class CameraBloom : MonoBehaviour
        {
            public float threshold = 0.8f;
            public float intensity = 1f;
            public float blurSize = 1f;
            public int blurIterations = 2;
        }
    }
}
