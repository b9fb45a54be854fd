/*
 * Shows a running count in a TextMesh and animates the object it sits on. Start writes the initial
 * 0, and each NumberAdd increments, redraws the text and plays a scale pulse. Two other calls
 * either fade the object out and remove it, or grow it in from zero scale.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectCounter : MonoBehaviour
    {
        public TextMesh text;

        private int count = 0;

        /// <summary>
        /// The text field must be assigned before Start, because Init writes to it straight away.
        /// </summary>
        void Start()
        {
            Init();
        }

        void Init()
        {
            text.text = count.ToString();
        }

        public void NumberAdd()
        {
            count++;
            text.text = count.ToString();
            AddEffect();
        }

        /// <summary>
        /// Scales up by 1.5 at once, then by 0.666 over 1, so the net factor is 1.5 × 0.666 =
        /// 0.999, very close to the starting scale.
        /// </summary>
        public void AddEffect()
        {
            gameObject.RunAction(
                GAction.Sequence(
                    GAction.ScaleBy(0, 1.5f, 1.5f),
                    GAction.ScaleBy(1, 0.666f, 0.666f)
                )
            );
        }

        /// <summary>
        /// Waits delayTime, blends alpha to 0 over 1 and then removes the object, so the component
        /// cannot be used once the sequence ends.
        /// </summary>
        public void DisappareEffect(float delayTime = 0)
        {
            gameObject.RunAction(
                GAction.Sequence(
                    GAction.DelayTime(delayTime),
                    GAction.BlendTo(1, 0),
                    GAction.RemoveSelf()
                )
            );
        }

        public void AppareEffect()
        {
            gameObject.RunAction(
                GAction.Sequence(
                    GAction.ScaleTo(0, 0),
                    GAction.ScaleTo(0.5f, 1)
                )
            );
        }
    }
}
