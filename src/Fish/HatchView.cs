using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Game overlay of the egg hatching: puts the egg entry (GameEffectEggDrop: eggs dropped by
    /// bosses fly into it, a tap opens the hatchery) on the table, and opens the hatch window when
    /// the hatch state the tap asked for arrives (Hatch.isShowWindow).
    /// </summary>
    public class HatchView : MonoBehaviour
    {
        void Start()
        {
            Asset.LoadPrefab(transform, "ui_hatch", "game_egg", true);
        }

        void OnEnable()
        {
            EventCenter.Listen("hatch_total_info", OnEvtTotalInfo);
        }

        void OnDisable()
        {
            EventCenter.Ignore("hatch_total_info", OnEvtTotalInfo);
        }

        void OnEvtTotalInfo(params object[] arr)
        {
            if (!Hatch.Instance.isShowWindow)
                return;
            Hatch.Instance.isShowWindow = false;
            UIPopup.Load("ui_hatch", "hatch_main", true);
        }
    }
}
