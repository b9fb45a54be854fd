/*
 * Declares a boss effect that uses its base behaviour unchanged.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectFish1502: GameEffectBossBase
    {

    }
}
