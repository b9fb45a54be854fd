using System;
using LuaInterface;

/// <summary>
/// Exposes Fish.Wing to Lua. Register builds the class table, and each static callback below reads
/// its arguments from the Lua stack, calls the matching Wing member, and returns how many values it
/// pushed back.
/// </summary>
public class Fish_WingWrap
{
	public static void Register(LuaState L)
	{
		// Attaches everything registered up to EndClass to a Lua class for Fish.Wing, with
		// System.Object as its base, so EndClass must close this class before another is begun.
		L.BeginClass(typeof(Fish.Wing), typeof(System.Object));
		L.RegFunction("SetAvailableWingIds", new LuaCSFunction(SetAvailableWingIds));
		L.RegFunction("InitWingsInfo", new LuaCSFunction(InitWingsInfo));
		L.RegFunction("SetWingState", new LuaCSFunction(SetWingState));
		L.RegFunction("GetAllWingIds", new LuaCSFunction(GetAllWingIds));
		L.RegFunction("SetWingDress", new LuaCSFunction(SetWingDress));
		L.RegFunction("SetDressWingId", new LuaCSFunction(SetDressWingId));
		L.RegFunction("InEffect", new LuaCSFunction(InEffect));
		L.RegFunction("GetLeftTime", new LuaCSFunction(GetLeftTime));
		L.RegFunction("GetWing", new LuaCSFunction(GetWing));
		L.RegFunction("GetWingState", new LuaCSFunction(GetWingState));
		L.RegFunction("GetWingScale", new LuaCSFunction(GetWingScale));
		// Lua builds instances through New, which maps to the constructor wrapper below.
		L.RegFunction("New", new LuaCSFunction(_CreateFish_Wing));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// RegVar pairs a getter with a setter. Because inst is static on Fish.Wing, its getter and
		// setter never read a receiver instance from slot 1.
		L.RegVar("inst", new LuaCSFunction(get_inst), new LuaCSFunction(set_inst));
		L.RegVar("maxWingId", new LuaCSFunction(get_maxWingId), new LuaCSFunction(set_maxWingId));
		L.RegVar("dressedWingId", new LuaCSFunction(get_dressedWingId), new LuaCSFunction(set_dressedWingId));
		// These five pass null as the setter, so Lua can read them but has no registered way to
		// assign them.
		L.RegVar("prolong", new LuaCSFunction(get_prolong), null);
		L.RegVar("immune", new LuaCSFunction(get_immune), null);
		L.RegVar("speedUp", new LuaCSFunction(get_speedUp), null);
		L.RegVar("autoLock", new LuaCSFunction(get_autoLock), null);
		L.RegVar("furyUp", new LuaCSFunction(get_furyUp), null);
		L.EndClass();
	}

