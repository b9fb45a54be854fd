-- The app's main script: LuaClient runs it once the C# classes are bound.
-- FishLua is what C# and the scripts share: LuaUtils sets FishLua.isHW, and LuaUtils.DoFile gives
-- each LuaComponent's script its own table under FishLua.insts.
FishLua = FishLua or {}
FishLua.insts = FishLua.insts or {}
