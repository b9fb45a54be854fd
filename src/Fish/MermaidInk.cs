/*
 * Plays the witch's black-ink animation after an optional delay; MermaidGame spawns one for each
 * witch reveal.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class MermaidInk : MonoBehaviour
    {
        public Animator ani;
        public void PlayMermaidInk(float delay = 0)
        {
            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(delay),
                GAction.CallFunc(()=>{;
                    ani.Play("mermaid_coin_animate_witch_black", 0, 0);
                })
            ));
        }
    }
}
