using UnityEngine;

namespace Fish
{
    /// <summary>Camera post effects. Nothing is drawn here.</summary>
    public static class PostEffect
    {
        /// <summary>Bloom on the camera it sits on; the quality setting turns it on and off.</summary>
        public class CameraBloom : MonoBehaviour
        {
        }
    }
}
