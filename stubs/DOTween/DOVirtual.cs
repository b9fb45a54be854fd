// Stand-in for DG.Tweening.DOVirtual (DOTween): a delayed call is a sequence of the delay and
// the callback, with no target, so it runs whatever object it was asked from goes meanwhile.
namespace DG.Tweening
{
    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Sequence().AppendInterval(delay).AppendCallback(callback);
        }
    }
}
