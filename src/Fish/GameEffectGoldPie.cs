using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A big gold pie for a large catch: it waits runDelayTime at the fish, flies to the seat
    /// after goldDelayTime more, then fires the registered balance event (evtId).
    /// </summary>
    public class GameEffectGoldPie : MonoBehaviour
    {
        [HideInInspector] public Vector2 ptFrom;
        [HideInInspector] public Vector2 ptTo;
        [HideInInspector] public int evtId;
        [HideInInspector] public float goldDelayTime;
        [HideInInspector] public float runDelayTime = 1f;

        void Start()
        {
            transform.localPosition = ptFrom;
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(runDelayTime + goldDelayTime),
                GAction.MoveTo(0.8f, ptTo),
                GAction.CallFunc(() =>
                {
                    if (evtId > 0)
                        EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                }),
                GAction.RemoveSelf()));
        }
    }
}
