/*
 * Destroys its own GameObject when a one-shot timer runs out. The wait is 5 s by default, or the
 * time last given to ResetDestroyTime, which replaces the timer and restarts the wait. Start
 * always makes a fresh default timer, so a reset made before Start has run gets replaced.
 */
using MotionFramework.Utility;
using UnityEngine;

namespace Fish
{
    public class FreeGuideScreenMask : MonoBehaviour
    {
        public const float DefaultDestroyTime = 5f;
        
        private Timer _colseTimer;
    
        void Start()
        {
            _colseTimer = Timer.CreateOnceTimer(DefaultDestroyTime);
        }
  
        void Update()
        {
            if (_colseTimer != null)
            {
                if (_colseTimer.Update(Time.deltaTime))
                {
                    Destroy(gameObject);
                }
            }
        }

        public void ResetDestroyTime(float destroyTime)
        {
            _colseTimer = Timer.CreateOnceTimer(destroyTime);
        }
    }
}
