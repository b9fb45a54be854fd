using LuaInterface;

/// <summary>
/// Registers every C# class bound to Lua (ToLua's generated binder). Classes go in the module tables
/// their namespaces name; a nested class goes in its outer class's table (Fish.RoomList.RoomInfo).
/// LuaClient calls Bind when it creates the Lua state.
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        L.BeginModule(null);
        L.BeginModule("Fish");
        Fish_HandlerPlayerPropertyWrap.Register(L);
        Fish_GameRedDotWrap.Register(L);
        Fish_GameRewardWrap.Register(L);
        Fish_GameSoundWrap.Register(L);
        Fish_MessageTipWrap.Register(L);
        Fish_PlayerInfoWrap.Register(L);
        Fish_PlayersWrap.Register(L);
        Fish_ResWrap.Register(L);
        Fish_RoomListWrap.Register(L);
        Fish_WindowBaseWrap.Register(L);
        Fish_ShopWrap.Register(L);
        Fish_WeaponWrap.Register(L);
        Fish_WingWrap.Register(L);
        L.BeginModule("Config");
        Fish_Config_CannonWrap.Register(L);
        Fish_Config_DailyQuestWrap.Register(L);
        Fish_Config_ForgeWrap.Register(L);
        Fish_Config_ItemWrap.Register(L);
        Fish_Config_WeaponWrap.Register(L);
        L.EndModule();
        L.BeginModule("PlayerInfo");
        Fish_PlayerInfo_WeaponInfoWrap.Register(L);
        L.EndModule();
        L.BeginModule("RoomList");
        Fish_RoomList_RoomInfoWrap.Register(L);
        L.EndModule();
        L.EndModule();
        L.BeginModule("FmodSound");
        FmodSound_FmodSoundStudioEmitterWrap.Register(L);
        L.EndModule();
        L.EndModule();
    }
}
