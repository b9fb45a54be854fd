/*
 * Exposes Fish.WindowBase, a MonoBehaviour subclass, to Lua: a CloseWindow call, an __eq operator
 * and a read-write anchor GameObject field. Register declares the class table. Each callback works
 * on the Lua stack like the other tolua wrappers and turns any exception into a Lua error.
 */
using System;
using LuaInterface;
using UnityEngine;

public class Fish_WindowBaseWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(global::Fish.WindowBase), typeof(MonoBehaviour), null);
		L.RegFunction("CloseWindow", new LuaCSFunction(Fish_WindowBaseWrap.CloseWindow));
		// Lua's == on two WindowBase objects calls op_Equality instead of comparing the userdata
		// identities.
		L.RegFunction("__eq", new LuaCSFunction(Fish_WindowBaseWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("anchor", new LuaCSFunction(Fish_WindowBaseWrap.get_anchor), new LuaCSFunction(Fish_WindowBaseWrap.set_anchor));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CloseWindow(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Fish.WindowBase windowBase = (Fish.WindowBase)ToLua.CheckObject<Fish.WindowBase>(L, 1);
			windowBase.CloseWindow();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both operands are cast to UnityEngine.Object, so the comparison below uses Unity's
			// overloaded ==. That operator also treats a destroyed object as equal to null.
			UnityEngine.Object x = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool value = x == y;
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_anchor(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			GameObject anchor = ((Fish.WindowBase)obj).anchor;
			// The GameObject held in anchor is pushed back to Lua as a wrapped object.
			ToLua.PushSealed<GameObject>(L, anchor);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index anchor on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_anchor(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.WindowBase windowBase = (Fish.WindowBase)obj;
			// CheckObject checks that slot 2 holds a GameObject before it is stored in anchor on
			// the window from slot 1.
			GameObject anchor = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			windowBase.anchor = anchor;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index anchor on a nil value");
		}
		return result;
	}
}
