// Stand-in for DG.Tweening.DOVirtual (DOTween): a delayed call is a sequence of the delay and
// the callback, with no target, so it runs even when the object that asked for it is gone.
namespace DG.Tweening
{
    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            return DOTween.Sequence().AppendInterval(delay).AppendCallback(callback);
        }
    }
}
