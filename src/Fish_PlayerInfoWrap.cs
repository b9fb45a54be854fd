/*
 * Exposes Fish.PlayerInfo to Lua scripts through the ToLua binding layer. Register builds the
 * Lua-side class table and binds a constructor, a ChangeData method, a string conversion and one
 * getter/setter pair per field. The method and field callbacks take the PlayerInfo instance from
 * Lua stack index 1 and any incoming value from index 2. Each callback returns the number of
 * results it pushed back onto the stack. Each callback wraps its body in try/catch and hands any
 * exception to toluaL_exception, so failures surface in Lua as errors.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state: all members are static and only Register is public, so the callbacks are
/// reachable only through the delegates Register hands to the Lua state.
/// </summary>
public class Fish_PlayerInfoWrap
{
	/// <summary>
	/// Must run against a LuaState before any script uses Fish.PlayerInfo, since until then Lua has
	/// no class table for the type. Every RegFunction and RegVar call has to sit between BeginClass
	/// and EndClass so it lands in this class's table.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Names System.Object as the base type of the Lua-side class for Fish.PlayerInfo.
		L.BeginClass(typeof(Fish.PlayerInfo), typeof(System.Object), null);
		// Scripts call this with colon syntax, e.g. p:ChangeData(ud), which puts self at stack
		// index 1 and the update at index 2.
		L.RegFunction("ChangeData", ChangeData);
		// Lua reaches the constructor as Fish.PlayerInfo.New(...), the same name that appears in
		// its argument-count error.
		L.RegFunction("New", _CreateFish_PlayerInfo);
		// Lets tostring(p) in Lua use the shared ToLua string conversion instead of a
		// class-specific function.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a field name with a getter and a setter, so reading p.userId runs
		// get_userId and writing p.userId = v runs set_userId.
		L.RegVar("userId", get_userId, set_userId);
		L.RegVar("name", get_name, set_name);
		L.RegVar("gold", get_gold, set_gold);
		L.RegVar("diamond", get_diamond, set_diamond);
		L.RegVar("seatId", get_seatId, set_seatId);
		L.RegVar("level", get_level, set_level);
		L.RegVar("charm", get_charm, set_charm);
		L.RegVar("purl", get_purl, set_purl);
		L.RegVar("sex", get_sex, set_sex);
		L.RegVar("vipLv", get_vipLv, set_vipLv);
		L.RegVar("leftBullet", get_leftBullet, set_leftBullet);
		L.RegVar("score", get_score, set_score);
		L.RegVar("dailyTask", get_dailyTask, set_dailyTask);
		L.RegVar("cannonId", get_cannonId, set_cannonId);
		L.RegVar("cannonLevel", get_cannonLevel, set_cannonLevel);
		// curWeapon and maxWeapon both hold Fish.PlayerInfo.WeaponInfo values and travel as
		// objects rather than numbers.
		L.RegVar("curWeapon", get_curWeapon, set_curWeapon);
		L.RegVar("maxWeapon", get_maxWeapon, set_maxWeapon);
		L.RegVar("lockFishId", get_lockFishId, set_lockFishId);
		L.RegVar("isFury", get_isFury, set_isFury);
		L.RegVar("laserSkillId", get_laserSkillId, set_laserSkillId);
		L.RegVar("isDrill", get_isDrill, set_isDrill);
		L.RegVar("dressWing", get_dressWing, set_dressWing);
		L.RegVar("wingInfo", get_wingInfo, set_wingInfo);
		// dailyTask and rareGunDict expose whole .NET collections: the getters push them with
		// PushSealed and the setters read them back with CheckObject against the exact generic
		// type.
		L.RegVar("rareGunDict", get_rareGunDict, set_rareGunDict);
		L.RegVar("isRobot", get_isRobot, set_isRobot);
		// Must follow the last RegVar so the class table is complete before any other class is
		// registered.
		L.EndClass();
	}

	/// <summary>
	/// Overloads are chosen by argument count alone. Zero arguments call the parameterless
	/// constructor, and one argument must be a Fish.MsgTableInfo.Player. Any other count raises a
	/// Lua error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateFish_PlayerInfo(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// count is the number of values on the stack: New() gives 0 and New(msg) gives 1.
			if (count == 0)
			{
				Fish.PlayerInfo obj = new Fish.PlayerInfo();
				// Returns 1 because exactly one result, the new object, is left on the stack for
				// Lua.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 1)
			{
				// CheckObject rejects an argument of any other type with an error, so New(5) fails
				// here before the constructor runs.
				Fish.MsgTableInfo.Player arg0 = (Fish.MsgTableInfo.Player)ToLua.CheckObject<Fish.MsgTableInfo.Player>(L, 1);
				Fish.PlayerInfo obj = new Fish.PlayerInfo(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// A call such as New(a, b) with two arguments lands here and raises this message.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.PlayerInfo.New");
			}
		}
		catch (Exception e)
		{
			// Turns any exception from either constructor into a Lua error, so the script that
			// called New sees the failure.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards one update object to PlayerInfo.ChangeData. Which fields change is decided inside
	/// that method.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChangeData(IntPtr L)
	{
		try
		{
			// Exactly two stack values are required: the PlayerInfo self and the update. A dot
			// call such as p.ChangeData(ud) supplies only one and fails here.
			ToLua.CheckArgsCount(L, 2);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)ToLua.CheckObject<Fish.PlayerInfo>(L, 1);
			// The update must be a Fish.MsgChg.Ud, or CheckObject raises an error before
			// ChangeData runs.
			Fish.MsgChg.Ud arg0 = (Fish.MsgChg.Ud)ToLua.CheckObject<Fish.MsgChg.Ud>(L, 2);
			obj.ChangeData(arg0);
			// Returns 0: nothing is pushed back, so the Lua call yields no values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Every get_ function follows this pattern: read the instance at index 1, read one field, push
	/// it, and return 1.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_userId(IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to toluaL_exception. If no object
		// was found at index 1, o is still null at that point, which is the case the attached
		// message describes.
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			// A null o casts to a null obj without error, and the failure then comes from the
			// field read on the next line as a NullReferenceException. An object of another type
			// fails here with InvalidCastException instead.
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			long ret = obj.userId;
			// The long fields userId, gold and diamond go through tolua_pushint64 rather than
			// lua_pushinteger.
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index userId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_name(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			string ret = obj.name;
			// name is pushed as a Lua string, and purl below is pushed the same way.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_gold(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			long ret = obj.gold;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gold on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_diamond(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			long ret = obj.diamond;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index diamond on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_seatId(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int ret = obj.seatId;
			// The int fields, such as seatId, level and charm, are pushed with lua_pushinteger and
			// reach Lua as numbers.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index seatId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_level(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int ret = obj.level;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index level on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_charm(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int ret = obj.charm;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index charm on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_purl(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			string ret = obj.purl;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index purl on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_sex(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int ret = obj.sex;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index sex on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_vipLv(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int ret = obj.vipLv;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vipLv on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_leftBullet(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int ret = obj.leftBullet;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index leftBullet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_score(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int ret = obj.score;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index score on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_dailyTask(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			System.Collections.Generic.List<int> ret = obj.dailyTask;
			// dailyTask is a List<int> pushed whole with PushSealed, not element by element.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dailyTask on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_cannonId(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int ret = obj.cannonId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cannonId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_cannonLevel(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int ret = obj.cannonLevel;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cannonLevel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_curWeapon(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			Fish.PlayerInfo.WeaponInfo ret = obj.curWeapon;
			// Lua receives curWeapon as a WeaponInfo object pushed with PushObject. maxWeapon
			// below is pushed the same way.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curWeapon on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_maxWeapon(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			Fish.PlayerInfo.WeaponInfo ret = obj.maxWeapon;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index maxWeapon on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_lockFishId(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int ret = obj.lockFishId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lockFishId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isFury(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			bool ret = obj.isFury;
			// The bool fields isFury, isDrill and isRobot are pushed as Lua booleans.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isFury on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_laserSkillId(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int ret = obj.laserSkillId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index laserSkillId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isDrill(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			bool ret = obj.isDrill;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isDrill on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_dressWing(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int ret = obj.dressWing;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dressWing on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_wingInfo(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			Fish.MsgTableInfo.Player.WingInfo ret = obj.wingInfo;
			// The type of wingInfo is nested in Fish.MsgTableInfo.Player, the same message type
			// the one-argument constructor accepts.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index wingInfo on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_rareGunDict(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			System.Collections.Generic.Dictionary<string,int> ret = obj.rareGunDict;
			// The Dictionary<string,int> is pushed whole with PushSealed. set_rareGunDict reads it
			// back with the non-generic CheckObject overload.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rareGunDict on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isRobot(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			bool ret = obj.isRobot;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isRobot on a nil value");
		}
	}

	/// <summary>
	/// Every set_ function follows this pattern: self at index 1 and the new value at index 2. It
	/// assigns the field and returns 0 because it pushes nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_userId(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			// The long setters (userId, gold, diamond) read with tolua_checkint64, which mirrors
			// the int64 push in their getters.
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.userId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index userId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_name(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			// The check runs before the assignment, so a value that CheckString rejects leaves
			// name unchanged.
			string arg0 = ToLua.CheckString(L, 2);
			obj.name = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_gold(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.gold = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gold on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_diamond(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.diamond = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index diamond on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_seatId(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			// luaL_checknumber yields a double, and the cast truncates toward zero: p.seatId = 3.7
			// stores 3 and p.seatId = -2.5 stores -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.seatId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index seatId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_level(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			// Uses the same truncating conversion as seatId. No range check happens here, so any
			// value that converts is stored as is.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.level = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index level on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_charm(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.charm = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index charm on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_purl(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.purl = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index purl on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_sex(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.sex = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index sex on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_vipLv(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.vipLv = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vipLv on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_leftBullet(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			// leftBullet stores whatever the cast produces, so assigning -1 from Lua stores -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.leftBullet = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index leftBullet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_score(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.score = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index score on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_dailyTask(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			// The non-generic CheckObject matches the value at index 2 against List<int>, and
			// dailyTask is then replaced by the object found there.
			System.Collections.Generic.List<int> arg0 = (System.Collections.Generic.List<int>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<int>));
			obj.dailyTask = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dailyTask on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_cannonId(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.cannonId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cannonId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_cannonLevel(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.cannonLevel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cannonLevel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_curWeapon(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			// Only a WeaponInfo passes CheckObject. Setting curWeapon does not touch maxWeapon, so
			// any relation between the two is left to the caller.
			Fish.PlayerInfo.WeaponInfo arg0 = (Fish.PlayerInfo.WeaponInfo)ToLua.CheckObject<Fish.PlayerInfo.WeaponInfo>(L, 2);
			obj.curWeapon = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curWeapon on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_maxWeapon(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			Fish.PlayerInfo.WeaponInfo arg0 = (Fish.PlayerInfo.WeaponInfo)ToLua.CheckObject<Fish.PlayerInfo.WeaponInfo>(L, 2);
			obj.maxWeapon = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index maxWeapon on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_lockFishId(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.lockFishId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lockFishId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isFury(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			// The bool setters read index 2 with luaL_checkboolean before assigning, so a rejected
			// value leaves the field as it was.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isFury = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isFury on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_laserSkillId(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.laserSkillId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index laserSkillId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isDrill(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isDrill = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isDrill on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_dressWing(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			// dressWing uses the same truncating double-to-int conversion as the other int
			// setters, so 2.9 stores 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.dressWing = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dressWing on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_wingInfo(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			// Expects the same WingInfo type the getter pushes, so a value read with p.wingInfo
			// can be assigned back unchanged.
			Fish.MsgTableInfo.Player.WingInfo arg0 = (Fish.MsgTableInfo.Player.WingInfo)ToLua.CheckObject<Fish.MsgTableInfo.Player.WingInfo>(L, 2);
			obj.wingInfo = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index wingInfo on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_rareGunDict(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			// The value must match Dictionary<string,int> as CheckObject checks it, and the
			// dictionary found at index 2 replaces the field.
			System.Collections.Generic.Dictionary<string,int> arg0 = (System.Collections.Generic.Dictionary<string,int>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<string,int>));
			obj.rareGunDict = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rareGunDict on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isRobot(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PlayerInfo obj = (Fish.PlayerInfo)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isRobot = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// Like every accessor, the catch reports with its own field name, so a Lua error
			// points at the field whose access failed.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isRobot on a nil value");
		}
	}
}
