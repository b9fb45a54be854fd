using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Game overlay of the golden pig boss: its title with the shared lottery pool while it is
    /// out, and the slot machine for the local player who caught it.
    /// </summary>
    public class GoldenPigView : MonoBehaviour
    {
        private GameObject title;

        void OnEnable()
        {
            EventCenter.Listen("game_pig_ready", OnEventReady);
            EventCenter.Listen("pig_hide_title", OnEventHideTitle);
            EventCenter.Listen("pig_lottery_pool", OnEventPool);
            EventCenter.Listen("game_pig_slot", OnEventSlot);
        }

        void OnDisable()
        {
            EventCenter.Ignore("game_pig_ready", OnEventReady);
            EventCenter.Ignore("pig_hide_title", OnEventHideTitle);
            EventCenter.Ignore("pig_lottery_pool", OnEventPool);
            EventCenter.Ignore("game_pig_slot", OnEventSlot);
        }

        void OnEventReady(object[] arr)
        {
            if (title == null)
                title = Asset.LoadPrefab(transform, "ui_golden_pig", "pig_title", true);
            OnEventPool(arr);
        }

        void OnEventHideTitle(object[] arr)
        {
            if (title != null)
                Destroy(title);
            title = null;
        }

        void OnEventPool(object[] arr)
        {
            if (title == null || GoldenPig.inst.coLotteryPool == null)
                return;
            title.transform.Find("pool").GetComponent<Text>().text = string.Join(" ", GoldenPig.inst.coLotteryPool);
        }

        /// <summary>
        /// Payload: the catching seat.
        /// </summary>
        void OnEventSlot(object[] arr)
        {
            if (System.Convert.ToInt32(arr[0]) == Game.seatId)
                UIPopup.Load("ui_golden_pig", "pig_slot", true);
        }
    }
}
