/*
 * Lets an egg slot be dragged out of the scroll list onto a hatch pit or a synthesis egg. Drag
 * events are passed on to the ScrollRect so the list still scrolls, while a copy of the egg image
 * follows the pointer on the root canvas. All three handlers do nothing while the egg detail popup
 * is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Fish {
    public class HatchItemDrag : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler {

        public HatchEggItem eggItem;
        public ScrollRect scrollView;

        private Image eggCopy;

        public void OnBeginDrag(PointerEventData eventData) {
            if (Hatch.Instance.eggItemView) return;
            
            eggCopy = UnityEngine.Object.Instantiate<Image>(eggItem.egg, UI.canvas.transform);
            eggCopy.gameObject.AddComponent<SortingNode>();
            eggCopy.GetComponent<Image>().SetNativeSize();
            // The copy must not catch raycasts; otherwise the drop would hit the copy instead of
            // the pit or egg beneath it.
            eggCopy.GetComponent<Image>().raycastTarget = false;
            eggCopy.transform.localPosition = Position.Screen2UI(eventData.position);
            Destroy(eggCopy.GetComponent<Button>());

            scrollView.OnBeginDrag(eventData);

            EventCenter.Trigger("hatch_on_drag_begin");
        }

        public void DelayDragBegin() {

        }

        public void OnDrag(PointerEventData eventData) {
            if (Hatch.Instance.eggItemView) return;
            scrollView.OnDrag(eventData);

            if (eggCopy) {
                eggCopy.transform.localPosition = Position.Screen2UI(eventData.position);
            }
        }


        //松开拖拽处理
        public void OnEndDrag(PointerEventData eventData) {
            if (Hatch.Instance.eggItemView) return;
            if (eggCopy == null) return;
            scrollView.OnEndDrag(eventData);
            Destroy(eggCopy.gameObject);
            EventCenter.Trigger("hatch_on_drag_end");
            // Dropping on nothing only ends the drag. A target is recognised by the hit object's
            // name and then by the component on it or its parents.
            if (eventData.pointerCurrentRaycast.gameObject == null) return;
            string name = eventData.pointerCurrentRaycast.gameObject.name;
            GameObject obj = eventData.pointerCurrentRaycast.gameObject;
            if (Hatch.Instance.tabType == Hatch.TabType.Hatch) {
                if (name.Equals("hatch_pit_base")) {
                    HatchPositionItem pitItem = obj.GetComponentInParent<HatchPositionItem>();
                    // A pit accepts the egg only when its eggId is 0.
                    if (pitItem != null && pitItem._hatch != null && pitItem._hatch.eggId == 0) {
                        NetSender.GetStartHatch(pitItem._hatch.pos, eggItem._info.itemId + 10000, false);
                        return;
                    }
                }
            } else {
                if (name.Equals("btnEgg")) {
                    HatchSynthesBigEgg bigEgg = obj.GetComponentInParent<HatchSynthesBigEgg>();
                    if (bigEgg != null && bigEgg.isEmpty) {
                        bigEgg.SetEggData(eggItem._info);
                    }
                }
            }
        }
    }
}
