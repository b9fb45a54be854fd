using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Buy window of a bag item (ui_bag/bag_buy): picks how many to buy, up to what the bag may
    /// still hold, shows the diamond cost and sends the purchase ("item" "fish_buy"); the result
    /// comes back as "bag_item_buy" to the bag window.
    /// </summary>
    public class BagBuyItem : MonoBehaviour
    {
        public Image icon;
        public Text itemName;
        public Text number;
        public Text cost;

        private int _itemId;
        private int _price;
        private int _max;
        private int _count;

        public void SetData(int itemId)
        {
            _itemId = itemId;
            Config.Item item = Config.GetItem(itemId);
            BagItemInfo info = Bag.inst.GetItemInfoById(itemId);
            _price = item.price;
            _max = Mathf.Max(1, item.maxNumber - (info == null ? 0 : info.count));
            icon.sprite = Asset.LoadSprite("atlas_icon", item.icon);
            itemName.text = Config.Str(item.itemName);
            SetCount(1);
        }

        void SetCount(int n)
        {
            _count = Mathf.Clamp(n, 1, _max);
            number.text = _count.ToString();
            cost.text = ((long)_price * _count).ToString();
        }

        public void OnBtnAdd()
        {
            SetCount(_count + 1);
        }

        public void OnBtnSub()
        {
            SetCount(_count - 1);
        }

        public void OnBtnMax()
        {
            SetCount(_max);
        }

        public void OnBtnBuy()
        {
            var msg = NetSender.WrapFishMsg("item", "fish_buy");
            msg.SetParam("itemId", _itemId + 10000);
            msg.SetParam("count", _count);
            NetCenter.Send(msg.jobj);
            Destroy(gameObject);
        }

        public void OnBtnClose()
        {
            Destroy(gameObject);
        }
    }
}
