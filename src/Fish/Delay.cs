/*
 * Hides its game object when Start runs and turns it back on after delayTime seconds through
 * Unity's Invoke.
 */
using UnityEngine;

namespace Fish
{
    public class Delay : MonoBehaviour
    {
        public float delayTime = 1;

        private void Start()
        {
            gameObject.SetActive(false);
            Invoke("DelayFunc", delayTime);
        }

        private void DelayFunc()
        {
            gameObject.SetActive(true);
        }

    }
}
