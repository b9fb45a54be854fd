/*
 * Exposes the GameRedDot component to Lua scripts through the ToLua binding library. Register
 * declares the type with MonoBehaviour as its parent and binds each Lua-visible name to a static
 * callback. Each callback reads its arguments from the Lua stack, calls the member of the same
 * name on the component, and pushes any result back. Every callback returns the number of values
 * it pushed, and any C# exception becomes a Lua error. Register has to run against the LuaState
 * before Lua code uses any of these names.
 */
using System;
using LuaInterface;

public class Fish_GameRedDotWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass and EndClass bracket the registrations, so every RegFunction and RegVar call
		// for this type must sit between them.
		L.BeginClass(typeof(Fish.GameRedDot), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetDotName", new LuaCSFunction(SetDotName));
		L.RegFunction("ListenNotify", new LuaCSFunction(ListenNotify));
		L.RegFunction("IgnoreNotify", new LuaCSFunction(IgnoreNotify));
		L.RegFunction("SetDotVisible", new LuaCSFunction(SetDotVisible));
		L.RegFunction("SetDotVisibleDefault", new LuaCSFunction(SetDotVisibleDefault));
		// Binding __eq sends Lua's == between two such userdata through UnityEngine.Object
		// equality instead of plain reference comparison.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("dot", new LuaCSFunction(get_dot), new LuaCSFunction(set_dot));
		L.RegVar("dotName", new LuaCSFunction(get_dotName), new LuaCSFunction(set_dotName));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the native Lua runtime call this method back, and the int it returns
	/// tells Lua how many results were pushed, 0 here.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetDotName(IntPtr L)
	{
		try
		{
			// Exactly two stack values are required: slot 1 is the component, as in a colon call
			// such as dot:SetDotName(name), and slot 2 is the name. Any other count throws, and
			// the catch reports it.
			ToLua.CheckArgsCount(L, 2);
			Fish.GameRedDot obj = (Fish.GameRedDot)ToLua.CheckObject<Fish.GameRedDot>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.SetDotName(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int ListenNotify(IntPtr L)
	{
		try
		{
			// The receiver is the only argument, so Lua must use colon syntax; a dot call with
			// nothing passed gives a count of 0 and fails.
			ToLua.CheckArgsCount(L, 1);
			Fish.GameRedDot obj = (Fish.GameRedDot)ToLua.CheckObject<Fish.GameRedDot>(L, 1);
			obj.ListenNotify();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int IgnoreNotify(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Fish.GameRedDot obj = (Fish.GameRedDot)ToLua.CheckObject<Fish.GameRedDot>(L, 1);
			obj.IgnoreNotify();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetDotVisible(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.GameRedDot obj = (Fish.GameRedDot)ToLua.CheckObject<Fish.GameRedDot>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetDotVisible(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetDotVisibleDefault(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Fish.GameRedDot obj = (Fish.GameRedDot)ToLua.CheckObject<Fish.GameRedDot>(L, 1);
			obj.SetDotVisibleDefault();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject is used instead of CheckObject, so either side may be nil. Unity's ==
			// treats a destroyed object as equal to null, so a destroyed component compared with a
			// null reference gives true.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_dot(IntPtr L)
	{
		object o = null;
		try
		{
			// If slot 1 is nil, o stays null and the cast succeeds, but reading dot throws
			// NullReferenceException. The catch then reports that with the nil-value message.
			o = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.GameRedDot)o).dot;
			// PushSealed fits here because GameObject is sealed, so the declared type is the
			// runtime type.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dot on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_dotName(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			string ret = ((Fish.GameRedDot)o).dotName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dotName on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_dot(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.GameRedDot obj = (Fish.GameRedDot)o;
			// The new value must be a GameObject; CheckObject raises an error for other types
			// before dot is assigned.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.dot = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dot on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_dotName(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.GameRedDot obj = (Fish.GameRedDot)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.dotName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dotName on a nil value");
		}
	}
}
