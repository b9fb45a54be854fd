/*
 * Shows or hides the dot object based on ShopData gift lists, rechecking on Start and whenever a
 * get_gift_store or get_new_gift_store event fires. giftType picks the daily, weekly or month
 * list, and any other value shows the dot if any of the three checks passes. When the new store is
 * closed, GameNotify decides instead.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class NewerShopClientNotice : MonoBehaviour
    {
        public string giftType;
        public GameObject dot;

        private void OnEnable()
        {
            EventCenter.Listen("get_gift_store", OnEvtNewGiftStore);
            EventCenter.Listen("get_new_gift_store", OnEvtNewGiftStore);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("get_gift_store", OnEvtNewGiftStore);
            EventCenter.Ignore("get_new_gift_store", OnEvtNewGiftStore);
        }

        private void Start()
        {
            // Runs the check once with no event data so the dot is correct before any event
            // arrives.
            OnEvtNewGiftStore(null);
        }

        private void OnEvtNewGiftStore(params object[] arr)
        {
            if (ShopData.inst.isNewStoreOpen)
            {
                if (giftType == "dailyGift")
                {
                    dot.SetActive(GetDayGiftFree());
                }
                else if (giftType == "weeklyGift")
                {
                    dot.SetActive(GetWeekGiftFree());
                }
                else if (giftType == "monthGift")
                {
                    dot.SetActive(GetMonthGiftFree());
                }
                else
                {
                    dot.SetActive(GetDayGiftFree() || GetWeekGiftFree() || GetMonthGiftFree());
                }
            }
            else
            {
                dot.SetActive(GameNotify.Inst.GetNotifyShopGift());
            }
        }

        /// <summary>
        /// Returns false for a null list; otherwise the first package with an empty value decides
        /// the result, true unless it is sold out, and packages after it are not checked. The week
        /// and month checks follow the same rule.
        /// </summary>
        private bool GetDayGiftFree()
        {
            if (ShopData.inst.dayLists == null)
            {
                return false;
            }

            foreach (MsgNewGiftStore.Package package in ShopData.inst.dayLists)
            {
                if (package.value == "")
                {
                    return !package.soldOut;
                }
            }

            return false;
        }

        private bool GetWeekGiftFree()
        {
            if (ShopData.inst.weekLists == null)
            {
                return false;
            }

            foreach (MsgNewGiftStore.Package package in ShopData.inst.weekLists)
            {
                if (package.value == "")
                {
                    return !package.soldOut;
                }
            }

            return false;
        }

        private bool GetMonthGiftFree()
        {
            if (ShopData.inst.monthLists == null)
            {
                return false;
            }

            foreach (MsgNewGiftStore.Package package in ShopData.inst.monthLists)
            {
                if (package.value == "")
                {
                    return !package.soldOut;
                }
            }

            return false;
        }
    }
}
