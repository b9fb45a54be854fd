/*
 * Keeps the reward list and forwards it, with the egg level, to its lottery component, which
 * handles all the layout and timing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class HatchOpenEggLotteryEffect : MonoBehaviour
    {
        public void SetData(List<MsgGiftItem> msgGiftItems, int eggLevel)
        {
            _msgGiftItems = msgGiftItems;
            lottery.SetEggIcon(_msgGiftItems, eggLevel);
        }

        public HatchOpenEggLottery lottery;

        private List<MsgGiftItem> _msgGiftItems;
    }
}
