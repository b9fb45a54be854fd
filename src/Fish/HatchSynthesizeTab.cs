using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The merge tab of hatch_main: two eggs of one star (picked from the stock, or dropped on
    /// the slots) merge into an egg of the next star ("egg_collect_egg_synthesize"); the quick
    /// merge takes two eggs of the star below the one chosen. Star-7 eggs do not merge.
    /// </summary>
    public class HatchSynthesizeTab : MonoBehaviour
    {
        public HatchSynthesBigEgg[] slots;
        public HatchEggItem[] eggs;

        void OnEnable()
        {
            Hatch.Instance.tabType = Hatch.TabType.Synthesize;
            EventCenter.Listen("hatch_on_click_egg", OnEvtPut);
            EventCenter.Listen("hatch_click_to_put_egg", OnEvtPut);
            EventCenter.Listen("hatch_start_quick_synthesize", OnEvtQuick);
            EventCenter.Listen("hatch_synthesize_success", OnEvtResult);
            EventCenter.Listen("hatch_update_egg_list ", OnEvtRefresh);
            OnEvtRefresh();
        }

        void OnDisable()
        {
            EventCenter.Ignore("hatch_on_click_egg", OnEvtPut);
            EventCenter.Ignore("hatch_click_to_put_egg", OnEvtPut);
            EventCenter.Ignore("hatch_start_quick_synthesize", OnEvtQuick);
            EventCenter.Ignore("hatch_synthesize_success", OnEvtResult);
            EventCenter.Ignore("hatch_update_egg_list ", OnEvtRefresh);
        }

        /// <summary>Empty slots, and one stock cell an egg kind of the bag.</summary>
        void OnEvtRefresh(params object[] arr)
        {
            Hatch.Instance.synthesizeData.ClearData();
            foreach (var slot in slots)
                slot.Clear();
            Hatch.Instance.InitEggItem();
            var stock = Hatch.Instance.eggItems;
            for (int i = 0; i < eggs.Length; i++)
            {
                eggs[i].gameObject.SetActive(i < stock.Count);
                if (i < stock.Count)
                    eggs[i].SetEggData(stock[i]);
            }
        }

        /// <summary>An egg picked on this tab goes into the first empty slot.</summary>
        void OnEvtPut(params object[] arr)
        {
            var info = arr[0] as BagItemInfo;
            if (info == null || Hatch.Instance.tabType != Hatch.TabType.Synthesize)
                return;
            foreach (var slot in slots)
            {
                if (slot.isEmpty)
                {
                    slot.SetEggData(info);
                    return;
                }
            }
        }

        public void OnBtnSynthesize()
        {
            var items = Hatch.Instance.synthesizeData.itemList;
            if (items.Count < slots.Length)
            {
                MessageTip.Inst.Show("请放入两个相同星级的蛋", 2);
                return;
            }
            Send(items);
        }

        /// <summary>arr[0]: the star to merge into.</summary>
        void OnEvtQuick(params object[] arr)
        {
            int star = (int)arr[0] - 1;
            var info = Hatch.Instance.eggItems.Find(e => Hatch.Instance.eggLists.IndexOf(e.itemId) + 1 == star && e.count >= 2);
            if (info != null)
                Send(new List<int> { info.itemId, info.itemId });
        }

        void Send(List<int> itemIds)
        {
            var msg = NetSender.WrapFishMsg("egg_collect", "egg_synthesize");
            msg.SetParam("eggs", itemIds.ConvertAll(id => id + 10000));
            NetCenter.Send(msg.jobj);
        }

        /// <summary>arr: whether the star went up, the egg got (tier × 1000 + kind).</summary>
        void OnEvtResult(params object[] arr)
        {
            MessageTip.Inst.Show((bool)arr[0] ? "合成成功，获得" + ((int)arr[1] / 1000) + "星蛋" : "合成失败", 2);
            OnEvtRefresh();
        }
    }
}
