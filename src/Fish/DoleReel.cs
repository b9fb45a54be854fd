/*
 * Spins a wheel. It can first play the win-again animation, then waits 1.3 s, spins six turns
 * speeding up over 3 s, then four turns plus 30 degrees per index slowing down over 3 s, 7.3 s in
 * all. Rotation is relative to the current angle, so index 3 ends 90 degrees past where it
 * started.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class DoleReel : MonoBehaviour
    {
        public Animator anim;
        public GameObject reel;

        public void Reel(int index, bool reelAgain = false)
        {
            if (reelAgain)
            {
                anim.Play("dole_win_again");
            }
        
			reel.RunAction(GAction.Sequence(
                    GAction.DelayTime(1.3f),
                    GAction.RotateBy(3, 360 * 6).Ease(EaseType.QuartIn),
                    GAction.RotateBy(3, 360 * 4 + 30 * index).Ease(EaseType.QuartOut)
                    
                )
            );
        }
    }
}
