using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Phone-credit card window (ui_bag/bag_card_use): the player types the mobile number (twice)
    /// to top up and the card is exchanged ("item" "fish_exchange"); "item_fish_exchange" brings
    /// the result.
    /// </summary>
    public class BagUseCard : MonoBehaviour
    {
        public Text itemName;
        public InputField mobile;
        public InputField mobileAgain;

        private int _itemId;

        public void SetData(int itemId)
        {
            _itemId = itemId;
            itemName.text = Config.Str(Config.GetItem(itemId).itemName);
        }

        public void OnBtnOk()
        {
            if (!Regex.IsMatch(mobile.text, "^1\\d{10}$"))
            {
                MessageBox.Inst.Show("手机号码格式不正确");
                return;
            }
            if (mobile.text != mobileAgain.text)
            {
                MessageBox.Inst.Show("两次输入的手机号码不一致");
                return;
            }
            var msg = NetSender.WrapFishMsg("item", "fish_exchange");
            msg.SetParam("itemId", _itemId + 10000);
            msg.SetParam("mobile", mobile.text);
            NetCenter.Send(msg.jobj);
            Destroy(gameObject);
        }

        public void OnBtnClose()
        {
            Destroy(gameObject);
        }
    }
}
