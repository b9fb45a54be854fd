/*
 * Reports presses on this image to the tooltip panel. Pointer down sends a show request with this
 * object's title and description, and pointer up sends a hide request.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fish
{
    public class ActivityMagicTipsPointer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public string title;
        public string desc;

        private void Awake()
        {
            Image img = transform.GetComponent<Image>();
            // Pixels with alpha below 0.1 do not register hits.
            img.alphaHitTestMinimumThreshold = 0.1f;
        }


        public void OnPointerDown(PointerEventData eventData)
        {
            EventCenter.Trigger("activity_tips_show", transform.position, title, desc, true, transform.parent.name, true);
        }


        public void OnPointerUp(PointerEventData eventData)
        {
            EventCenter.Trigger("activity_tips_hide");
        }
    }
}
