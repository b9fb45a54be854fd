using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Watches the free guide on the game dock: when a module unlocks, "evt_show_free_guide"
    /// (module name) lets its dock show itself.
    /// </summary>
    public class FreeGuideHintMgr : MonoBehaviour
    {
        void Update()
        {
            foreach (var name in FreeGuideMgr.inst.CheckNewUnlocks())
            {
                EventCenter.Trigger("evt_show_free_guide", name);
            }
        }
    }
}
