/*
 * Binds GameSound for Lua: a zero-argument New, ReSetData, the static inst and five boolean
 * instance flags. Each flag has a getter that casts slot 1 to GameSound and pushes the field as a
 * Lua boolean. It also has a setter that requires a boolean in slot 2 before storing it. The
 * static inst is read without a receiver and set from slot 2. Exceptions in any callback come back
 * to Lua as errors, and a nil receiver on a flag is reported with a message that names the flag.
 */
using System;
using LuaInterface;

public class Fish_GameSoundWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Fish.GameSound), typeof(object), null);
		L.RegFunction("ReSetData", new LuaCSFunction(ReSetData));
		L.RegFunction("New", new LuaCSFunction(_CreateFish_GameSound));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("inst", new LuaCSFunction(get_inst), new LuaCSFunction(set_inst));
		L.RegVar("playGiftSound", new LuaCSFunction(get_playGiftSound), new LuaCSFunction(set_playGiftSound));
		L.RegVar("playFirstChargeSound", new LuaCSFunction(get_playFirstChargeSound), new LuaCSFunction(set_playFirstChargeSound));
		L.RegVar("playNoticeSound", new LuaCSFunction(get_playNoticeSound), new LuaCSFunction(set_playNoticeSound));
		L.RegVar("playSigninSound", new LuaCSFunction(get_playSigninSound), new LuaCSFunction(set_playSigninSound));
		L.RegVar("playThemeActivitySound", new LuaCSFunction(get_playThemeActivitySound), new LuaCSFunction(set_playThemeActivitySound));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateFish_GameSound(IntPtr L)
	{
		try
		{
			// New takes no arguments, so GameSound.New() gives count 0, while GameSound.New(1)
			// gives 1 and reaches the throw.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Fish.GameSound obj = new Fish.GameSound();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.GameSound.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int ReSetData(IntPtr L)
	{
		try
		{
			// ReSetData takes only the receiver, so it must be called as sound:ReSetData(). A dot
			// call with nothing passed gives count 0 and fails this check.
			ToLua.CheckArgsCount(L, 1);
			Fish.GameSound obj = (Fish.GameSound)ToLua.CheckObject<Fish.GameSound>(L, 1);
			obj.ReSetData();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_inst(IntPtr L)
	{
		try
		{
			// No stack value is read; the current static inst is pushed using its runtime type.
			ToLua.PushObject(L, Fish.GameSound.inst);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_playGiftSound(IntPtr L)
	{
		object o = null;
		try
		{
			// ToObject does not check the type. A value that is not a GameSound in slot 1 throws
			// InvalidCastException on the cast, and nil throws NullReferenceException on the field
			// read. The catch handles both.
			o = ToLua.ToObject(L, 1);
			bool ret = ((Fish.GameSound)o).playGiftSound;
			// The C# bool becomes a Lua true or false, so Lua sees a boolean rather than a number.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index playGiftSound on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_playFirstChargeSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((Fish.GameSound)o).playFirstChargeSound;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index playFirstChargeSound on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_playNoticeSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((Fish.GameSound)o).playNoticeSound;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index playNoticeSound on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_playSigninSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((Fish.GameSound)o).playSigninSound;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index playSigninSound on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_playThemeActivitySound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((Fish.GameSound)o).playThemeActivitySound;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index playThemeActivitySound on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_inst(IntPtr L)
	{
		try
		{
			// The assigned value sits in slot 2, as with the instance setters, and slot 1 is not
			// read. A value that is not a GameSound raises an error before inst changes.
			Fish.GameSound.inst = (Fish.GameSound)ToLua.CheckObject<Fish.GameSound>(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_playGiftSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.GameSound obj = (Fish.GameSound)o;
			// luaL_checkboolean raises a Lua error when slot 2 is not a boolean, so
			// sound.playGiftSound = 1 fails instead of being coerced to true.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.playGiftSound = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index playGiftSound on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_playFirstChargeSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.GameSound obj = (Fish.GameSound)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.playFirstChargeSound = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index playFirstChargeSound on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_playNoticeSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.GameSound obj = (Fish.GameSound)o;
			// As in the other flag setters, the receiver cast comes before the boolean check, so a
			// nil receiver is reported with the playNoticeSound message even when slot 2 is valid.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.playNoticeSound = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index playNoticeSound on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_playSigninSound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.GameSound obj = (Fish.GameSound)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.playSigninSound = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index playSigninSound on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_playThemeActivitySound(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.GameSound obj = (Fish.GameSound)o;
			// The field changes only after both the receiver cast and the boolean check succeed,
			// so a failed call leaves playThemeActivitySound as it was.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.playThemeActivitySound = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index playThemeActivitySound on a nil value");
		}
	}
}
