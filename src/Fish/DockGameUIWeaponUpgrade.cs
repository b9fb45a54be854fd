namespace Fish
{
    /// <summary>
    /// Weapon unlock button: shown while the local player's best weapon has a next one to unlock.
    /// </summary>
    public class DockGameUIWeaponUpgrade : Dock
    {
        public DockGameUIWeaponUpgrade() : base("ui_dock", "btnWeaponUpgrade", Position.Bottom, 1, false) { }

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
            PlayerInfo me = Game.players != null ? Game.players.me : null;
            if (me != null && me.maxWeapon.unlock_weaponId != 0)
                Show();
            else if (visible)
                Hide();
        }
    }
}
