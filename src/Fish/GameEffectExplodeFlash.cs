/*
 * Plays a one-shot flash at pt. In Start the object jumps to pt, scales to 1.5 over 0.1, then
 * shrinks to 0.1 while fading out over about 0.167, and finally removes itself. pt must be set
 * before Start runs.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectExplodeFlash : MonoBehaviour
    {
        public Vector2 pt;

        private void Start()
        {
            transform.localPosition = pt;
            gameObject.RunAction(
                GAction.Sequence(
                    GAction.ScaleTo(0.1f, 1.5f, 1.5f),
                    GAction.Spawn(
                        GAction.ScaleTo(0.16666667f, 0.1f, 0.1f),
                        GAction.FadeTo(0.16666667f, 0)
                    ),
                    GAction.RemoveSelf()
                )
            );
        }
    }
}
