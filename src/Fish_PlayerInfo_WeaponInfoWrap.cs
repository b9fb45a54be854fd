/// <summary>
/// Exposes Fish.PlayerInfo.WeaponInfo to Lua scripts through the ToLua binding layer. Register must
/// run against a LuaState before scripts can use the type. It binds the Lua names New, Change,
/// __tostring and ten field names to the static callbacks below. Each callback receives the raw Lua
/// state, reads its arguments from fixed stack slots, converts Lua numbers to the C# field types,
/// and returns how many values it pushed back. Exceptions inside a callback are caught and turned
/// into a Lua error instead of propagating through the native call.
/// </summary>
public class Fish_PlayerInfo_WeaponInfoWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar call between BeginClass and EndClass attaches to this
		// type's Lua table. The second BeginClass argument makes System.Object the Lua-side base
		// type.
		L.BeginClass(typeof(Fish.PlayerInfo.WeaponInfo), typeof(System.Object), null);
		L.RegFunction("Change", new LuaInterface.LuaCSFunction(Change));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateFish_PlayerInfo_WeaponInfo));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// minWeaponId and maxWeaponId map to static fields of WeaponInfo. Their getters and
		// setters never read an object from the stack and touch one value shared by every
		// WeaponInfo. The other eight names map to per-instance fields.
		L.RegVar("minWeaponId", new LuaInterface.LuaCSFunction(get_minWeaponId), new LuaInterface.LuaCSFunction(set_minWeaponId));
		L.RegVar("maxWeaponId", new LuaInterface.LuaCSFunction(get_maxWeaponId), new LuaInterface.LuaCSFunction(set_maxWeaponId));
		L.RegVar("weaponId", new LuaInterface.LuaCSFunction(get_weaponId), new LuaInterface.LuaCSFunction(set_weaponId));
		L.RegVar("multiple", new LuaInterface.LuaCSFunction(get_multiple), new LuaInterface.LuaCSFunction(set_multiple));
		L.RegVar("costGold", new LuaInterface.LuaCSFunction(get_costGold), new LuaInterface.LuaCSFunction(set_costGold));
		L.RegVar("interval", new LuaInterface.LuaCSFunction(get_interval), new LuaInterface.LuaCSFunction(set_interval));
		L.RegVar("unlock_weaponId", new LuaInterface.LuaCSFunction(get_unlock_weaponId), new LuaInterface.LuaCSFunction(set_unlock_weaponId));
		L.RegVar("unlock_multiple", new LuaInterface.LuaCSFunction(get_unlock_multiple), new LuaInterface.LuaCSFunction(set_unlock_multiple));
		L.RegVar("unlock_spendDmd", new LuaInterface.LuaCSFunction(get_unlock_spendDmd), new LuaInterface.LuaCSFunction(set_unlock_spendDmd));
		L.RegVar("unlock_recvGold", new LuaInterface.LuaCSFunction(get_unlock_recvGold), new LuaInterface.LuaCSFunction(set_unlock_recvGold));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the method be handed to native Lua as a function pointer under
	/// ahead-of-time compilation. Every callback here carries it and returns the count of values it
	/// pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateFish_PlayerInfo_WeaponInfo(System.IntPtr L)
	{
		try
		{
			// Only a one-argument call, New(id), is accepted. Any other argument count falls
			// through to luaL_throw with the fixed message.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				// luaL_checknumber rejects a non-number and otherwise yields a double. The cast
				// drops any fraction toward zero, so New(3.9) constructs with 3 and New(-1.5) with
				// -1.
				System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
				Fish.PlayerInfo.WeaponInfo obj = new Fish.PlayerInfo.WeaponInfo(arg0);
				// Returning 1 tells Lua that the pushed object is the single result.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.PlayerInfo.WeaponInfo.New");
			}
		}
		catch (System.Exception e)
		{
			// Any C# exception, including one from the WeaponInfo constructor, is reported as a
			// Lua error here rather than leaving the callback.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Change(System.IntPtr L)
	{
		try
		{
			// Two stack values are required because obj:Change(id) passes the object as the first
			// argument. Calling obj.Change(id) with a dot supplies only one value and fails this
			// check.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckObject validates that slot 1 holds a WeaponInfo before the method is called on
			// it.
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)LuaInterface.ToLua.CheckObject<Fish.PlayerInfo.WeaponInfo>(L, 1);
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Change(arg0);
			// Change produces no Lua result, hence 0. The id is truncated the same way as in New.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_minWeaponId(System.IntPtr L)
	{
		try
		{
			// The value is read from the static field and pushed as a Lua integer, with no object
			// taken from the stack.
			LuaInterface.LuaDLL.lua_pushinteger(L, Fish.PlayerInfo.WeaponInfo.minWeaponId);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_maxWeaponId(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushinteger(L, Fish.PlayerInfo.WeaponInfo.maxWeaponId);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_weaponId(System.IntPtr L)
	{
		// o is declared outside the try so the catch can hand toluaL_exception whatever slot 1
		// held, possibly null, together with a nil-index message.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			// If slot 1 held nil, o is null and the cast succeeds, but this field read then throws
			// into the catch below. A non-WeaponInfo object fails earlier, at the cast.
			System.Int32 ret = obj.weaponId;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index weaponId on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_multiple(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			System.Int32 ret = obj.multiple;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index multiple on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_costGold(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			System.Int32 ret = obj.costGold;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index costGold on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_interval(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			// interval is a float, so it goes out through lua_pushnumber rather than the
			// lua_pushinteger used for the other fields.
			System.Single ret = obj.interval;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index interval on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_unlock_weaponId(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			System.Int32 ret = obj.unlock_weaponId;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index unlock_weaponId on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_unlock_multiple(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			System.Int32 ret = obj.unlock_multiple;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index unlock_multiple on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_unlock_spendDmd(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			System.Int32 ret = obj.unlock_spendDmd;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index unlock_spendDmd on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_unlock_recvGold(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			System.Int32 ret = obj.unlock_recvGold;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index unlock_recvGold on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_minWeaponId(System.IntPtr L)
	{
		try
		{
			// The new value comes from slot 2, and slot 1 is never inspected. The assignment
			// therefore changes the shared static for all WeaponInfo objects, with fractions
			// truncated as in New.
			Fish.PlayerInfo.WeaponInfo.minWeaponId = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_maxWeaponId(System.IntPtr L)
	{
		try
		{
			Fish.PlayerInfo.WeaponInfo.maxWeaponId = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_weaponId(System.IntPtr L)
	{
		object o = null;

		try
		{
			// Instance setters take the target object from slot 1 and the new value from slot 2,
			// and push nothing back.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			// A non-number in slot 2 fails here, before the assignment, so weaponId keeps its old
			// value.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.weaponId = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index weaponId on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_multiple(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.multiple = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index multiple on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_costGold(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.costGold = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index costGold on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_interval(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			// The Lua number arrives as a double and is narrowed to float. A value such as 0.1 is
			// stored as the nearest float and may read back through get_interval slightly
			// different.
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.interval = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index interval on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_unlock_weaponId(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.unlock_weaponId = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index unlock_weaponId on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_unlock_multiple(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.unlock_multiple = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index unlock_multiple on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_unlock_spendDmd(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.unlock_spendDmd = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index unlock_spendDmd on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_unlock_recvGold(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.PlayerInfo.WeaponInfo obj = (Fish.PlayerInfo.WeaponInfo)o;
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// If slot 1 held nil, obj is null and this assignment throws. The catch then reports
			// the failure with the unlock_recvGold message.
			obj.unlock_recvGold = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index unlock_recvGold on a nil value");
		}
	}
}
