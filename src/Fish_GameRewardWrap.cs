/*
 * Binds the GameReward class for Lua: a zero-argument New constructor, the overloaded ShowReward,
 * the instance field ani and the static field Inst. ShowReward picks a C# overload by counting the
 * stack values and testing their types from slot 2 onward. At each count it tries the array form
 * before the List form. Inst is read and written without a receiver, while ani needs the instance
 * in slot 1. Every callback reports C# exceptions back to Lua as errors.
 */
using System;
using LuaInterface;

public class Fish_GameRewardWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Fish.GameReward), typeof(object), null);
		L.RegFunction("ShowReward", new LuaCSFunction(ShowReward));
		L.RegFunction("New", new LuaCSFunction(_CreateFish_GameReward));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("ani", new LuaCSFunction(get_ani), new LuaCSFunction(set_ani));
		L.RegVar("Inst", new LuaCSFunction(get_Inst), new LuaCSFunction(set_Inst));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateFish_GameReward(IntPtr L)
	{
		try
		{
			// The constructor is called as GameReward.New(), so no receiver is on the stack. The
			// only accepted form gives count 0, and any argument falls through to the throw below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Fish.GameReward obj = new Fish.GameReward();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.GameReward.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int ShowReward(IntPtr L)
	{
		try
		{
			// The count includes the receiver in slot 1. For example, reward:ShowReward(items)
			// gives 2, reward:ShowReward(items, addition) gives 3, and adding a flag gives 4.
			int count = LuaDLL.lua_gettop(L);

			// The array check comes first at each count, so a value that passes both the array
			// check and the List check goes to the array overload.
			if (count == 2 && TypeChecker.CheckTypes<Fish.MsgGiftItem[]>(L, 2))
			{
				Fish.GameReward obj = (Fish.GameReward)ToLua.CheckObject<Fish.GameReward>(L, 1);
				// ToObjectArray builds a MsgGiftItem array from the value in slot 2. The List
				// branches below cast the stored object directly, so they need an actual List
				// object or the cast throws.
				Fish.MsgGiftItem[] arg0 = ToLua.ToObjectArray<Fish.MsgGiftItem>(L, 2);
				obj.ShowReward(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<System.Collections.Generic.List<Fish.MsgGiftItem>>(L, 2))
			{
				Fish.GameReward obj = (Fish.GameReward)ToLua.CheckObject<Fish.GameReward>(L, 1);
				System.Collections.Generic.List<Fish.MsgGiftItem> arg0 = (System.Collections.Generic.List<Fish.MsgGiftItem>)ToLua.ToObject(L, 2);
				obj.ShowReward(arg0);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<Fish.MsgGiftItem[], Fish.MsgArtifactAddition>(L, 2))
			{
				Fish.GameReward obj = (Fish.GameReward)ToLua.CheckObject<Fish.GameReward>(L, 1);
				Fish.MsgGiftItem[] arg0 = ToLua.ToObjectArray<Fish.MsgGiftItem>(L, 2);
				Fish.MsgArtifactAddition arg1 = (Fish.MsgArtifactAddition)ToLua.ToObject(L, 3);
				obj.ShowReward(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Collections.Generic.List<Fish.MsgGiftItem>, Fish.MsgArtifactAddition>(L, 2))
			{
				Fish.GameReward obj = (Fish.GameReward)ToLua.CheckObject<Fish.GameReward>(L, 1);
				System.Collections.Generic.List<Fish.MsgGiftItem> arg0 = (System.Collections.Generic.List<Fish.MsgGiftItem>)ToLua.ToObject(L, 2);
				Fish.MsgArtifactAddition arg1 = (Fish.MsgArtifactAddition)ToLua.ToObject(L, 3);
				obj.ShowReward(arg0, arg1);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<Fish.MsgGiftItem[], Fish.MsgArtifactAddition, System.Boolean>(L, 2))
			{
				Fish.GameReward obj = (Fish.GameReward)ToLua.CheckObject<Fish.GameReward>(L, 1);
				Fish.MsgGiftItem[] arg0 = ToLua.ToObjectArray<Fish.MsgGiftItem>(L, 2);
				Fish.MsgArtifactAddition arg1 = (Fish.MsgArtifactAddition)ToLua.ToObject(L, 3);
				// lua_toboolean cannot fail here, because CheckTypes has already confirmed that
				// slot 4 holds a boolean.
				bool arg2 = LuaDLL.lua_toboolean(L, 4);
				obj.ShowReward(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.Collections.Generic.List<Fish.MsgGiftItem>, Fish.MsgArtifactAddition, System.Boolean>(L, 2))
			{
				Fish.GameReward obj = (Fish.GameReward)ToLua.CheckObject<Fish.GameReward>(L, 1);
				System.Collections.Generic.List<Fish.MsgGiftItem> arg0 = (System.Collections.Generic.List<Fish.MsgGiftItem>)ToLua.ToObject(L, 2);
				Fish.MsgArtifactAddition arg1 = (Fish.MsgArtifactAddition)ToLua.ToObject(L, 3);
				bool arg2 = LuaDLL.lua_toboolean(L, 4);
				obj.ShowReward(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				// This branch is reached for counts other than 2, 3 or 4, or when the slot types
				// match no overload, for example a number in slot 2 with count 2.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.GameReward.ShowReward");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_ani(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Animation ret = ((Fish.GameReward)o).ani;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ani on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_Inst(IntPtr L)
	{
		try
		{
			// No stack value is read; PushObject pushes whatever Inst currently holds, using its
			// runtime type.
			ToLua.PushObject(L, Fish.GameReward.Inst);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_ani(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.GameReward obj = (Fish.GameReward)o;
			// Assigning ani needs an Animation in slot 2. The receiver in slot 1 is only cast, so
			// a nil there ends in the nil-value message when the field is written.
			UnityEngine.Animation arg0 = (UnityEngine.Animation)ToLua.CheckObject(L, 2, typeof(UnityEngine.Animation));
			obj.ani = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ani on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_Inst(IntPtr L)
	{
		try
		{
			// The new value is read from slot 2 and slot 1 is never inspected. A value of the
			// wrong type raises an error before Inst changes.
			Fish.GameReward.Inst = (Fish.GameReward)ToLua.CheckObject<Fish.GameReward>(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
