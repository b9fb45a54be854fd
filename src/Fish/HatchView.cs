using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Game overlay of the egg hatching: puts the egg entry (GameEffectEggDrop: eggs dropped by
    /// bosses fly into it, a tap opens the hatchery) on the table.
    /// </summary>
    public class HatchView : MonoBehaviour
    {
        void Start()
        {
            Asset.LoadPrefab(transform, "ui_hatch", "game_egg", true);
        }
    }
}
