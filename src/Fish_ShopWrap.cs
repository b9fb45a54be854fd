/// <summary>
/// Exposes the Fish.Shop window component to Lua scripts through ToLua. Register builds the Lua
/// class table, and every other static method is a LuaCSFunction callback that Lua invokes with a
/// raw state pointer. Instance callbacks take the Shop from stack slot 1, call or access one
/// member, push any result and return how many values they pushed. ShowWindow,
/// ShowWindowWithScrollGift and the productNames accessors are static and read no Shop. Each
/// callback catches exceptions and passes them to toluaL_exception, so a C# failure surfaces as a
/// Lua error. Register must run on a LuaState before Lua code uses Fish.Shop.
/// </summary>
public class Fish_ShopWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Everything registered from here until EndClass lands in the Shop table. Passing
		// Fish.WindowBase as the base type lets Lua look up names not found here on the base class
		// table, which must also be registered.
		L.BeginClass(typeof(Fish.Shop), typeof(Fish.WindowBase));
		// Each RegFunction binds a Lua-visible name to a callback. The string is what Lua scripts
		// call, so renaming it here makes the old name resolve to nil when a script calls it.
		L.RegFunction("OnBtnGift", new LuaInterface.LuaCSFunction(OnBtnGift));
		L.RegFunction("OnBtnClose", new LuaInterface.LuaCSFunction(OnBtnClose));
		L.RegFunction("OnBtnVip", new LuaInterface.LuaCSFunction(OnBtnVip));
		L.RegFunction("OnBtnGold", new LuaInterface.LuaCSFunction(OnBtnGold));
		L.RegFunction("OnBtnDiamond", new LuaInterface.LuaCSFunction(OnBtnDiamond));
		L.RegFunction("OnBtnConch", new LuaInterface.LuaCSFunction(OnBtnConch));
		// These two names map to static C# methods whose callbacks read a string from slot 1. Lua
		// must call them with a dot, as Shop.ShowWindow(name), because a colon call would put a
		// Shop in slot 1.
		L.RegFunction("ShowWindow", new LuaInterface.LuaCSFunction(ShowWindow));
		L.RegFunction("ShowWindowWithScrollGift", new LuaInterface.LuaCSFunction(ShowWindowWithScrollGift));
		L.RegFunction("OnClickLuckyWheelWheelBtn", new LuaInterface.LuaCSFunction(OnClickLuckyWheelWheelBtn));
		L.RegFunction("ShowLuckyWheelIntroduce", new LuaInterface.LuaCSFunction(ShowLuckyWheelIntroduce));
		// __eq routes Lua's == on two Shop userdata through op_Equality below. __tostring reuses
		// ToLua's shared formatter instead of a Shop-specific one.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter, so reading shop.scrollRect from Lua runs
		// get_scrollRect and assigning to it runs set_scrollRect.
		L.RegVar("scrollRect", new LuaInterface.LuaCSFunction(get_scrollRect), new LuaInterface.LuaCSFunction(set_scrollRect));
		L.RegVar("btnGold", new LuaInterface.LuaCSFunction(get_btnGold), new LuaInterface.LuaCSFunction(set_btnGold));
		L.RegVar("btnDiamond", new LuaInterface.LuaCSFunction(get_btnDiamond), new LuaInterface.LuaCSFunction(set_btnDiamond));
		L.RegVar("btnCoupon", new LuaInterface.LuaCSFunction(get_btnCoupon), new LuaInterface.LuaCSFunction(set_btnCoupon));
		L.RegVar("btnGift", new LuaInterface.LuaCSFunction(get_btnGift), new LuaInterface.LuaCSFunction(set_btnGift));
		L.RegVar("textGold", new LuaInterface.LuaCSFunction(get_textGold), new LuaInterface.LuaCSFunction(set_textGold));
		L.RegVar("textDiamond", new LuaInterface.LuaCSFunction(get_textDiamond), new LuaInterface.LuaCSFunction(set_textDiamond));
		L.RegVar("textCoupon", new LuaInterface.LuaCSFunction(get_textCoupon), new LuaInterface.LuaCSFunction(set_textCoupon));
		L.RegVar("textGift", new LuaInterface.LuaCSFunction(get_textGift), new LuaInterface.LuaCSFunction(set_textGift));
		L.RegVar("slideVip", new LuaInterface.LuaCSFunction(get_slideVip), new LuaInterface.LuaCSFunction(set_slideVip));
		L.RegVar("textCurVip", new LuaInterface.LuaCSFunction(get_textCurVip), new LuaInterface.LuaCSFunction(set_textCurVip));
		L.RegVar("textNextVip", new LuaInterface.LuaCSFunction(get_textNextVip), new LuaInterface.LuaCSFunction(set_textNextVip));
		L.RegVar("textMoreCharge", new LuaInterface.LuaCSFunction(get_textMoreCharge), new LuaInterface.LuaCSFunction(set_textMoreCharge));
		L.RegVar("textVip", new LuaInterface.LuaCSFunction(get_textVip), new LuaInterface.LuaCSFunction(set_textVip));
		L.RegVar("textHigh", new LuaInterface.LuaCSFunction(get_textHigh), new LuaInterface.LuaCSFunction(set_textHigh));
		L.RegVar("vipInfo", new LuaInterface.LuaCSFunction(get_vipInfo), new LuaInterface.LuaCSFunction(set_vipInfo));
		L.RegVar("vipPro", new LuaInterface.LuaCSFunction(get_vipPro), new LuaInterface.LuaCSFunction(set_vipPro));
		L.RegVar("gift", new LuaInterface.LuaCSFunction(get_gift), new LuaInterface.LuaCSFunction(set_gift));
		L.RegVar("hw_node", new LuaInterface.LuaCSFunction(get_hw_node), new LuaInterface.LuaCSFunction(set_hw_node));
		L.RegVar("fish_node", new LuaInterface.LuaCSFunction(get_fish_node), new LuaInterface.LuaCSFunction(set_fish_node));
		L.RegVar("luckyWheelBtnIcon", new LuaInterface.LuaCSFunction(get_luckyWheelBtnIcon), new LuaInterface.LuaCSFunction(set_luckyWheelBtnIcon));
		L.RegVar("luckyWheelInfo", new LuaInterface.LuaCSFunction(get_luckyWheelInfo), new LuaInterface.LuaCSFunction(set_luckyWheelInfo));
		L.RegVar("luckyWheelWheel", new LuaInterface.LuaCSFunction(get_luckyWheelWheel), new LuaInterface.LuaCSFunction(set_luckyWheelWheel));
		// productNames is a static field, so its accessors read no Shop from the stack, whether
		// Lua reaches them through an instance or through the class table.
		L.RegVar("productNames", new LuaInterface.LuaCSFunction(get_productNames), new LuaInterface.LuaCSFunction(set_productNames));
		// Closes the class table opened by BeginClass; later registrations would not belong to
		// Fish.Shop.
		L.EndClass();
	}

	/// <summary>
	/// Lua calls this as shop:OnBtnGift(). The colon call puts the Shop in slot 1, so exactly one
	/// argument is required, and CheckArgsCount raises a Lua error for any other count. It returns
	/// 0 because nothing is pushed back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnBtnGift(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject<Fish.Shop> rejects a slot-1 value that is not a Shop. A dot call without
			// self therefore fails here, before the handler runs.
			Fish.Shop obj = (Fish.Shop)LuaInterface.ToLua.CheckObject<Fish.Shop>(L, 1);
			obj.OnBtnGift();
			return 0;
		}
		catch (System.Exception e)
		{
			// Converts the caught exception into a Lua error, so the failure is reported to the
			// calling script.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same one-argument pattern as OnBtnGift. Slot 1 must hold the Shop, and its close handler
	/// runs with no parameters.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnBtnClose(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.Shop obj = (Fish.Shop)LuaInterface.ToLua.CheckObject<Fish.Shop>(L, 1);
			obj.OnBtnClose();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards to the Shop's VIP button handler. Passing any extra Lua argument fails the count
	/// check, even though the handler ignores it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnBtnVip(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.Shop obj = (Fish.Shop)LuaInterface.ToLua.CheckObject<Fish.Shop>(L, 1);
			obj.OnBtnVip();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards to the gold button handler on the Shop in slot 1 and pushes nothing back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnBtnGold(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.Shop obj = (Fish.Shop)LuaInterface.ToLua.CheckObject<Fish.Shop>(L, 1);
			obj.OnBtnGold();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards to the diamond button handler. A Shop of the wrong type or a missing self produces
	/// a Lua error, not a C# crash.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnBtnDiamond(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.Shop obj = (Fish.Shop)LuaInterface.ToLua.CheckObject<Fish.Shop>(L, 1);
			obj.OnBtnDiamond();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards to the conch button handler, using the same single-argument check as the other
	/// button callbacks.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnBtnConch(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.Shop obj = (Fish.Shop)LuaInterface.ToLua.CheckObject<Fish.Shop>(L, 1);
			obj.OnBtnConch();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Picks a C# overload by argument count. One argument calls ShowWindow(string) and two call
	/// ShowWindow(string, bool). Shop.ShowWindow("x", true) has count 2 and takes the second
	/// branch; 0 or 3 arguments match neither branch.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ShowWindow(System.IntPtr L)
	{
		try
		{
			// Nothing has been pushed yet, so lua_gettop equals the number of arguments the script
			// passed.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				// CheckString converts slot 1 to a C# string and raises a Lua error when the value
				// there cannot be read as one.
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				Fish.Shop.ShowWindow(arg0);
				return 0;
			}
			else if (count == 2)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				// luaL_checkboolean requires slot 2 to hold a boolean and raises a Lua error for
				// other values.
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				Fish.Shop.ShowWindow(arg0, arg1);
				return 0;
			}
			// Reached only when the count is neither 1 nor 2. It reports the overload mismatch as
			// a Lua error naming the method.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.Shop.ShowWindow");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Uses the same count-based dispatch as ShowWindow, with three overloads. One argument passes
	/// only the string, two add a bool from slot 2, and three add a second bool from slot 3.
	/// Shop.ShowWindowWithScrollGift("x", false, true) has count 3 and calls the three-parameter
	/// overload.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ShowWindowWithScrollGift(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				Fish.Shop.ShowWindowWithScrollGift(arg0);
				return 0;
			}
			else if (count == 2)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				Fish.Shop.ShowWindowWithScrollGift(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				// Each branch re-reads slot 1 and the earlier booleans, so the overloads share no
				// locals.
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				Fish.Shop.ShowWindowWithScrollGift(arg0, arg1, arg2);
				return 0;
			}
			// Counts of 0 or above 3 end here with an invalid-arguments error.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.Shop.ShowWindowWithScrollGift");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Instance call with no extra arguments. Slot 1 must be the Shop whose lucky wheel button
	/// handler runs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnClickLuckyWheelWheelBtn(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.Shop obj = (Fish.Shop)LuaInterface.ToLua.CheckObject<Fish.Shop>(L, 1);
			obj.OnClickLuckyWheelWheelBtn();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards to ShowLuckyWheelIntroduce on the Shop in slot 1. It returns 0 because the method's
	/// effect stays in C#.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ShowLuckyWheelIntroduce(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.Shop obj = (Fish.Shop)LuaInterface.ToLua.CheckObject<Fish.Shop>(L, 1);
			obj.ShowLuckyWheelIntroduce();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Backs the __eq metamethod. Both operands are read with ToObject, which does no type check,
	/// and cast to UnityEngine.Object. An operand of another type throws InvalidCastException,
	/// which the catch turns into a Lua error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded == rather than plain reference equality, so
			// Unity's rules for destroyed objects apply to this comparison.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// Exactly one boolean was pushed, so the callback reports one result.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The instance getters share this pattern: the Shop is read from slot 1, one field is read and
	/// pushed, and 1 is returned for the pushed value. o is declared outside the try so that the
	/// catch can tell whether the Shop itself was nil.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_scrollRect(System.IntPtr L)
	{
		// Stays null if slot 1 holds nil. toluaL_exception receives it, so a nil Shop is reported
		// with the indexing message instead of a bare NullReferenceException.
		object o = null;

		try
		{
			// ToObject does no type check. The cast on the next line throws if slot 1 holds
			// another type, and a nil slot gives null, which throws when the field is read.
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.ScrollRect ret = ((Fish.Shop)o).scrollRect;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// The message names the field, so a script that indexes a nil Shop sees which field it
			// asked for.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index scrollRect on a nil value");
		}
	}

	/// <summary>
	/// Pushes the Shop's gold Button component. The instance field is read on each call, so Lua
	/// always gets the current value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_btnGold(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Button ret = ((Fish.Shop)o).btnGold;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index btnGold on a nil value");
		}
	}

	/// <summary>
	/// Returns the diamond Button held on the Shop in slot 1, using the same nil-Shop error path as
	/// get_scrollRect.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_btnDiamond(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Button ret = ((Fish.Shop)o).btnDiamond;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index btnDiamond on a nil value");
		}
	}

	/// <summary>
	/// Returns the coupon Button. A Lua value that is not a Shop fails the cast and is reported
	/// through toluaL_exception.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_btnCoupon(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Button ret = ((Fish.Shop)o).btnCoupon;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index btnCoupon on a nil value");
		}
	}

	/// <summary>
	/// Returns the gift Button field of the Shop in slot 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_btnGift(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Button ret = ((Fish.Shop)o).btnGift;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index btnGift on a nil value");
		}
	}

	/// <summary>
	/// Although its name begins with "text", textGold is typed UnityEngine.UI.Image, so Lua
	/// receives an Image component and must use Image members on it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_textGold(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Image ret = ((Fish.Shop)o).textGold;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textGold on a nil value");
		}
	}

	/// <summary>
	/// textDiamond is also an Image, not a Text, so Lua code that sets a text property on it fails.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_textDiamond(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Image ret = ((Fish.Shop)o).textDiamond;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textDiamond on a nil value");
		}
	}

	/// <summary>
	/// Pushes the Image held in textCoupon.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_textCoupon(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Image ret = ((Fish.Shop)o).textCoupon;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textCoupon on a nil value");
		}
	}

	/// <summary>
	/// Pushes the Image held in textGift, read from the Shop in slot 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_textGift(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Image ret = ((Fish.Shop)o).textGift;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textGift on a nil value");
		}
	}

	/// <summary>
	/// Pushes a UnityEngine.UI.Slider, so Lua can read or set its value through the Slider
	/// bindings.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_slideVip(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Slider ret = ((Fish.Shop)o).slideVip;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index slideVip on a nil value");
		}
	}

	/// <summary>
	/// Pushes a legacy UnityEngine.UI.Text component.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_textCurVip(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Text ret = ((Fish.Shop)o).textCurVip;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textCurVip on a nil value");
		}
	}

	/// <summary>
	/// Returns the Text component in textNextVip.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_textNextVip(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Text ret = ((Fish.Shop)o).textNextVip;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textNextVip on a nil value");
		}
	}

	/// <summary>
	/// Returns the Text component in textMoreCharge.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_textMoreCharge(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Text ret = ((Fish.Shop)o).textMoreCharge;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textMoreCharge on a nil value");
		}
	}

	/// <summary>
	/// Returns the Text component in textVip.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_textVip(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Text ret = ((Fish.Shop)o).textVip;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textVip on a nil value");
		}
	}

	/// <summary>
	/// Unlike the Text fields, textHigh is a TMPro.TextMeshProUGUI. Lua sees TextMeshPro's bindings
	/// on it, not UnityEngine.UI.Text's.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_textHigh(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			TMPro.TextMeshProUGUI ret = ((Fish.Shop)o).textHigh;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textHigh on a nil value");
		}
	}

	/// <summary>
	/// GameObject fields are pushed with PushSealed, because GameObject is sealed and needs no
	/// lookup of a more derived runtime type. The component fields above use Push.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_vipInfo(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.Shop)o).vipInfo;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index vipInfo on a nil value");
		}
	}

	/// <summary>
	/// vipPro is a Text component, pushed with Push like the other Text fields.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_vipPro(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Text ret = ((Fish.Shop)o).vipPro;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index vipPro on a nil value");
		}
	}

	/// <summary>
	/// Pushes the Fish.ShopGift component held on the Shop, so Lua can use the gift panel's own
	/// bindings.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_gift(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.ShopGift ret = ((Fish.Shop)o).gift;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index gift on a nil value");
		}
	}

	/// <summary>
	/// Pushes the hw_node GameObject, using the same sealed-type push as vipInfo.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_hw_node(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.Shop)o).hw_node;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index hw_node on a nil value");
		}
	}

	/// <summary>
	/// Pushes the fish_node GameObject from the Shop in slot 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_fish_node(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.Shop)o).fish_node;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index fish_node on a nil value");
		}
	}

	/// <summary>
	/// Pushes the GameObject stored in luckyWheelBtnIcon.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_luckyWheelBtnIcon(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.Shop)o).luckyWheelBtnIcon;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index luckyWheelBtnIcon on a nil value");
		}
	}

	/// <summary>
	/// Pushes the GameObject stored in luckyWheelInfo.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_luckyWheelInfo(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.Shop)o).luckyWheelInfo;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index luckyWheelInfo on a nil value");
		}
	}

	/// <summary>
	/// Pushes the GameObject stored in luckyWheelWheel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_luckyWheelWheel(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.Shop)o).luckyWheelWheel;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index luckyWheelWheel on a nil value");
		}
	}

	/// <summary>
	/// Static getter. It reads nothing from the stack, and toluaL_exception gets no object or nil
	/// message because no instance can be nil here.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_productNames(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.PushSealed(L, Fish.Shop.productNames);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The instance setters share this pattern: slot 1 holds the Shop and slot 2 the assigned
	/// value. The cast to Shop happens before slot 2 is checked, so with a nil Shop a bad value in
	/// slot 2 is reported first, and a valid one then fails on the assignment.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_scrollRect(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			// CheckObject<ScrollRect> raises a Lua error if slot 2 holds a value of another type,
			// so the field keeps its old value.
			UnityEngine.UI.ScrollRect arg0 = (UnityEngine.UI.ScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.ScrollRect>(L, 2);
			obj.scrollRect = arg0;
			// An assignment leaves nothing on the stack for Lua, hence 0.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index scrollRect on a nil value");
		}
	}

	/// <summary>
	/// Stores a Button into btnGold. A value in slot 2 that is not a Button is rejected before the
	/// field changes.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_btnGold(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.UI.Button arg0 = (UnityEngine.UI.Button)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Button>(L, 2);
			obj.btnGold = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index btnGold on a nil value");
		}
	}

	/// <summary>
	/// Stores a Button into btnDiamond, following the same Shop-then-value order as set_scrollRect.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_btnDiamond(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.UI.Button arg0 = (UnityEngine.UI.Button)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Button>(L, 2);
			obj.btnDiamond = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index btnDiamond on a nil value");
		}
	}

	/// <summary>
	/// Stores a Button into btnCoupon.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_btnCoupon(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.UI.Button arg0 = (UnityEngine.UI.Button)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Button>(L, 2);
			obj.btnCoupon = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index btnCoupon on a nil value");
		}
	}

	/// <summary>
	/// Stores a Button into btnGift.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_btnGift(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.UI.Button arg0 = (UnityEngine.UI.Button)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Button>(L, 2);
			obj.btnGift = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index btnGift on a nil value");
		}
	}

	/// <summary>
	/// textGold takes an Image, so assigning a Text component from Lua fails the
	/// CheckObject&lt;Image&gt; check.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_textGold(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			obj.textGold = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textGold on a nil value");
		}
	}

	/// <summary>
	/// Stores an Image into textDiamond. A Text in slot 2 is rejected just as it is for textGold.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_textDiamond(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			obj.textDiamond = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textDiamond on a nil value");
		}
	}

	/// <summary>
	/// Stores an Image into textCoupon.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_textCoupon(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			obj.textCoupon = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textCoupon on a nil value");
		}
	}

	/// <summary>
	/// Stores an Image into textGift.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_textGift(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			obj.textGift = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textGift on a nil value");
		}
	}

	/// <summary>
	/// Stores a Slider into slideVip after CheckObject&lt;Slider&gt; accepts slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_slideVip(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.UI.Slider arg0 = (UnityEngine.UI.Slider)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Slider>(L, 2);
			obj.slideVip = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index slideVip on a nil value");
		}
	}

	/// <summary>
	/// Stores a legacy Text component into textCurVip.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_textCurVip(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			obj.textCurVip = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textCurVip on a nil value");
		}
	}

	/// <summary>
	/// Stores a Text component into textNextVip.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_textNextVip(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			obj.textNextVip = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textNextVip on a nil value");
		}
	}

	/// <summary>
	/// Stores a Text component into textMoreCharge.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_textMoreCharge(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			obj.textMoreCharge = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textMoreCharge on a nil value");
		}
	}

	/// <summary>
	/// Stores a Text component into textVip.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_textVip(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			obj.textVip = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textVip on a nil value");
		}
	}

	/// <summary>
	/// textHigh requires a TextMeshProUGUI, so a legacy UnityEngine.UI.Text in slot 2 raises an
	/// error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_textHigh(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			TMPro.TextMeshProUGUI arg0 = (TMPro.TextMeshProUGUI)LuaInterface.ToLua.CheckObject<TMPro.TextMeshProUGUI>(L, 2);
			obj.textHigh = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textHigh on a nil value");
		}
	}

	/// <summary>
	/// The GameObject setters use the non-generic CheckObject overload, which takes a Type
	/// argument. The checked result is then cast to GameObject before it is stored.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_vipInfo(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.vipInfo = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index vipInfo on a nil value");
		}
	}

	/// <summary>
	/// vipPro is a Text field, so it uses the generic CheckObject&lt;Text&gt; like the other Text
	/// setters.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_vipPro(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			obj.vipPro = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index vipPro on a nil value");
		}
	}

	/// <summary>
	/// Stores a Fish.ShopGift component. Values of any other type are rejected by
	/// CheckObject&lt;ShopGift&gt;.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_gift(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			Fish.ShopGift arg0 = (Fish.ShopGift)LuaInterface.ToLua.CheckObject<Fish.ShopGift>(L, 2);
			obj.gift = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index gift on a nil value");
		}
	}

	/// <summary>
	/// Stores a GameObject into hw_node, using the Type-based check shared with vipInfo.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_hw_node(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.hw_node = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index hw_node on a nil value");
		}
	}

	/// <summary>
	/// Stores a GameObject into fish_node.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_fish_node(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.fish_node = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index fish_node on a nil value");
		}
	}

	/// <summary>
	/// Stores a GameObject into luckyWheelBtnIcon.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_luckyWheelBtnIcon(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.luckyWheelBtnIcon = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index luckyWheelBtnIcon on a nil value");
		}
	}

	/// <summary>
	/// Stores a GameObject into luckyWheelInfo.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_luckyWheelInfo(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.luckyWheelInfo = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index luckyWheelInfo on a nil value");
		}
	}

	/// <summary>
	/// Stores a GameObject into luckyWheelWheel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_luckyWheelWheel(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Shop obj = (Fish.Shop)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.luckyWheelWheel = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index luckyWheelWheel on a nil value");
		}
	}

	/// <summary>
	/// Static setter. The new value sits in slot 2, and whatever the assignment was made through in
	/// slot 1 is ignored. A value that is not a Dictionary&lt;int, string&gt; raises a Lua error
	/// and leaves Fish.Shop.productNames unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_productNames(System.IntPtr L)
	{
		try
		{
			Fish.Shop.productNames = (System.Collections.Generic.Dictionary<System.Int32, System.String>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.Int32, System.String>));
			return 0;
		}
		catch (System.Exception e)
		{
			// With no instance involved, the exception is reported without an object or a
			// nil-value message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
