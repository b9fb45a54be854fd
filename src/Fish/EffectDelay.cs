/*
 * Holds back a prefab's effect by delayTime seconds on every enable. HideParticle turns off the
 * children and Animators and pauses the particle system, and a scheduled PlayAnim turns them back
 * on and plays the particles. Disabling the object cancels the pending call, so the next enable
 * starts a fresh delay.
 */
using DG.Tweening;
using UnityEngine;


namespace Fish
{
    public class EffectDelay : MonoBehaviour
    {
        public float delayTime;

        private Animator[] animators;

        private ParticleSystem particle;

        private void OnEnable()
        {
            animators = GetComponents<Animator>();
            particle = GetComponent<ParticleSystem>();
            // Delays of 0.001 seconds or less count as zero, so nothing is hidden and the effect
            // plays as set up.
            if (delayTime > 0.001f)
            {
                HideParticle();
                Invoke("PlayAnim", delayTime);
            }
        }

        private void OnDisable()
        {
            if (delayTime > 0.001f)
            {
                CancelInvoke("PlayAnim");
            }

        }

        /// <summary>
        /// 隐藏粒子
        /// </summary>
        private void HideParticle()
        {
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.SetActive(false);

            for (int i = 0; i < animators.Length; ++i)
                animators[i].enabled = false;

            if (particle)
                particle.Pause();
        }

        private void PlayAnim()
        {
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.SetActive(true);

            for (int i = 0; i < animators.Length; ++i)
                animators[i].enabled = true;

            if (particle)
                particle.Play();
        }
    }
}
