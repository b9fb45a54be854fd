using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Game overlay that announces the weapon forge when the local player's weapon upgrade
    /// reaches the forge weapon (2136).
    /// </summary>
    public class GameUIForgeView : MonoBehaviour
    {
        void OnEnable()
        {
            EventCenter.Listen("weapon_upgrade", OnEventWeaponUpgrade);
        }

        void OnDisable()
        {
            EventCenter.Ignore("weapon_upgrade", OnEventWeaponUpgrade);
        }

        /// <summary>
        /// Payload: seat, weapon id, gold won.
        /// </summary>
        void OnEventWeaponUpgrade(object[] arr)
        {
            if (System.Convert.ToInt32(arr[0]) != Game.seatId || (int)arr[1] != DockGameUIForge.forgeWeaponId)
                return;
            GameObject tip = Asset.LoadPrefab(transform, "ui_game", "forge_open", true);
            if (tip != null)
                Destroy(tip, 3f);
        }
    }
}
