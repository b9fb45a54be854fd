/*
 * Exposes Fish.MessageTip to Lua through ToLua. Register declares the class as a MonoBehaviour
 * subtype and maps Show, equality, string conversion and three properties to static callbacks.
 * Each callback reads its arguments from the Lua stack, calls or reads the C# member, pushes any
 * result and returns how many values it pushed. Exceptions are caught and handed to
 * toluaL_exception, so none escapes the callback.
 */
using System;
using LuaInterface;

public class Fish_MessageTipWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Fish.MessageTip), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Show", new LuaCSFunction(Fish_MessageTipWrap.Show));
		L.RegFunction("__eq", new LuaCSFunction(Fish_MessageTipWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("bg", new LuaCSFunction(Fish_MessageTipWrap.get_bg), new LuaCSFunction(Fish_MessageTipWrap.set_bg));
		L.RegVar("textTips", new LuaCSFunction(Fish_MessageTipWrap.get_textTips), new LuaCSFunction(Fish_MessageTipWrap.set_textTips));
		// Inst gets a null setter, so Lua can read it but not assign it.
		L.RegVar("Inst", new LuaCSFunction(Fish_MessageTipWrap.get_Inst), null);
		// Closes the class table opened by BeginClass; every RegFunction and RegVar must come
		// between the two calls.
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Show(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// The stack size picks the overload: two values (instance, text) use a default delay
			// of 2 seconds, while three use the given number, e.g. tip:Show("hi", 5) passes 5.
			if (num == 2)
			{
				Fish.MessageTip messageTip = (Fish.MessageTip)ToLua.CheckObject<Fish.MessageTip>(L, 1);
				string tip = ToLua.CheckString(L, 2);
				messageTip.Show(tip, 2f);
				result = 0;
			}
			else if (num == 3)
			{
				Fish.MessageTip messageTip2 = (Fish.MessageTip)ToLua.CheckObject<Fish.MessageTip>(L, 1);
				string tip2 = ToLua.CheckString(L, 2);
				// Lua numbers arrive as double and are narrowed to float here.
				float delay = (float)LuaDLL.luaL_checknumber(L, 3);
				messageTip2.Show(tip2, delay);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.MessageTip.Show");
			}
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
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Both sides are typed as UnityEngine.Object so Unity's overloaded == is used, under
			// which a destroyed object compares equal to null.
			bool b = obj == obj2;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_bg(IntPtr L)
	{
		// Declared outside the try so the catch can pass whatever instance was read, along with
		// the nil-index message.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.UI.Image image = ((Fish.MessageTip)obj).bg;
			ToLua.Push(L, (UnityEngine.Object)image);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index bg on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_textTips(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TextMeshProUGUI textMeshProUGUI = ((Fish.MessageTip)obj).textTips;
			ToLua.Push(L, (UnityEngine.Object)textMeshProUGUI);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index textTips on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Inst(IntPtr L)
	{
		int result;
		try
		{
			// Static member, so no stack argument is read.
			ToLua.Push(L, (UnityEngine.Object)Fish.MessageTip.Inst);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_bg(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.MessageTip messageTip = (Fish.MessageTip)obj;
			UnityEngine.UI.Image bg = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			messageTip.bg = bg;
			// Setters push nothing, so they report zero results.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index bg on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_textTips(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.MessageTip messageTip = (Fish.MessageTip)obj;
			TMPro.TextMeshProUGUI textTips = (TMPro.TextMeshProUGUI)ToLua.CheckObject<TMPro.TextMeshProUGUI>(L, 2);
			messageTip.textTips = textTips;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index textTips on a nil value");
		}
		return result;
	}
}
