/*
 * Removes this boss effect object when a "fish_die" event names its fishId; the listener is active
 * only while the component is enabled.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectFish1402 : GameEffectBossBase
    {
        void OnEnable()
        {
            EventCenter.Listen("fish_die", OnEventFishDie);
        }

        void OnDisable()
        {
            EventCenter.Ignore("fish_die", OnEventFishDie);
        }

        void OnEventFishDie(params object[] arr)
        {
            if ((int)arr[0] != fishId)
                return;

            Destroy(gameObject);
        }
    }
}