	/// <summary>
	/// Marks the method as a callback entered from native Lua code, which is how every function
	/// here is invoked.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFish_Wing(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments passed. Only zero is accepted, so New(x)
			// with any argument raises a Lua error instead of building an object.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Fish.Wing obj = new Fish.Wing();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.Wing.New");
			}
		}
		catch (Exception e)
		{
			// Turns any managed exception into a Lua error here, so the exception does not cross
			// the native boundary.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAvailableWingIds(IntPtr L)
	{
		try
		{
			// Calls use colon syntax, so slot 1 is the Wing instance and slot 2 is the list. The
			// count includes self, and any other count raises a Lua error before anything runs.
			ToLua.CheckArgsCount(L, 2);
			Fish.Wing obj = (Fish.Wing)ToLua.CheckObject<Fish.Wing>(L, 1);
			// Checks the second slot against List<int> before the cast. A value of another type
			// raises a Lua error, so SetAvailableWingIds is not reached.
			System.Collections.Generic.List<int> arg0 = (System.Collections.Generic.List<int>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<int>));
			obj.SetAvailableWingIds(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitWingsInfo(IntPtr L)
	{
		try
		{
			// Expects three slots in this order: self, a Dictionary<int, long> and a
			// Dictionary<int, int>. This order matches the order of InitWingsInfo's parameters.
			ToLua.CheckArgsCount(L, 3);
			Fish.Wing obj = (Fish.Wing)ToLua.CheckObject<Fish.Wing>(L, 1);
			System.Collections.Generic.Dictionary<int, long> arg0 = (System.Collections.Generic.Dictionary<int, long>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<int, long>));
			System.Collections.Generic.Dictionary<int, int> arg1 = (System.Collections.Generic.Dictionary<int, int>)ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.Dictionary<int, int>));
			obj.InitWingsInfo(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetWingState(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Fish.Wing obj = (Fish.Wing)ToLua.CheckObject<Fish.Wing>(L, 1);
			// luaL_checknumber raises a Lua error for a non-number. Otherwise it returns a double
			// that the cast truncates toward zero, so 2.9 from Lua arrives as 2 and -2.9 arrives
			// as -2.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			obj.SetWingState(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAllWingIds(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Fish.Wing obj = (Fish.Wing)ToLua.CheckObject<Fish.Wing>(L, 1);
			System.Collections.Generic.List<int> o = obj.GetAllWingIds();
			// Pushes the list as a C# object rather than building a Lua table. The return of 1
			// tells Lua that one result is on the stack.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetWingDress(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.Wing obj = (Fish.Wing)ToLua.CheckObject<Fish.Wing>(L, 1);
			// Type-checks the message argument against Fish.MsgWingDress. A value of any other
			// type becomes a Lua error before SetWingDress is called.
			Fish.MsgWingDress arg0 = (Fish.MsgWingDress)ToLua.CheckObject<Fish.MsgWingDress>(L, 2);
			obj.SetWingDress(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDressWingId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.Wing obj = (Fish.Wing)ToLua.CheckObject<Fish.Wing>(L, 1);
			// Accepts Fish.MsgGameData here, not the MsgWingDress used by SetWingDress. Swapping
			// the two message objects from Lua fails the type check.
			Fish.MsgGameData arg0 = (Fish.MsgGameData)ToLua.CheckObject<Fish.MsgGameData>(L, 2);
			obj.SetDressWingId(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.Wing obj = (Fish.Wing)ToLua.CheckObject<Fish.Wing>(L, 1);
			// Truncates the id the same way as in SetWingState before it reaches InEffect.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Boolean o = obj.InEffect(arg0);
			// Lua receives the result as a real boolean, so Lua tests on it behave like a normal
			// true or false.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLeftTime(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.Wing obj = (Fish.Wing)ToLua.CheckObject<Fish.Wing>(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = obj.GetLeftTime(arg0);
			// Returns the remaining time as a Lua integer, which is one result.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWing(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.Wing obj = (Fish.Wing)ToLua.CheckObject<Fish.Wing>(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			Fish.WingInfo o = obj.GetWing(arg0);
			// Returns the WingInfo to Lua as an object, so Lua reads its members through that
			// object's own wrapper.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWingState(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.Wing obj = (Fish.Wing)ToLua.CheckObject<Fish.Wing>(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = obj.GetWingState(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWingScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.Wing obj = (Fish.Wing)ToLua.CheckObject<Fish.Wing>(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector3 o = obj.GetWingScale(arg0);
			// Uses the Vector3 overload of Push, not PushObject, to send the scale back.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_inst(IntPtr L)
	{
		try
		{
			// inst is static, so nothing is read from the stack before the push.
			ToLua.PushObject(L, Fish.Wing.inst);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxWingId(IntPtr L)
	{
		// Declares o outside the try so the catch can hand it to toluaL_exception. That call uses
		// it to decide whether to report the nil-index message or the underlying exception.
		object o = null;

		try
		{
			// ToObject does no type check. A nil receiver yields null, and the field read then
			// throws, which the catch turns into the nil-index message.
			o = ToLua.ToObject(L, 1);
			Fish.Wing obj = (Fish.Wing)o;
			System.Int32 ret = obj.maxWingId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index maxWingId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dressedWingId(IntPtr L)
	{
		object o = null;

		try
		{
			// Follows the same pattern as maxWingId. Every getter from here to get_furyUp differs
			// only in the field it reads and the push it uses.
			o = ToLua.ToObject(L, 1);
			Fish.Wing obj = (Fish.Wing)o;
			System.Int32 ret = obj.dressedWingId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dressedWingId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prolong(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.Wing obj = (Fish.Wing)o;
			System.Boolean ret = obj.prolong;
			// Pushes as a boolean, matching the bool type of the field.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index prolong on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_immune(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.Wing obj = (Fish.Wing)o;
			System.Boolean ret = obj.immune;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index immune on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_speedUp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.Wing obj = (Fish.Wing)o;
			System.Boolean ret = obj.speedUp;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index speedUp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_autoLock(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.Wing obj = (Fish.Wing)o;
			System.Boolean ret = obj.autoLock;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autoLock on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_furyUp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.Wing obj = (Fish.Wing)o;
			System.Boolean ret = obj.furyUp;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index furyUp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_inst(IntPtr L)
	{
		try
		{
			// The setter finds the new value in slot 2 and ignores slot 1. CheckObject<Fish.Wing>
			// rejects values of other types, so inst can only be assigned a Wing.
			Fish.Wing arg0 = (Fish.Wing)ToLua.CheckObject<Fish.Wing>(L, 2);
			Fish.Wing.inst = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_maxWingId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.Wing obj = (Fish.Wing)o;
			// Applies the same double-to-Int32 truncation as the method wrappers, so assigning 7.5
			// from Lua stores 7.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.maxWingId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index maxWingId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_dressedWingId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.Wing obj = (Fish.Wing)o;
			// Reads the receiver before the value. A nil receiver therefore reports the nil-index
			// message even when the value is valid.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.dressedWingId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dressedWingId on a nil value");
		}
	}
}
