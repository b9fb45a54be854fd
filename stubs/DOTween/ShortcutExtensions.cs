// Stand-in for DG.Tweening.ShortcutExtensions (DOTween): the transform and component shortcuts
// the game uses. Each makes a tween whose target is the transform or component it is called on.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Moves the local y position to endValue; x and z are left as they are.</summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var t = new FloatTweener(target,
                () => target.localPosition.y,
                y => { Vector3 p = target.localPosition; target.localPosition = new Vector3(p.x, y, p.z); },
                endValue, duration, snapping);
            TweenManager.Add(t);
            return t;
        }

        /// <summary>Rotates the local rotation; with LocalAxisAdd or WorldAxisAdd the angles are
        /// added to the rotation the transform has when the tween starts.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var t = new LocalRotateTweener(target, endValue, duration, mode);
            TweenManager.Add(t);
            return t;
        }

        /// <summary>Shakes the local position in x and y around its start and ends back there.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            var t = new ShakeTweener(target, false, duration, new Vector3(strength, strength, 0f), vibrato, randomness, snapping, fadeOut);
            TweenManager.Add(t);
            return t;
        }

        /// <summary>Shakes the local rotation by up to strength degrees per axis around its start
        /// and ends back there.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            var t = new ShakeTweener(target, true, duration, strength, vibrato, randomness, false, fadeOut);
            TweenManager.Add(t);
            return t;
        }

        /// <summary>Pauses the tweens whose target is this component; returns how many.</summary>
        public static int DOPause(this Component target) { return DOTween.Pause(target); }
    }
}
