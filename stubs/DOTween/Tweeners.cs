// Stand-in for DOTween's tweener plugins (DOTween): the concrete tweens behind the shortcut
// extensions — a float value, a rotation (RotateMode) and a shake around the start value.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Tweens one float read and written through a getter and setter.</summary>
    internal sealed class FloatTweener : Tweener
    {
        readonly Func<float> getter;
        readonly Action<float> setter;
        readonly float end;
        readonly bool snapping;
        float start;

        internal FloatTweener(object target, Func<float> getter, Action<float> setter, float end, float duration, bool snapping)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = Math.Max(0f, duration);
            this.snapping = snapping;
        }

        internal override void Startup() { start = getter(); }

        internal override void Apply(float e)
        {
            float v = e == 1f ? end : start + (end - start) * e;
            if (snapping) v = (float)Math.Round(v);
            setter(v);
        }
    }

    /// <summary>Tweens a transform's local rotation as DOLocalRotate does for each RotateMode.</summary>
    internal sealed class LocalRotateTweener : Tweener
    {
        readonly Transform t;
        readonly Vector3 end;
        readonly RotateMode mode;
        Quaternion start;
        Vector3 startEuler;

        internal LocalRotateTweener(Transform t, Vector3 end, float duration, RotateMode mode)
        {
            target = t;
            this.t = t;
            this.end = end;
            this.duration = Math.Max(0f, duration);
            this.mode = mode;
        }

        internal override void Startup()
        {
            start = t.localRotation;
            startEuler = t.localEulerAngles;
        }

        internal override void Apply(float e)
        {
            switch (mode)
            {
                case RotateMode.Fast:
                    t.localRotation = e == 1f ? Quaternion.Euler(end) : Quaternion.SlerpUnclamped(start, Quaternion.Euler(end), e);
                    break;
                case RotateMode.FastBeyond360:
                    t.localRotation = Quaternion.Euler(e == 1f ? end : Vector3.LerpUnclamped(startEuler, end, e));
                    break;
                case RotateMode.LocalAxisAdd:
                    // Turn by the added angles about the object's own axes.
                    t.localRotation = start * Quaternion.Euler(end * e);
                    break;
                case RotateMode.WorldAxisAdd:
                {
                    // Turn by the added angles about the world axes, written back as a local rotation.
                    Quaternion parent = t.parent != null ? t.parent.rotation : Quaternion.identity;
                    t.localRotation = Quaternion.Inverse(parent) * Quaternion.Euler(end * e) * parent * start;
                    break;
                }
            }
        }
    }

    /// <summary>Shakes a transform's local position or local rotation around its start value: a
    /// path of random offsets (fading out when asked) walked at an even pace, ending back at the start.</summary>
    internal sealed class ShakeTweener : Tweener
    {
        static readonly System.Random random = new System.Random(7);

        readonly Transform t;
        readonly bool rotation;
        readonly Vector3 strength;
        readonly int vibrato;
        readonly float randomness;
        readonly bool snapping;
        readonly bool fadeOut;
        Vector3 startPosition;
        Quaternion startRotation;
        Vector3[] path;

        internal ShakeTweener(Transform t, bool rotation, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            target = t;
            this.t = t;
            this.rotation = rotation;
            this.duration = Math.Max(0f, duration);
            this.strength = strength;
            this.vibrato = vibrato;
            this.randomness = randomness;
            this.snapping = snapping;
            this.fadeOut = fadeOut;
            easeType = Ease.Linear;
        }

        internal override void Startup()
        {
            startPosition = t.localPosition;
            startRotation = t.localRotation;
            int shakes = Math.Max(2, (int)(vibrato * duration));
            // path[0] and path[shakes] are the start; the points between are the shakes.
            path = new Vector3[shakes + 1];
            float angle = (float)(random.NextDouble() * 360.0);
            float zSign = random.Next(2) == 0 ? -1f : 1f;
            float spread = Math.Min(Math.Max(randomness, 0f), 180f);
            for (int i = 1; i < shakes; i++)
            {
                if (i > 1) angle = angle - 180f + (float)((random.NextDouble() * 2 - 1) * spread);
                zSign = -zSign;
                float amount = fadeOut ? (float)(shakes - i) / (shakes - 1) : 1f;
                double rad = angle * Math.PI / 180.0;
                float z = zSign * (float)(1.0 - random.NextDouble() * spread / 360.0);
                var dir = new Vector3((float)Math.Cos(rad), (float)Math.Sin(rad), z);
                path[i] = Vector3.Scale(dir, strength) * amount;
            }
        }

        internal override void Apply(float e)
        {
            Vector3 offset;
            if (e <= 0f || e >= 1f) offset = Vector3.zero;
            else
            {
                float p = e * (path.Length - 1);
                int i = Math.Min((int)p, path.Length - 2);
                offset = Vector3.LerpUnclamped(path[i], path[i + 1], p - i);
            }
            if (rotation)
            {
                t.localRotation = offset == Vector3.zero ? startRotation : startRotation * Quaternion.Euler(offset);
            }
            else
            {
                Vector3 v = startPosition + offset;
                if (snapping) v = new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
                t.localPosition = offset == Vector3.zero ? startPosition : v;
            }
        }
    }
}
