/*
 * Caches this object's ParticleSystem on Awake. Show plays it and does nothing if the object has
 * none.
 */
using UnityEngine;

namespace Fish
{
    public class LuckyCardParticle : MonoBehaviour
    {

        private ParticleSystem particle;

        // Use this for initialization
        void Awake()
        {
            particle = gameObject.GetComponent<ParticleSystem>();
        }

        public void Show()
        {
            if (particle != null)
            {
                particle.Play();
            }
        }

    }
}
