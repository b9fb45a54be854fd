using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Sell window of a bag item (ui_bag/bag_sell): picks how many of the stack to sell, shows
    /// the chips it brings at the server's price and sends the sale ("item" "fish_recycle"); the
    /// gain is shown when "item_fish_recycle" comes back.
    /// </summary>
    public class BagSellItem : MonoBehaviour
    {
        public Image icon;
        public Text itemName;
        public Text number;
        public Text gain;

        private int _itemId;
        private int _price;
        private int _max;
        private int _count;

        public void SetData(int itemId)
        {
            _itemId = itemId;
            Config.Item item = Config.GetItem(itemId);
            BagItemInfo info = Bag.inst.GetItemInfoById(itemId);
            _max = info == null ? 0 : info.count;
            _price = Bag.inst.GetSellPrice(itemId);
            icon.sprite = Asset.LoadSprite("atlas_icon", item.icon);
            itemName.text = Config.Str(item.itemName);
            SetCount(1);
        }

        void SetCount(int n)
        {
            _count = Mathf.Clamp(n, Mathf.Min(1, _max), _max);
            number.text = _count.ToString();
            gain.text = ((long)_price * _count).ToString();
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

        public void OnBtnSell()
        {
            if (_count < 1)
            {
                MessageBox.Inst.Show(Config.Str("string_daojushuliangbuzu"));
                return;
            }
            var msg = NetSender.WrapFishMsg("item", "fish_recycle");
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
