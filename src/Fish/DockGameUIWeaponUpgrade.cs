/*
 * Shows the unlock button while the local player's maxWeapon names a next weapon, meaning
 * unlock_weaponId is not 0. A press checks the diamond balance against unlock_spendDmd before
 * sending the upgrade. Each "weapon_upgrade" event for the local seat rechecks whether the button
 * should show.
 */
namespace Fish
{
    /// <summary>
    /// Weapon unlock button: shown while the local player's best weapon has a next one to unlock;
    /// a press unlocks it for diamonds (gup).
    /// </summary>
    public class DockGameUIWeaponUpgrade : DockGameUIButton
    {
        public DockGameUIWeaponUpgrade() : base("btnWeaponUpgrade", Position.Bottom, 1, false) { }

        protected override void OnClick()
        {
            PlayerInfo me = Game.players != null ? Game.players.me : null;
            if (me == null || me.maxWeapon.unlock_weaponId == 0)
                return;
            // With too few diamonds, only a tip is shown and nothing is sent.
            if (HandlerPlayerProperty.inst.diamond < me.maxWeapon.unlock_spendDmd)
            {
                MessageTip2.Inst.Show(Config.Str("string_zuanshibuzu"), MessageTip2.MessageTypes.skill);
                return;
            }
            NetSender.WeaponUpgrade();
        }

        void Start()
        {
            Refresh();
            // Listening starts in Start and stops in OnDestroy, so upgrades are still tracked
            // while the button is disabled.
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
