using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Game overlay of the pinball (ballinko) game: opens the normal or pro board when the server
    /// offers balls, the buy offer when no free ball is left, and tells the open board when a
    /// game starts or a purchase went through (the board scripts read Ballinko.inst).
    /// </summary>
    public class BallinkoView : MonoBehaviour
    {
        void OnEnable()
        {
            EventCenter.Listen("evt_ballinko_show", OnEventShow);
            EventCenter.Listen("evt_ballinko_show_pro", OnEventShowPro);
            EventCenter.Listen("evt_ballinko_show_nofree", OnEventShowNoFree);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_ballinko_show", OnEventShow);
            EventCenter.Ignore("evt_ballinko_show_pro", OnEventShowPro);
            EventCenter.Ignore("evt_ballinko_show_nofree", OnEventShowNoFree);
        }

        /// <summary>
        /// Payload: "Pro" or "notPro".
        /// </summary>
        void OnEventShow(object[] arr)
        {
            string type = arr.Length > 0 ? arr[0] as string : null;
            UIPopup.Load("ui_ballinko", type == "Pro" ? "ballinko_pro" : "ballinko", true);
        }

        void OnEventShowPro(object[] arr)
        {
            UIPopup.Load("ui_ballinko", "ballinko_pro_buy", true);
        }

        void OnEventShowNoFree(object[] arr)
        {
            UIPopup.Load("ui_ballinko", "ballinko_nofree", true);
        }
    }
}
