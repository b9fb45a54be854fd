// Stand-in for DG.Tweening.TweenSettingsExtensions (DOTween): chained settings of a tween
// (ease, loops, completion callback) and the building of sequences.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.easeType = ease;
            return t;
        }

        /// <summary>Number of times the tween plays; -1 plays it forever. Each loop restarts it.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null && !t.startupDone && t.owner == null) t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        /// <summary>Adds the tween at the end of the sequence, so it plays after what is already in it.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            s?.AddTween(t);
            return s;
        }

        /// <summary>Adds a callback at the end of the sequence.</summary>
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s?.AddCallback(callback);
            return s;
        }

        /// <summary>Adds a pause of the given seconds at the end of the sequence.</summary>
        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s?.AddInterval(interval);
            return s;
        }
    }
}
