// Stand-in for DG.Tweening.Ease, RotateMode and the easing equations (DOTween): each ease is a
// plain formula of the normalized time t in [0, 1].
using System;

namespace DG.Tweening
{
    /// <summary>
    /// EaseCurve.Evaluate turns normalized time into eased progress: a t at or below 0 gives 0 and
    /// a t at or above 1 gives 1. Unset is evaluated as OutQuad, and an Ease value the switch does
    /// not list is evaluated as linear.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        /// <summary>
        /// DOTween's Ease goes on past this point with Flash, InFlash, OutFlash and InOutFlash and
        /// with internal zero and custom members, but this enum stops here.
        /// </summary>
        InBounce, OutBounce, InOutBounce,
    }

    public enum RotateMode
    {
        /// <summary>Shortest way to the end rotation, never more than 360°.</summary>
        Fast,
        /// <summary>The end euler angles are reached exactly, going beyond 360° when asked.</summary>
        FastBeyond360,
        /// <summary>The angles are added to the start rotation around the parent's (world) axes.</summary>
        WorldAxisAdd,
        /// <summary>The angles are added to the start rotation around the object's own axes.</summary>
        LocalAxisAdd,
    }

    internal static class EaseCurve
    {
        /// <summary>
        /// This stub fixes the overshoot of every Back ease at this value. DOTween lets each tween
        /// set its overshoot through SetEase and uses this value only as the default.
        /// </summary>
        const double Back = 1.70158;

        /// <summary>Eased progress for t in [0, 1]; Unset means the default ease, OutQuad.</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            double x = t;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return (float)(1 - Math.Cos(x * Math.PI / 2));
                case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2);
                case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * x) - 1) / 2);
                case Ease.InQuad: return (float)In(x, 2);
                case Ease.Unset:
                case Ease.OutQuad: return (float)Out(x, 2);
                case Ease.InOutQuad: return (float)InOut(x, 2);
                case Ease.InCubic: return (float)In(x, 3);
                case Ease.OutCubic: return (float)Out(x, 3);
                case Ease.InOutCubic: return (float)InOut(x, 3);
                case Ease.InQuart: return (float)In(x, 4);
                case Ease.OutQuart: return (float)Out(x, 4);
                case Ease.InOutQuart: return (float)InOut(x, 4);
                case Ease.InQuint: return (float)In(x, 5);
                case Ease.OutQuint: return (float)Out(x, 5);
                case Ease.InOutQuint: return (float)InOut(x, 5);
                case Ease.InExpo: return (float)Math.Pow(2, 10 * x - 10);
                case Ease.OutExpo: return (float)(1 - Math.Pow(2, -10 * x));
                case Ease.InOutExpo:
                    return (float)(x < 0.5 ? Math.Pow(2, 20 * x - 10) / 2 : (2 - Math.Pow(2, -20 * x + 10)) / 2);
                case Ease.InCirc: return (float)(1 - Math.Sqrt(1 - x * x));
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (x - 1) * (x - 1));
                case Ease.InOutCirc:
                    return (float)(x < 0.5
                        ? (1 - Math.Sqrt(1 - 4 * x * x)) / 2
                        : (Math.Sqrt(1 - Math.Pow(-2 * x + 2, 2)) + 1) / 2);
                case Ease.InElastic:
                    return (float)(-Math.Pow(2, 10 * x - 10) * Math.Sin((x * 10 - 10.75) * (2 * Math.PI / 3)));
                case Ease.OutElastic:
                    return (float)(Math.Pow(2, -10 * x) * Math.Sin((x * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                case Ease.InOutElastic:
                {
                    double c5 = 2 * Math.PI / 4.5;
                    return (float)(x < 0.5
                        ? -(Math.Pow(2, 20 * x - 10) * Math.Sin((20 * x - 11.125) * c5)) / 2
                        : Math.Pow(2, -20 * x + 10) * Math.Sin((20 * x - 11.125) * c5) / 2 + 1);
                }
                case Ease.InBack: return (float)((Back + 1) * x * x * x - Back * x * x);
                case Ease.OutBack: return (float)(1 + (Back + 1) * Math.Pow(x - 1, 3) + Back * Math.Pow(x - 1, 2));
                case Ease.InOutBack:
                {
                    double c2 = Back * 1.525;
                    return (float)(x < 0.5
                        ? Math.Pow(2 * x, 2) * ((c2 + 1) * 2 * x - c2) / 2
                        : (Math.Pow(2 * x - 2, 2) * ((c2 + 1) * (x * 2 - 2) + c2) + 2) / 2);
                }
                case Ease.InBounce: return (float)(1 - OutBounce(1 - x));
                case Ease.OutBounce: return (float)OutBounce(x);
                case Ease.InOutBounce:
                    return (float)(x < 0.5 ? (1 - OutBounce(1 - 2 * x)) / 2 : (1 + OutBounce(2 * x - 1)) / 2);
                default: return t;
            }
        }

        static double In(double x, int p) { return Math.Pow(x, p); }
        static double Out(double x, int p) { return 1 - Math.Pow(1 - x, p); }
        static double InOut(double x, int p)
        {
            return x < 0.5 ? Math.Pow(2, p - 1) * Math.Pow(x, p) : 1 - Math.Pow(-2 * x + 2, p) / 2;
        }

        static double OutBounce(double x)
        {
            const double n1 = 7.5625, d1 = 2.75;
            if (x < 1 / d1) return n1 * x * x;
            if (x < 2 / d1) { x -= 1.5 / d1; return n1 * x * x + 0.75; }
            if (x < 2.5 / d1) { x -= 2.25 / d1; return n1 * x * x + 0.9375; }
            x -= 2.625 / d1;
            return n1 * x * x + 0.984375;
        }
    }
}
