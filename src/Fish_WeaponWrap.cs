/*
 * Exposes Fish.Weapon to Lua through the tolua LuaInterface binding. Register builds the Lua class
 * table once, and Lua later calls the static callbacks. Each callback reads its arguments from the
 * Lua stack, calls the matching C# member, pushes any result and returns how many values it left
 * for Lua. Static members (allGunList, rareGunLists, rareGunDict, inst, Inst) are read and written
 * without an instance. Instance fields take the Weapon from stack slot 1. Every callback catches
 * exceptions and turns them into Lua errors with toluaL_exception, so no managed exception escapes
 * into the native Lua caller.
 */
using System;
using LuaInterface;

public class Fish_WeaponWrap
{
	/// <summary>
	/// BeginClass opens the class table for Fish.Weapon with object as its base, and every
	/// RegFunction and RegVar up to EndClass is added to that table. A RegVar pairs a getter with a
	/// setter callback.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(global::Fish.Weapon), typeof(object), null);
		L.RegFunction("SetWeaponData", new LuaCSFunction(Fish_WeaponWrap.SetWeaponData));
		L.RegFunction("IsUnlocked", new LuaCSFunction(Fish_WeaponWrap.IsUnlocked));
		L.RegFunction("UpdateWeaponCrgLevel", new LuaCSFunction(Fish_WeaponWrap.UpdateWeaponCrgLevel));
		L.RegFunction("ChangeWeaponCrgLevel", new LuaCSFunction(Fish_WeaponWrap.ChangeWeaponCrgLevel));
		L.RegFunction("ChangeWeaponCrg", new LuaCSFunction(Fish_WeaponWrap.ChangeWeaponCrg));
		L.RegFunction("GetWeaponCrg", new LuaCSFunction(Fish_WeaponWrap.GetWeaponCrg));
		// Lua builds a Weapon with Fish.Weapon.New(), which is routed to _CreateFish_Weapon.
		L.RegFunction("New", new LuaCSFunction(Fish_WeaponWrap._CreateFish_Weapon));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("allGunList", new LuaCSFunction(Fish_WeaponWrap.get_allGunList), new LuaCSFunction(Fish_WeaponWrap.set_allGunList));
		L.RegVar("unlockGunList", new LuaCSFunction(Fish_WeaponWrap.get_unlockGunList), new LuaCSFunction(Fish_WeaponWrap.set_unlockGunList));
		L.RegVar("gunCrgId", new LuaCSFunction(Fish_WeaponWrap.get_gunCrgId), new LuaCSFunction(Fish_WeaponWrap.set_gunCrgId));
		L.RegVar("gunLevel", new LuaCSFunction(Fish_WeaponWrap.get_gunLevel), new LuaCSFunction(Fish_WeaponWrap.set_gunLevel));
		L.RegVar("rareGunLists", new LuaCSFunction(Fish_WeaponWrap.get_rareGunLists), new LuaCSFunction(Fish_WeaponWrap.set_rareGunLists));
		L.RegVar("rareGunDict", new LuaCSFunction(Fish_WeaponWrap.get_rareGunDict), new LuaCSFunction(Fish_WeaponWrap.set_rareGunDict));
		L.RegVar("isShowForgeGuide", new LuaCSFunction(Fish_WeaponWrap.get_isShowForgeGuide), new LuaCSFunction(Fish_WeaponWrap.set_isShowForgeGuide));
		L.RegVar("inst", new LuaCSFunction(Fish_WeaponWrap.get_inst), new LuaCSFunction(Fish_WeaponWrap.set_inst));
		// A null setter makes Inst read-only from Lua, while the separate inst field can still be
		// assigned.
		L.RegVar("Inst", new LuaCSFunction(Fish_WeaponWrap.get_Inst), null);
		L.EndClass();
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute lets native Lua call this static method back under AOT
	/// compilation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateFish_Weapon(IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop gives the number of arguments. Only an empty call constructs, so
			// Fish.Weapon.New(5) has a top of 1 and ends in the error below.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				Fish.Weapon o = new Fish.Weapon();
				ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.Weapon.New");
			}
		}
		catch (Exception e)
		{
			// The exception is reported as a Lua error, and its result becomes the return value of
			// this callback.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetWeaponData(IntPtr L)
	{
		int result;
		try
		{
			// Two slots are required: the Weapon itself and the message. A colon call such as
			// weapon:SetWeaponData(msg) supplies both.
			ToLua.CheckArgsCount(L, 2);
			Fish.Weapon weapon = (Fish.Weapon)ToLua.CheckObject<Fish.Weapon>(L, 1);
			Fish.MsgGameData msgGameData = (Fish.MsgGameData)ToLua.CheckObject<Fish.MsgGameData>(L, 2);
			weapon.SetWeaponData(msgGameData);
			// Returning 0 tells Lua that this call produces no values.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsUnlocked(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.Weapon weapon = (Fish.Weapon)ToLua.CheckObject<Fish.Weapon>(L, 1);
			// luaL_checknumber returns a double, and the int cast truncates toward zero, so a Lua
			// value of 2.7 reaches IsUnlocked as 2.
			int gunType = (int)LuaDLL.luaL_checknumber(L, 2);
			bool flag = weapon.IsUnlocked(gunType);
			LuaDLL.lua_pushboolean(L, flag);
			// One value, the boolean pushed above, is returned to Lua.
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdateWeaponCrgLevel(IntPtr L)
	{
		int result;
		try
		{
			// Three slots are required: the instance, then the type and the index, both truncated
			// to int.
			ToLua.CheckArgsCount(L, 3);
			Fish.Weapon weapon = (Fish.Weapon)ToLua.CheckObject<Fish.Weapon>(L, 1);
			int type = (int)LuaDLL.luaL_checknumber(L, 2);
			int index = (int)LuaDLL.luaL_checknumber(L, 3);
			weapon.UpdateWeaponCrgLevel(type, index);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeWeaponCrgLevel(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Fish.Weapon weapon = (Fish.Weapon)ToLua.CheckObject<Fish.Weapon>(L, 1);
			// The two numbers are passed on in stack order, slot 2 first and slot 3 second.
			int delta = (int)LuaDLL.luaL_checknumber(L, 2);
			int crgId = (int)LuaDLL.luaL_checknumber(L, 3);
			weapon.ChangeWeaponCrgLevel(delta, crgId);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeWeaponCrg(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.Weapon weapon = (Fish.Weapon)ToLua.CheckObject<Fish.Weapon>(L, 1);
			int crgId = (int)LuaDLL.luaL_checknumber(L, 2);
			weapon.ChangeWeaponCrg(crgId);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetWeaponCrg(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.Weapon weapon = (Fish.Weapon)ToLua.CheckObject<Fish.Weapon>(L, 1);
			int type = (int)LuaDLL.luaL_checknumber(L, 2);
			Fish.MsgWeaponCrg weaponCrg = weapon.GetWeaponCrg(type);
			// The returned MsgWeaponCrg goes back to Lua as a wrapped object, and this call
			// returns one value.
			ToLua.PushObject(L, weaponCrg);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_allGunList(IntPtr L)
	{
		int result;
		try
		{
			// allGunList is static, so this getter ignores the stack and pushes the shared list
			// object itself.
			ToLua.PushSealed<global::System.Collections.Generic.List<int>>(L, global::Fish.Weapon.allGunList);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_unlockGunList(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// ToObject does not check the type. If slot 1 is nil or not a Weapon, the cast or
			// field access throws, and the catch passes obj with an "attempt to index" message.
			obj = ToLua.ToObject(L, 1);
			global::System.Collections.Generic.List<Fish.MsgWeaponCrg> unlockGunList = ((Fish.Weapon)obj).unlockGunList;
			ToLua.PushSealed<global::System.Collections.Generic.List<Fish.MsgWeaponCrg>>(L, unlockGunList);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index unlockGunList on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_gunCrgId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int gunCrgId = ((Fish.Weapon)obj).gunCrgId;
			// The int field is pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, gunCrgId);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index gunCrgId on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_gunLevel(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int gunLevel = ((Fish.Weapon)obj).gunLevel;
			LuaDLL.lua_pushinteger(L, gunLevel);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index gunLevel on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rareGunLists(IntPtr L)
	{
		int result;
		try
		{
			ToLua.PushSealed<global::System.Collections.Generic.List<int>>(L, global::Fish.Weapon.rareGunLists);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rareGunDict(IntPtr L)
	{
		int result;
		try
		{
			// The dictionary is pushed as a C# object, so Lua code changes it through its methods
			// rather than as a Lua table.
			ToLua.PushSealed<global::System.Collections.Generic.Dictionary<string, int>>(L, global::Fish.Weapon.rareGunDict);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isShowForgeGuide(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool isShowForgeGuide = ((Fish.Weapon)obj).isShowForgeGuide;
			LuaDLL.lua_pushboolean(L, isShowForgeGuide);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isShowForgeGuide on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_inst(IntPtr L)
	{
		int result;
		try
		{
			// This reads the inst field directly, while get_Inst reads the Inst member. The two
			// are separate members and are exposed separately.
			ToLua.PushObject(L, global::Fish.Weapon.inst);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Inst(IntPtr L)
	{
		int result;
		try
		{
			ToLua.PushObject(L, global::Fish.Weapon.Inst);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_allGunList(IntPtr L)
	{
		int result;
		try
		{
			// Static setters take the new value from slot 2, because Lua passes the class table in
			// slot 1 and the value second. Slot 1 is ignored here.
			global::Fish.Weapon.allGunList = (global::System.Collections.Generic.List<int>)ToLua.CheckObject(L, 2, typeof(global::System.Collections.Generic.List<int>));
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_unlockGunList(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Weapon weapon = (Fish.Weapon)obj;
			// CheckObject checks that slot 2 holds a List of MsgWeaponCrg before the list replaces
			// the field on this instance.
			weapon.unlockGunList = (global::System.Collections.Generic.List<Fish.MsgWeaponCrg>)ToLua.CheckObject(L, 2, typeof(global::System.Collections.Generic.List<Fish.MsgWeaponCrg>));
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index unlockGunList on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_gunCrgId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Weapon weapon = (Fish.Weapon)obj;
			// The number is truncated to int as in the method wrappers, so assigning 3.9 stores 3.
			int gunCrgId = (int)LuaDLL.luaL_checknumber(L, 2);
			weapon.gunCrgId = gunCrgId;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index gunCrgId on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_gunLevel(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Weapon weapon = (Fish.Weapon)obj;
			int gunLevel = (int)LuaDLL.luaL_checknumber(L, 2);
			weapon.gunLevel = gunLevel;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index gunLevel on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_rareGunLists(IntPtr L)
	{
		int result;
		try
		{
			global::Fish.Weapon.rareGunLists = (global::System.Collections.Generic.List<int>)ToLua.CheckObject(L, 2, typeof(global::System.Collections.Generic.List<int>));
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_rareGunDict(IntPtr L)
	{
		int result;
		try
		{
			global::Fish.Weapon.rareGunDict = (global::System.Collections.Generic.Dictionary<string, int>)ToLua.CheckObject(L, 2, typeof(global::System.Collections.Generic.Dictionary<string, int>));
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isShowForgeGuide(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Weapon weapon = (Fish.Weapon)obj;
			// luaL_checkboolean reads slot 2 as the new flag value.
			bool isShowForgeGuide = LuaDLL.luaL_checkboolean(L, 2);
			weapon.isShowForgeGuide = isShowForgeGuide;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isShowForgeGuide on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_inst(IntPtr L)
	{
		int result;
		try
		{
			// Assigning inst from Lua replaces the shared object that get_inst later returns.
			global::Fish.Weapon.inst = (Fish.Weapon)ToLua.CheckObject<Fish.Weapon>(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
