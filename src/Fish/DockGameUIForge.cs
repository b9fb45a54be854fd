namespace Fish
{
    /// <summary>
    /// Weapon forge button: shown from weapon 2136, where forging takes over from unlocking.
    /// </summary>
    public class DockGameUIForge : Dock
    {
        public const int forgeWeaponId = 2136;

        public DockGameUIForge() : base("ui_dock", "btnForge", Position.Bottom, 2, false) { }

        void Start()
        {
            Refresh();
            EventCenter.Listen("weapon_upgrade", OnEventWeaponUpgrade);
        }

        void OnDestroy()
        {
            EventCenter.Ignore("weapon_upgrade", OnEventWeaponUpgrade);
        }

        void OnEventWeaponUpgrade(object[] arr)
        {
            if (System.Convert.ToInt32(arr[0]) == Game.seatId)
                Refresh();
        }

        void Refresh()
        {
            if (Me.weaponId >= forgeWeaponId && !visible)
                Show();
        }
    }
}
