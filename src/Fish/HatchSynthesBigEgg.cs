using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A slot of the merge tab. An egg dropped on an empty slot goes into the merge selection,
    /// and "hatch_synthesize_put_egg" updates the egg list.
    /// </summary>
    public class HatchSynthesBigEgg : MonoBehaviour
    {
        public Image egg;

        BagItemInfo info;

        public bool isEmpty
        {
            get { return info == null; }
        }

        public void SetEggData(BagItemInfo item)
        {
            Config.Item cfgItem = Config.GetItem(item.itemId);
            if (cfgItem == null)
                return;
            info = item;
            egg.sprite = Asset.LoadSprite("atlas_hatch", cfgItem.bigIcon);
            egg.gameObject.SetActive(true);
            // The star is the egg's place in the egg list, as in HatchEggItem.
            Hatch.Instance.synthesizeData.AddItem(item.itemId, Hatch.Instance.eggLists.IndexOf(item.itemId) + 1);
            EventCenter.Trigger("hatch_synthesize_put_egg", item);
        }

        /// <summary>Empties the slot after a merge.</summary>
        public void Clear()
        {
            info = null;
            egg.gameObject.SetActive(false);
        }
    }
}
