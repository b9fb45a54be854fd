// Stand-in for DG.Tweening.DOTweenModuleUI (DOTween's UI module): RectTransform anchored
// position and ScrollRect scroll position shortcuts.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut wraps one float of its target in a FloatTweener and registers it with
    /// TweenManager before returning it.
    /// </summary>
    public static class DOTweenModuleUI
    {
        /// <summary>Moves anchoredPosition.x to endValue.</summary>
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            var t = new FloatTweener(target,
                () => target.anchoredPosition.x,
                x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y),
                endValue, duration, snapping);
            TweenManager.Add(t);
            return t;
        }

        /// <summary>Moves anchoredPosition.y to endValue.</summary>
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            var t = new FloatTweener(target,
                () => target.anchoredPosition.y,
                y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y),
                endValue, duration, snapping);
            TweenManager.Add(t);
            return t;
        }

        /// <summary>Scrolls horizontalNormalizedPosition to endValue (0 = left, 1 = right).</summary>
        public static Tweener DOHorizontalNormalizedPos(this ScrollRect target, float endValue, float duration, bool snapping = false)
        {
            var t = new FloatTweener(target,
                () => target.horizontalNormalizedPosition,
                v => target.horizontalNormalizedPosition = v,
                endValue, duration, snapping);
            TweenManager.Add(t);
            return t;
        }
    }
}
