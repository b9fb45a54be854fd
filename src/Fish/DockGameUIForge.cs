namespace Fish
{
    /// <summary>
    /// Weapon forge button: shown from weapon 2136, where forging takes over from unlocking; a
    /// press opens the forge (in a room it forges with weapon_forge_fish).
    /// </summary>
    public class DockGameUIForge : DockGameUIButton
    {
        public const int forgeWeaponId = 2136;

        public DockGameUIForge() : base("ui_dock", "btnForge", Position.Bottom, 2, false) { }

        /// <summary>Opens the equip window on its forge tab, as the lobby's gun button does.</summary>
        protected override void OnClick()
        {
            Equip.showForge = true;
            NetSender.SendFishMsg("game", "get_new_battery_upgarde_info");
        }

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
