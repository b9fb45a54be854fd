/*
 * A confirmation popup for paid hatch actions. The caller picks the currency icon by calling Init
 * for diamonds or InitUnlock for conch. The stored type alone decides what the ok button does and
 * which balance it checks. After the press the window always closes, whether a request was sent,
 * the shop offer was shown, or the type matched neither case.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Confirms a paid hatch action: "acc" speeds up the egg in slot pos for diamonds, "unlock"
    /// opens the next slot for vouchers (conch). Short funds offer the shop instead.
    /// </summary>
    public class HatchBuyTip : WindowBase
    {
        public Text labCost;
        public GameObject diamondIcon;
        public GameObject conchIcon;

        int cost;
        string type;
        /// <summary>
        /// This is the slot of the egg to speed up; the unlock request does not send it.
        /// </summary>
        int pos;

        public void Init(int cost, string type, int pos)
        {
            Set(cost, type, pos, true);
        }

        public void InitUnlock(int cost, string type, int pos)
        {
            Set(cost, type, pos, false);
        }

        void Set(int cost, string type, int pos, bool diamond)
        {
            this.cost = cost;
            this.type = type;
            this.pos = pos;
            labCost.text = cost.ToString();
            diamondIcon.SetActive(diamond);
            conchIcon.SetActive(!diamond);
        }

        public void OnBtnOk()
        {
            if (type == "acc")
            {
                if (HandlerPlayerProperty.inst.diamond < cost)
                {
                    // If diamonds are short, confirming the message box opens the diamond shop and
                    // nothing is sent.
                    MessageBox.Inst.Show(delegate { Shop.ShowWindow("diamond"); }, null, Config.Str("string_zuanshibuzu"));
                }
                else
                {
                    NetSender.GetHatchRewards(pos, true);
                }
            }
            else if (type == "unlock")
            {
                if (HandlerPlayerProperty.inst.conch < cost)
                {
                    MessageBox.Inst.Show(delegate { Shop.ShowWindow("conch"); }, null, Config.Str("string_dianquanbuzu3"));
                }
                else
                {
                    NetSender.SendFishMsg("egg_collect", "unlock_position");
                }
            }
            CloseWindow();
        }
    }
}
