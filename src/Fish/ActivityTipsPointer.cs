using UnityEngine;
using UnityEngine.EventSystems;

namespace Fish
{
    /// <summary>
    /// An activity reward icon with a tip: pressing it shows title and desc in the shared tip
    /// panel (ActivityClickTips), which closes on the next press.
    /// </summary>
    public class ActivityTipsPointer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public string title;
        public string desc;

        public void OnPointerDown(PointerEventData eventData)
        {
            // The instance id is the source key: pressing the same icon again closes its tip.
            EventCenter.Trigger("activity_tips_show", transform.position, title, desc, true, GetInstanceID().ToString(), true);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            EventCenter.Trigger("activity_tips_hide");
        }
    }
}
