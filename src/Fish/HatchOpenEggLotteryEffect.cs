using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    // Token: 0x02001519 RID: 5401
    public class HatchOpenEggLotteryEffect : MonoBehaviour
    {
        // Token: 0x06008678 RID: 34424 RVA: 0x003F1937 File Offset: 0x003EFB37
        public void SetData(List<MsgGiftItem> msgGiftItems, int eggLevel)
        {
            _msgGiftItems = msgGiftItems;
            // Passes the rewards and level straight to the wheel; eggLevel is bound by the same
            // 1–7 rule.
            lottery.SetEggIcon(_msgGiftItems, eggLevel);
        }

        // Token: 0x040073C0 RID: 29632
        public HatchOpenEggLottery lottery;

        // Token: 0x040073C1 RID: 29633
        private List<MsgGiftItem> _msgGiftItems;
    }
}
