/*
 * Shows one tab of gift packages (daily, weekly or monthly) in a scroll view, with a refresh
 * countdown. A caller picks the tab with one of the Init methods, which fills the list and
 * computes an absolute end time. A "get_new_gift_store" event, heard only while enabled, rebuilds
 * whichever tab giftType names. SetCountdown turns the end time into a seconds counter that
 * _OnCountdown lowers once a second. Disabling stops the sound, the countdown and the listener.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class NewerGift : MonoBehaviour
    {
        public UIScrollView scrollView;
        public string giftType;
        public TextMeshProUGUI countdown;

        long seconds;
        long endTime;

        FmodSound.FmodSoundStudioEmitter soundHandler;
        // Start is called before the first frame update
        void Start()
        {
            if (Game.isLzlAudioOpen && !GameSound.inst.playGiftSound)
            {
                GameSound.inst.playGiftSound = true;
                soundHandler = Audio.PlayEffect("linzhiling_activity_libao");
            }
        }

        void OnEnable()
        {
            EventCenter.Listen("get_new_gift_store", OnEvtNewGiftStore);
        }

        void OnDisable()
        {
            if (soundHandler != null)
            {
                soundHandler.Stop();
            }
            CancelInvoke("_OnCountdown");
            EventCenter.Ignore("get_new_gift_store", OnEvtNewGiftStore);
        }

        private void OnEvtNewGiftStore(object[] arr)
        {
            // Only dayLists is checked here. Without it, nothing is rebuilt.
            if (ShopData.inst.dayLists == null)
            {
                return;
            }
            // Resetting the shared NewerShop.shopTick means the Init call below subtracts nothing
            // from the packages' countdown values.
            NewerShop.shopTick = 0;
            if (giftType == "dailyGift")
            {
                InitDailyGift();
            }
            else if (giftType == "weeklyGift")
            {
                InitWeeklyGift();
            }
            else
            {
                // Any giftType other than the two names above, including "monthlyGift", rebuilds
                // the monthly tab.
                InitMonthGift();
            }
        }

        public void InitList(List<MsgNewGiftStore.Package> lists)
        {
            // Existing entries are cleared first, so a rebuild does not append to the old list.
            // Each package then fills the entry copied at its index.
            scrollView.Clear(false);
            for (int i = 0, max = lists.Count; i < max; ++i)
            {

                scrollView.Copy(i).GetComponent<NewerShopGiftItem>().SetData(lists[i]);
            }
        }

        public void InitDailyGift()
        {
            giftType = "dailyGift";
            List<MsgNewGiftStore.Package> lists = ShopData.inst.dayLists;
            InitList(lists);
            // The refresh time comes from the first package only, less the shared tick offset.
            // With countdown 3600 and shopTick 600, the end lands 3000 units past the current
            // timestamp.
            endTime = Utils.GetTimeStamp() + ShopData.inst.dayLists[0].countdown - NewerShop.shopTick;
            SetCountdown();
        }

        public void InitWeeklyGift()
        {
            giftType = "weeklyGift";
            List<MsgNewGiftStore.Package> lists = ShopData.inst.weekLists;
            InitList(lists);
            seconds = ShopData.inst.weekLists[0].countdown - NewerShop.shopTick;
            endTime = Utils.GetTimeStamp() + ShopData.inst.weekLists[0].countdown - NewerShop.shopTick;
            SetCountdown();
        }

        public void InitMonthGift()
        {
            giftType = "monthlyGift";
            List<MsgNewGiftStore.Package> lists = ShopData.inst.monthLists;
            InitList(lists);
            endTime = Utils.GetTimeStamp() + ShopData.inst.monthLists[0].countdown - NewerShop.shopTick;
            SetCountdown();
        }

        void SetCountdown(long _secondstmp = 0)
        {
            // An end time that has already been reached hides the label and starts no countdown.
            long _seconds = endTime - Utils.GetTimeStamp();
            if (_seconds <= 0)
            {
                countdown.gameObject.SetActive(false);
                return;
            }
            CancelInvoke("_OnCountdown");
            seconds = _seconds;
            countdown.gameObject.SetActive(true);
            // A zero delay makes the first tick run at once, so the label is filled without
            // waiting. Each tick takes one off seconds before formatting.
            InvokeRepeating("_OnCountdown", 0f, 1f);
        }

        void _OnCountdown()
        {
            seconds--;
            if (seconds <= 0)
            {
                countdown.gameObject.SetActive(false);
                CancelInvoke("_OnCountdown");
            }
            else
            {
                countdown.text = _FormatSeconds(seconds);
            }
        }

        string _FormatSeconds(long seconds)
        {
            // More than one full day shows days and leftover hours: 90061 gives 1 day and 1 hour.
            // Exactly 86400 falls through to the clock form and shows 24:00:00, and 3725 shows
            // 01:02:05.
            if (seconds > 24 * 3600)
            {
                return string.Format("{0}天{1}小时后礼包刷新", seconds / (24 * 3600), (seconds % (24 * 3600)) / 3600);
            }
            long hours = seconds / 3600;
            seconds = seconds - hours * 3600;
            long min = seconds / 60;
            seconds = seconds - min * 60;
            string time = string.Format("{0:D2}:{1:D2}:{2:D2}后礼包刷新", hours, min, seconds);
            return time;
        }
    }
}
