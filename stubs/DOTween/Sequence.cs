// Stand-in for DG.Tweening.Sequence (DOTween): a timeline of tweens, intervals and callbacks.
// Append places a tween after everything already in the sequence, so appended tweens run one
// after another; a nested tween reads its start values when the sequence reaches it. Each loop of
// the sequence rewinds its tweens and plays the timeline again.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public double start;
            public double span;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        // In time order: every item is added at the current end of the timeline.
        readonly List<Item> items = new List<Item>();

        internal Sequence() { easeType = Ease.Linear; }

        internal void AddTween(Tween t)
        {
            if (t == null) return;
            if (t == this || t.owner != null || !t.active)
            {
                UnityEngine.Debug.LogWarning("DOTween: a tween that is killed or already in a sequence cannot be appended");
                return;
            }
            TweenManager.Remove(t);
            t.owner = this;
            t.playing = true;
            if (t.loops < 0) t.loops = 1;
            double start = duration + t.delay;
            t.delay = 0;
            t.delayLeft = 0;
            double span = (double)t.duration * Math.Max(1, t.loops);
            items.Add(new Item { start = start, span = span, tween = t });
            duration = (float)(start + span);
        }

        internal void AddCallback(TweenCallback callback)
        {
            if (callback == null) return;
            items.Add(new Item { start = duration, callback = callback });
        }

        internal void AddInterval(float interval)
        {
            duration += Math.Max(0f, interval);
        }

        internal override void Startup() { }

        internal override void ApplyAt(float t)
        {
            double st = t >= duration ? duration : (duration > 0 ? EaseCurve.Evaluate(easeType, t / duration) * (double)duration : 0);
            foreach (var it in items.ToArray())
            {
                if (!active) return;
                if (it.done) continue;
                if (st + Epsilon < it.start) break;
                if (it.tween != null)
                {
                    double local = Math.Max(0, Math.Min(st - it.start, it.span));
                    it.tween.Goto(local);
                    if (!it.tween.active || it.tween.isComplete || local >= it.span - Epsilon) it.done = true;
                }
                else
                {
                    it.done = true;
                    Callback(it.callback);
                }
            }
        }

        internal override void RestartLoop()
        {
            // Rewind from the last item back, so the first tween's start values are the ones left.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                items[i].done = false;
                items[i].tween?.ResetForReplay();
            }
        }

        internal override void OnKilled()
        {
            foreach (var it in items) it.tween?.KillNow();
        }
    }
}
