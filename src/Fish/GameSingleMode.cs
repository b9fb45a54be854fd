namespace Fish
{
    /// <summary>
    /// Builds the single-player guide table for Game.InitSingleMode: the local player alone at
    /// seat 1 with their own gold and weapon.
    /// </summary>
    public static class GameSingleMode
    {
        public static void Init()
        {
            Game.fireCount = 0;
        }

        public static FishManagerSingleMode InitFishManagerSingleMode()
        {
            return new FishManagerSingleMode();
        }

        public static Players InitPlayer()
        {
            PlayerInfo me = new PlayerInfo();
            me.userId = Me.userId;
            me.name = Me.name;
            me.gold = Me.HandlerGetGold();
            me.diamond = Me.HandlerGetDiamond();
            me.level = Me.level;
            me.vipLv = Me.vipLevel;
            me.seatId = Game.seatId;
            me.cannonId = Weapon.inst.gunCrgId;
            me.cannonLevel = Weapon.inst.gunLevel;
            me.curWeapon = new PlayerInfo.WeaponInfo(Me.weaponId);
            me.maxWeapon = new PlayerInfo.WeaponInfo(Me.weaponId);
            return new Players(new PlayerInfo[] { me });
        }
    }
}
