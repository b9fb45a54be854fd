/*
 * Makes Fish.Config.DailyQuest readable and writable from Lua through the ToLua binding, in the
 * same shape as the Cannon wrapper above. Register installs a no-argument constructor, a string
 * conversion and seven field accessors, all of them ints or strings. Getters push the field of the
 * object in stack slot 1 and return 1, while setters take slot 2, store it and return 0. Each
 * callback catches its exceptions and reports them through toluaL_exception.
 */
using System;
using LuaInterface;

public class Fish_Config_DailyQuestWrap
{
	/// <summary>
	/// Must be called on the LuaState before any script uses Fish.Config.DailyQuest. A field is
	/// exposed only if it gets a RegVar line between BeginClass and EndClass.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Fish.Config.DailyQuest), typeof(System.Object), null);
		L.RegFunction("New", _CreateFish_Config_DailyQuest);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("quest_id", get_quest_id, set_quest_id);
		L.RegVar("quest_description", get_quest_description, set_quest_description);
		L.RegVar("quest_activevalue", get_quest_activevalue, set_quest_activevalue);
		L.RegVar("quest_goal", get_quest_goal, set_quest_goal);
		L.RegVar("quest_available", get_quest_available, set_quest_available);
		L.RegVar("quest_icon", get_quest_icon, set_quest_icon);
		// active_value is registered under its own Lua name, separate from quest_activevalue, and
		// each name is bound to its own getter and setter.
		L.RegVar("active_value", get_active_value, set_active_value);
		L.EndClass();
	}

	/// <summary>
	/// Constructor callback for DailyQuest.New(): only an empty argument list creates an object.
	/// New called with a colon passes the class table and counts as one argument, which is
	/// rejected.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFish_Config_DailyQuest(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Fish.Config.DailyQuest obj = new Fish.Config.DailyQuest();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Raises a Lua error naming the constructor when any argument is given.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.Config.DailyQuest.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads the object at slot 1 and pushes its quest_id as a Lua integer. A nil slot, or one that
	/// is not a DailyQuest, makes the field read or the cast throw, and the catch reports it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_quest_id(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.DailyQuest o = (Fish.Config.DailyQuest)obj;
			System.Int32 ret = o.quest_id;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index quest_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_quest_description(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.DailyQuest o = (Fish.Config.DailyQuest)obj;
			System.String ret = o.quest_description;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index quest_description on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_quest_activevalue(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.DailyQuest o = (Fish.Config.DailyQuest)obj;
			System.Int32 ret = o.quest_activevalue;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index quest_activevalue on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_quest_goal(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.DailyQuest o = (Fish.Config.DailyQuest)obj;
			System.Int32 ret = o.quest_goal;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index quest_goal on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_quest_available(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.DailyQuest o = (Fish.Config.DailyQuest)obj;
			// quest_available is an int, not a bool, so Lua receives a number. A truth test in Lua
			// must compare it, because in Lua 0 is truthy.
			System.Int32 ret = o.quest_available;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index quest_available on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_quest_icon(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.DailyQuest o = (Fish.Config.DailyQuest)obj;
			System.String ret = o.quest_icon;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index quest_icon on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_active_value(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.DailyQuest o = (Fish.Config.DailyQuest)obj;
			System.Int32 ret = o.active_value;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index active_value on a nil value");
		}
	}

    /// <summary>
    /// Setters check and convert slot 2 before assigning, so a rejected value leaves the field
    /// untouched. They return 0 because nothing is pushed.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_quest_id(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.DailyQuest o = (Fish.Config.DailyQuest)obj;
			// The number is cast to int with truncation toward zero, so a Lua value of 10.7 is
			// stored as 10.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.quest_id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index quest_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_quest_description(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.DailyQuest o = (Fish.Config.DailyQuest)obj;
			// CheckString validates slot 2 as a string before quest_description is replaced.
			System.String arg0 = ToLua.CheckString(L, 2);
			o.quest_description = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index quest_description on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_quest_activevalue(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.DailyQuest o = (Fish.Config.DailyQuest)obj;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.quest_activevalue = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index quest_activevalue on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_quest_goal(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.DailyQuest o = (Fish.Config.DailyQuest)obj;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.quest_goal = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index quest_goal on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_quest_available(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.DailyQuest o = (Fish.Config.DailyQuest)obj;
			// The field is stored as an int, so a Lua boolean passed here fails luaL_checknumber
			// rather than becoming 1 or 0.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.quest_available = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index quest_available on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_quest_icon(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.DailyQuest o = (Fish.Config.DailyQuest)obj;
			System.String arg0 = ToLua.CheckString(L, 2);
			o.quest_icon = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index quest_icon on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_active_value(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Config.DailyQuest o = (Fish.Config.DailyQuest)obj;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.active_value = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// Write failures reuse the read message, so the error text alone does not show which
			// direction failed.
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index active_value on a nil value");
		}
	}
}
