using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The hatch tab of hatch_main: asks for the hatch state when shown, lays out the pits
    /// (HatchPositionItem in position order; those past the unlocked ones stay locked) and the egg
    /// stock (one HatchEggItem a tier, in Hatch.eggLists order), and opens the egg of a collected
    /// pit with its rewards.
    /// </summary>
    public class HatchTab : MonoBehaviour
    {
        public HatchPositionItem[] pits;
        public HatchEggItem[] eggs;

        void OnEnable()
        {
            Hatch.Instance.tabType = Hatch.TabType.Hatch;
            EventCenter.Listen("hatch_total_info", OnEvtPits);
            EventCenter.Listen("hatch_unclock_position ", OnEvtPits);
            EventCenter.Listen("hatch_update_egg_list ", OnEvtEggs);
            EventCenter.Listen("hatch_get_hatch_reward", OnEvtReward);
            NetSender.GetHatchTotalInfo();
        }

        void OnDisable()
        {
            EventCenter.Ignore("hatch_total_info", OnEvtPits);
            EventCenter.Ignore("hatch_unclock_position ", OnEvtPits);
            EventCenter.Ignore("hatch_update_egg_list ", OnEvtEggs);
            EventCenter.Ignore("hatch_get_hatch_reward", OnEvtReward);
        }

        void OnEvtPits(params object[] arr)
        {
            for (int i = 0; i < pits.Length && i < Hatch.Instance.hatchPits.Count; i++)
                pits[i].SetData(Hatch.Instance.hatchPits[i]);
            OnEvtEggs();
        }

        void OnEvtEggs(params object[] arr)
        {
            for (int i = 0; i < eggs.Length && i < Hatch.Instance.eggLists.Count; i++)
                eggs[i].SetEggData(Hatch.Instance.eggLists[i]);
        }

        /// <summary>arr: position, rewards, the egg (tier × 1000 + kind).</summary>
        void OnEvtReward(params object[] arr)
        {
            var open = UIPopup.Load<HatchOpenEggCommon>("ui_hatch", "hatch_open_egg");
            if (open != null)
                open.SetReward((List<MsgGiftItem>)arr[1], Config.GetItemIcon(Config.GetConfigEggId((int)arr[2])));
        }
    }
}
