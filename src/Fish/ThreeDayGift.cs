using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The newbie 3-day gift window (ui_lobby/3day_gift): the gift day, today's claim and the
    /// latest claims of other players (LED line). Closing it (not the lobby unloading) lets the
    /// lobby's start-up popups go on.
    /// </summary>
    public class ThreeDayGift : WindowBase
    {
        public TextMeshProUGUI textDay;
        public TextMeshProUGUI textLed;
        public Button btnGet;
        public GameObject got;

        void OnEnable()
        {
            EventCenter.Listen(ThreeDayGiftConst.EVT_REFRESH_THREE_DAY_UI, OnEvtRefresh);
        }

        void OnDisable()
        {
            EventCenter.Ignore(ThreeDayGiftConst.EVT_REFRESH_THREE_DAY_UI, OnEvtRefresh);
            if (closing)
                LobbyPopNotice.inst.ShowNotice();
        }

        void Start()
        {
            Refresh();
            ThreeDayGiftModel.inst.ReqActInfo();
            ThreeDayGiftModel.inst.ReqLedInfo();
        }

        void OnEvtRefresh(object[] arr)
        {
            Refresh();
        }

        void Refresh()
        {
            ThreeDayGiftModel model = ThreeDayGiftModel.inst;
            textDay.text = model.reward_day.ToString();
            btnGet.interactable = model.canShow && !model.isRewardGeted;
            got.SetActive(model.isRewardGeted);
            textLed.text = model.ledItems.Count > 0 ? model.ledItems.Peek().strLed : "";
        }

        public void OnBtnGet()
        {
            ThreeDayGiftModel.inst.ReqGetReward();
        }

        public void OnBtnClose()
        {
            CloseWindow();
        }
    }
}
