using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// One cell of the bag window (ui_bag/bag_item): icon and count of a stack; a tap selects it
    /// through "click_bag_item", and the selected cell lights up.
    /// </summary>
    public class BagItem : MonoBehaviour
    {
        public Image icon;
        public Text count;
        public Image selectLight;

        private int _itemId;

        public void SetItemData(BagItemInfo info)
        {
            _itemId = info.itemId;
            icon.sprite = Asset.LoadSprite("atlas_icon", info.icon);
            count.text = info.count > 1 ? info.count.ToString() : "";
        }

        private void OnEnable()
        {
            EventCenter.Listen("click_bag_item", OnEvtClickBagItem);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("click_bag_item", OnEvtClickBagItem);
        }

        private void OnEvtClickBagItem(params object[] arr)
        {
            selectLight.gameObject.SetActive((int)arr[0] == _itemId);
        }

        public void OnBtnItem()
        {
            EventCenter.Trigger("click_bag_item", _itemId);
        }
    }
}
