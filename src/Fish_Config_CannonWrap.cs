/*
 * Exposes the C# type Fish.Config.Cannon to Lua scripts through the ToLua binding layer. Register
 * builds the Lua class table once, attaching a zero-argument constructor, a string conversion and
 * one getter/setter pair per field. After that, each Lua read or write of a field calls the
 * matching static callback with the Lua stack pointer. Every callback takes the target object from
 * stack slot 1, and a setter takes the new value from slot 2. Each callback returns the number of
 * values it left on the stack, and catches any C# exception and hands it to toluaL_exception
 * instead of letting it escape into the native Lua caller.
 */
using System;
using LuaInterface;

public class Fish_Config_CannonWrap
{
	/// <summary>
	/// Must run against a LuaState before scripts touch Fish.Config.Cannon. All registrations sit
	/// between BeginClass and EndClass, so adding a field means adding its RegVar line here plus a
	/// getter and setter below.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Registers Fish.Config.Cannon with System.Object as its base type; every RegFunction and
		// RegVar call until EndClass attaches to this class.
		L.BeginClass(typeof(Fish.Config.Cannon), typeof(System.Object), null);
		// Lua code creates instances with Fish.Config.Cannon.New(), which lands in
		// _CreateFish_Config_Cannon.
		L.RegFunction("New", _CreateFish_Config_Cannon);
		// The __tostring metamethod lets Lua's tostring and print render an instance through the
		// shared ToLua converter.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar maps a Lua field name to a getter and a setter, so reading obj.cannonId
		// calls get_cannonId and assigning to it calls set_cannonId.
		L.RegVar("cannonId", get_cannonId, set_cannonId);
		L.RegVar("unlocked", get_unlocked, set_unlocked);
		L.RegVar("maxLevel", get_maxLevel, set_maxLevel);
		L.RegVar("curLevel", get_curLevel, set_curLevel);
		L.RegVar("series", get_series, set_series);
		L.RegVar("series_icon", get_series_icon, set_series_icon);
		L.RegVar("name", get_name, set_name);
		L.RegVar("style", get_style, set_style);
		L.RegVar("fire", get_fire, set_fire);
		L.RegVar("fury", get_fury, set_fury);
		L.RegVar("fireAudio", get_fireAudio, set_fireAudio);
		L.RegVar("furyAudio", get_furyAudio, set_furyAudio);
		L.RegVar("effect", get_effect, set_effect);
		L.RegVar("levels", get_levels, set_levels);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method so AOT builds can hand it to native Lua as a
	/// function pointer. The constructor accepts only a call with nothing on the stack:
	/// Fish.Config.Cannon:New() with a colon passes the class table as argument 1, so count is 1
	/// and the call is rejected.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFish_Config_Cannon(IntPtr L)
	{
		try
		{
			// On entry the stack holds only this call's arguments, so lua_gettop gives the
			// argument count.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Fish.Config.Cannon obj = new Fish.Config.Cannon();
				// The new object is pushed, and the returned 1 tells Lua that one result is on the
				// stack.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any argument at all falls here, and luaL_throw raises a Lua error carrying this
				// message.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.Config.Cannon.New");
			}
		}
		catch (Exception e)
		{
			// Exceptions from the constructor become a Lua error here rather than unwinding
			// through native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Every get_ method below follows this pattern: read the instance from slot 1, cast it, read
	/// one field, push it and return 1 for the single pushed value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cannonId(IntPtr L)
	{
		// Declared outside the try so that the catch can pass whatever was fetched, including
		// null, to toluaL_exception along with the nil-index message.
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// A null obj passes this cast and then throws on the field read, and an object of
			// another type throws InvalidCastException. Both end in the catch below.
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.Int32 ret = o.cannonId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index cannonId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_unlocked(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.Boolean ret = o.unlocked;
			// Pushed as a Lua boolean, so Lua sees true or false, not 1 or 0.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index unlocked on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxLevel(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.Int32 ret = o.maxLevel;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxLevel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curLevel(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.Int32 ret = o.curLevel;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index curLevel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_series(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.String ret = o.series;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index series on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_series_icon(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.String ret = o.series_icon;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index series_icon on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_name(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.String ret = o.name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_style(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.Int32[] ret = o.style;
			// ToLua.Push chooses the Lua form for the int array. The setter reads the value back
			// with CheckNumberArray<System.Int32>, so both directions must keep the element type
			// in step.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index style on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fire(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.Int32[] ret = o.fire;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fire on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fury(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.Int32[] ret = o.fury;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fury on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fireAudio(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.String[] ret = o.fireAudio;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fireAudio on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_furyAudio(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.String[] ret = o.furyAudio;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index furyAudio on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_effect(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.Collections.Generic.List<System.Int32[]> ret = o.effect;
			// The generic List fields are pushed with PushSealed, and the matching setter expects
			// an object of exactly this List type through CheckObject.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index effect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_levels(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.Collections.Generic.List<Fish.Config.Cannon.Level> ret = o.levels;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index levels on a nil value");
		}
	}

    /// <summary>
    /// Every set_ method follows this pattern: the target is in slot 1 and the new value in slot 2.
    /// The field is assigned, and the method returns 0 because nothing is pushed back.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cannonId(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			// luaL_checknumber raises an error when slot 2 is not a number. The double is then
			// cast to int, which truncates toward zero, so 3.9 stores 3 and -2.5 stores -2.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.cannonId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index cannonId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_unlocked(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			// Slot 2 is checked as a boolean before the field changes, so a failed check leaves
			// unlocked as it was.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			o.unlocked = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index unlocked on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_maxLevel(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.maxLevel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxLevel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_curLevel(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.curLevel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index curLevel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_series(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			// CheckString validates slot 2 before the assignment, so a rejected value leaves
			// series unchanged.
			System.String arg0 = ToLua.CheckString(L, 2);
			o.series = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index series on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_series_icon(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.String arg0 = ToLua.CheckString(L, 2);
			o.series_icon = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index series_icon on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_name(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.String arg0 = ToLua.CheckString(L, 2);
			o.name = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_style(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			// CheckNumberArray<int> turns slot 2 into the int array type that the field holds. The
			// field is then replaced by that array, not merged with the old one.
			System.Int32[] arg0 = ToLua.CheckNumberArray<System.Int32>(L, 2);
			o.style = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index style on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fire(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.Int32[] arg0 = ToLua.CheckNumberArray<System.Int32>(L, 2);
			o.fire = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fire on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fury(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.Int32[] arg0 = ToLua.CheckNumberArray<System.Int32>(L, 2);
			o.fury = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fury on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fireAudio(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			// CheckStringArray reads slot 2 as a string array, and the assignment replaces the
			// whole array.
			System.String[] arg0 = ToLua.CheckStringArray(L, 2);
			o.fireAudio = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fireAudio on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_furyAudio(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			System.String[] arg0 = ToLua.CheckStringArray(L, 2);
			o.furyAudio = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index furyAudio on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_effect(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			// CheckObject checks slot 2 against List<int[]> before the cast, so the field is only
			// replaced once the value has passed that check.
			System.Collections.Generic.List<System.Int32[]> arg0 = (System.Collections.Generic.List<System.Int32[]>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<System.Int32[]>));
			o.effect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index effect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_levels(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.Cannon o = (Fish.Config.Cannon)obj;
			// As with effect, the value must pass CheckObject as a List of Cannon.Level before the
			// field is replaced.
			System.Collections.Generic.List<Fish.Config.Cannon.Level> arg0 = (System.Collections.Generic.List<Fish.Config.Cannon.Level>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Fish.Config.Cannon.Level>));
			o.levels = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// Setter errors share the getter's nil-index message, so the text alone does not say
			// whether a read or a write failed.
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index levels on a nil value");
		}
	}
}
