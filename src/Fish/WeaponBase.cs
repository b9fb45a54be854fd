/*
 * Picks the idle animation for a cannon prefab when it starts. Only cannonId 109 is handled: it
 * looks up the SkeletonGraphic at root/skeletonGraphic and loops "standby2" on track 0 when
 * Weapon.rareGunDict holds a positive value under "109", otherwise "standby".
 */
using UnityEngine;
using Spine.Unity;

namespace Fish
{
    public class WeaponBase : MonoBehaviour
    {
        public int cannonId;

        void Start()
        {
            if (cannonId == 109)
            {
                SkeletonGraphic skeletonGraphic = GameObject.Find("root/skeletonGraphic").GetComponent<SkeletonGraphic>();

                // The ContainsKey test guards the indexer, which throws for a missing key.
                if (Weapon.rareGunDict.ContainsKey("109") && Weapon.rareGunDict["109"] > 0)
                {
                    if (skeletonGraphic != null)
                    {
                        skeletonGraphic.AnimationState.SetAnimation(0, "standby2", true);
                    }
                }
                else
                {
                    if (skeletonGraphic != null)
                    {
                        skeletonGraphic.AnimationState.SetAnimation(0, "standby", true);
                    }
                }
            }
        }
    }
}
