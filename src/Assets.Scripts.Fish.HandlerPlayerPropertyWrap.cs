/*
 * Exposes the Fish.HandlerPlayerProperty component to Lua through ToLua bindings, so Lua scripts
 * can call its methods and read or write its fields. Register must run against a LuaState before
 * any Lua code touches the class, because it attaches every static callback below to a Lua name
 * inside one BeginClass/EndClass block. Each callback reads its arguments from the Lua stack,
 * converts them to C# types, forwards them to the component, and returns how many values it pushed
 * back. All callbacks catch exceptions and turn them into Lua errors instead of letting them cross
 * into native code. Two static members are shared: the _inst field and the read-only inst
 * property.
 */
using System;
using LuaInterface;

public class Fish_HandlerPlayerPropertyWrap
{
	/// <summary>
	/// Builds the Lua-side class table in one pass. Every RegFunction entry maps a Lua name to one
	/// static callback here, and every RegVar pairs a getter with a setter that Lua runs when the
	/// field is read or assigned. A name that is left out of this block cannot be reached from Lua,
	/// even if the component has it.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Declaring UnityEngine.MonoBehaviour as the base type lets Lua look up members of the
		// base class when a name is not registered on this class. Every registration after this
		// line belongs to this class until EndClass closes it.
		L.BeginClass(typeof(Fish.HandlerPlayerProperty), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("SyncUserData", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.SyncUserData));
		L.RegFunction("SetPlayerData", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.SetPlayerData));
		L.RegFunction("OnEvtItemListReceive", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.OnEvtItemListReceive));
		L.RegFunction("RegisterPropertyEvent", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.RegisterPropertyEvent));
		L.RegFunction("ClearEvtList", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.ClearEvtList));
		L.RegFunction("AddMedal", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.AddMedal));
		L.RegFunction("SubStractMedal", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.SubStractMedal));
		L.RegFunction("AddConch", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.AddConch));
		L.RegFunction("SubStractConch", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.SubStractConch));
		L.RegFunction("AddGold", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.AddGold));
		L.RegFunction("AddDiamond", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.AddDiamond));
		L.RegFunction("SubtractGold", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.SubtractGold));
		L.RegFunction("SubtractDiamond", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.SubtractDiamond));
		L.RegFunction("SubtractItem", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.SubtractItem));
		L.RegFunction("AddItem", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.AddItem));
		L.RegFunction("GetItemCount", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.GetItemCount));
		// Lua's == on two of these objects runs op_Equality below, which uses Unity's object
		// comparison instead of Lua's reference comparison.
		L.RegFunction("__eq", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.op_Equality));
		// tostring on an instance uses ToLua's shared string conversion; this wrapper defines no
		// printer of its own.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// _inst is a static field with both a getter and a setter, so Lua can replace the stored
		// instance. It is separate from inst on the last registration line, which can only be
		// read.
		L.RegVar("_inst", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get__inst), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set__inst));
		L.RegVar("evtLists", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_evtLists), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_evtLists));
		L.RegVar("gold", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_gold), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_gold));
		L.RegVar("diamond", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_diamond), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_diamond));
		L.RegVar("medal", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_medal), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_medal));
		L.RegVar("conch", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_conch), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_conch));
		L.RegVar("locking", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_locking), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_locking));
		L.RegVar("freeze", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_freeze), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_freeze));
		L.RegVar("summon", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_summon), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_summon));
		L.RegVar("fury", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_fury), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_fury));
		L.RegVar("laser1", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_laser1), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_laser1));
		L.RegVar("laser2", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_laser2), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_laser2));
		L.RegVar("laser3", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_laser3), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_laser3));
		L.RegVar("laser4", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_laser4), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_laser4));
		L.RegVar("bomb", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_bomb), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_bomb));
		L.RegVar("superBomb", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_superBomb), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_superBomb));
		L.RegVar("compass", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_compass), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_compass));
		L.RegVar("monopoly_dice", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_monopoly_dice), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_monopoly_dice));
		L.RegVar("sysDelta", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_sysDelta), new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.set_sysDelta));
		// The null setter makes inst read-only from Lua; only get_inst serves it.
		L.RegVar("inst", new LuaCSFunction(Fish_HandlerPlayerPropertyWrap.get_inst), null);
		L.EndClass();
	}

	/// <summary>
	/// Every callback carries this attribute so that ahead-of-time compiled platforms such as
	/// IL2CPP can hand the static method to the native Lua runtime as a function pointer. Without
	/// it, registration can fail on those platforms.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SyncUserData(IntPtr L)
	{
		// result holds how many values the callback leaves on the Lua stack. Lua reads that many
		// return values, so 0 here means the Lua call returns nothing.
		int result;
		try
		{
			// The Lua call must pass exactly one value, the instance itself, which is what
			// obj:SyncUserData() supplies. Extra arguments raise an error instead of being
			// ignored.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject checks that stack slot 1 holds a HandlerPlayerProperty and raises an
			// argument error if it does not. The explicit cast only narrows the returned object.
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
			handlerPlayerProperty.SyncUserData();
			result = 0;
		}
		catch (Exception e)
		{
			// Any C# exception, including ones thrown inside the component method, becomes a Lua
			// error here. It must not unwind through the native Lua frames.
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Picks between two SetPlayerData overloads by the runtime type of argument 2, because Lua
	/// values carry no static C# type. MsgUserInfo is tried first, then its nested UData. Any other
	/// value, or an argument count other than two, falls through to the error branch.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetPlayerData(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Only the second argument's type is tested before a branch is chosen. The instance in
			// slot 1 is checked only inside the branch, by CheckObject.
			if (num == 2 && TypeChecker.CheckTypes<Fish.MsgUserInfo>(L, 2))
			{
				Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
				// ToObject is enough here because CheckTypes has already confirmed the type of
				// slot 2, so the cast cannot fail.
				Fish.MsgUserInfo data = (Fish.MsgUserInfo)ToLua.ToObject(L, 2);
				handlerPlayerProperty.SetPlayerData(data);
				result = 0;
			}
			else if (num == 2 && TypeChecker.CheckTypes<Fish.MsgUserInfo.UData>(L, 2))
			{
				// Reached only when slot 2 is not a MsgUserInfo, so a value that matched the first
				// check never arrives here.
				Fish.HandlerPlayerProperty handlerPlayerProperty2 = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
				Fish.MsgUserInfo.UData data2 = (Fish.MsgUserInfo.UData)ToLua.ToObject(L, 2);
				handlerPlayerProperty2.SetPlayerData(data2);
				result = 0;
			}
			else
			{
				// luaL_throw raises the Lua error with this text. Its return value is only
				// assigned to satisfy the method's int result.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.HandlerPlayerProperty.SetPlayerData");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Forwards a variable number of Lua arguments to the component as a single object array. This
	/// is the only method in the class that accepts any argument count.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int OnEvtItemListReceive(IntPtr L)
	{
		int result;
		try
		{
			// num is the total stack size, including the instance in slot 1.
			int num = LuaDLL.lua_gettop(L);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
			// Collects num - 1 values, starting at slot 2. For example,
			// obj:OnEvtItemListReceive(a, b, c) gives num = 4, so three values a, b and c are
			// passed. A call with only the instance gives a count of 0.
			object[] content = ToLua.ToParamsObject(L, 2, num - 1);
			handlerPlayerProperty.OnEvtItemListReceive(content);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Takes a float, a 64-bit integer and an int after the instance, and returns the component's
	/// int result to Lua as a single integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int RegisterPropertyEvent(IntPtr L)
	{
		int result;
		try
		{
			// Exactly four stack values are required: the instance plus three arguments.
			ToLua.CheckArgsCount(L, 4);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
			// luaL_checknumber returns a double, which is narrowed to float here, so precision
			// beyond float is lost.
			float processTime = (float)LuaDLL.luaL_checknumber(L, 2);
			// tolua_checkint64 accepts ToLua's 64-bit integer values as well as plain numbers, so
			// the full long range can reach the component.
			long num = LuaDLL.tolua_checkint64(L, 3);
			// The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
			int count = (int)LuaDLL.luaL_checknumber(L, 4);
			int value = handlerPlayerProperty.RegisterPropertyEvent(processTime, num, count);
			// Pushing the int and returning 1 makes the Lua call evaluate to that number.
			LuaDLL.lua_pushinteger(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Takes only the instance and forwards the call with no arguments and no return value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int ClearEvtList(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
			handlerPlayerProperty.ClearEvtList();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// The medal and conch wrappers share one shape: an instance plus one count, narrowed to int.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddMedal(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
			// The double from Lua is truncated to int, so AddMedal(3.7) adds 3. Any range check or
			// sign check is left to the component.
			int count = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.AddMedal(count);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Same argument handling as AddMedal; the count is truncated to int before SubStractMedal
	/// receives it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SubStractMedal(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
			int count = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.SubStractMedal(count);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Same shape as AddMedal, forwarding the truncated int count to AddConch.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddConch(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
			int count = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.AddConch(count);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Same shape as AddMedal, forwarding the truncated int count to SubStractConch.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SubStractConch(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
			int count = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.SubStractConch(count);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// The gold and diamond wrappers read their count as a 64-bit integer instead of an int,
	/// matching the long gold and diamond fields.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddGold(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
			// tolua_checkint64 raises a Lua error if slot 2 is neither a number nor a ToLua int64
			// value.
			long count = LuaDLL.tolua_checkint64(L, 2);
			handlerPlayerProperty.AddGold(count);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Same 64-bit argument handling as AddGold, forwarding to AddDiamond.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddDiamond(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
			long count = LuaDLL.tolua_checkint64(L, 2);
			handlerPlayerProperty.AddDiamond(count);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Same 64-bit argument handling as AddGold. Whether the balance can go below zero is decided
	/// by SubtractGold, not here.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SubtractGold(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
			long count = LuaDLL.tolua_checkint64(L, 2);
			handlerPlayerProperty.SubtractGold(count);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Same 64-bit argument handling as AddGold, forwarding to SubtractDiamond.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SubtractDiamond(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
			long count = LuaDLL.tolua_checkint64(L, 2);
			handlerPlayerProperty.SubtractDiamond(count);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Accepts two call forms that are told apart by argument count. obj:SubtractItem(id) removes
	/// one item, and obj:SubtractItem(id, n) removes n.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SubtractItem(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Two stack values means the instance and an item id only, so the count defaults to 1
			// in the call below.
			if (num == 2)
			{
				Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
				int itemID = (int)LuaDLL.luaL_checknumber(L, 2);
				// The literal 1 supplies the default count when Lua omits it.
				handlerPlayerProperty.SubtractItem(itemID, 1);
				result = 0;
			}
			else if (num == 3)
			{
				Fish.HandlerPlayerProperty handlerPlayerProperty2 = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
				int itemID2 = (int)LuaDLL.luaL_checknumber(L, 2);
				// The count is truncated like the id, so SubtractItem(5, 2.5) removes 2 of item 5.
				int count = (int)LuaDLL.luaL_checknumber(L, 3);
				handlerPlayerProperty2.SubtractItem(itemID2, count);
				result = 0;
			}
			else
			{
				// Any count other than 2 or 3, including a call with only the instance, raises
				// this error.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.HandlerPlayerProperty.SubtractItem");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Mirrors SubtractItem. obj:AddItem(id) adds one, and obj:AddItem(id, n) adds n.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddItem(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
				int itemID = (int)LuaDLL.luaL_checknumber(L, 2);
				// The default count of 1 is applied here when Lua passes only the item id.
				handlerPlayerProperty.AddItem(itemID, 1);
				result = 0;
			}
			else if (num == 3)
			{
				Fish.HandlerPlayerProperty handlerPlayerProperty2 = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
				int itemID2 = (int)LuaDLL.luaL_checknumber(L, 2);
				int count = (int)LuaDLL.luaL_checknumber(L, 3);
				handlerPlayerProperty2.AddItem(itemID2, count);
				result = 0;
			}
			else
			{
				// Reached for any count other than 2 or 3.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.HandlerPlayerProperty.AddItem");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Returns the component's count for one item id as a Lua integer. The id is truncated like the
	/// other int arguments, so 7.9 queries item 7.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetItemCount(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 1);
			int itemID = (int)LuaDLL.luaL_checknumber(L, 2);
			int value = handlerPlayerProperty.GetItemCount(itemID);
			LuaDLL.lua_pushinteger(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Backs Lua's __eq metamethod. Both operands are cast to UnityEngine.Object, so the comparison
	/// follows Unity's overloaded ==. Under that operator, a destroyed object compares equal to
	/// null.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// No type check is done on the operands. A value that is not a UnityEngine.Object
			// makes the cast throw, and the catch turns that into a Lua error.
			UnityEngine.Object x = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool b = x == y;
			// Exactly one boolean is pushed, which Lua takes as the result of ==.
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Reads the static _inst field, so no instance argument is needed, and pushes it to Lua.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get__inst(IntPtr L)
	{
		int result;
		try
		{
			ToLua.Push(L, Fish.HandlerPlayerProperty._inst);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Instance getters use ToObject and a plain cast instead of CheckObject. A nil or missing
	/// instance makes the field access throw, and the catch below reports it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_evtLists(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			System.Collections.Generic.List<Fish.HandlerPlayerProperty.Property> o2 = handlerPlayerProperty.evtLists;
			// Pushes the list stored in evtLists, typed as a sealed List of Property.
			ToLua.PushSealed<System.Collections.Generic.List<Fish.HandlerPlayerProperty.Property>>(L, o2);
			result = 1;
		}
		catch (Exception e)
		{
			// Passing o and the text lets ToLua's error describe the failure as indexing evtLists
			// on a nil value when the instance was missing.
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index evtLists on a nil value");
		}
		return result;
	}

	/// <summary>
	/// gold is a long, so it is pushed with tolua_pushint64 rather than lua_pushinteger, keeping
	/// the 64-bit type on the Lua side.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_gold(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			long value = handlerPlayerProperty.gold;
			LuaDLL.tolua_pushint64(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index gold on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Same 64-bit push as get_gold, applied to the diamond field.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_diamond(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			long diamond = handlerPlayerProperty.diamond;
			LuaDLL.tolua_pushint64(L, diamond);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index diamond on a nil value");
		}
		return result;
	}

	/// <summary>
	/// medal is an int and fits lua_pushinteger directly. The getters from here to
	/// get_monopoly_dice all share this shape.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_medal(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int value = handlerPlayerProperty.medal;
			LuaDLL.lua_pushinteger(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index medal on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the int conch field; a nil instance is reported through the catch.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_conch(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int conch = handlerPlayerProperty.conch;
			LuaDLL.lua_pushinteger(L, conch);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index conch on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the int locking field as a Lua integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_locking(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int locking = handlerPlayerProperty.locking;
			LuaDLL.lua_pushinteger(L, locking);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index locking on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the int freeze field as a Lua integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_freeze(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int freeze = handlerPlayerProperty.freeze;
			LuaDLL.lua_pushinteger(L, freeze);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index freeze on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the int summon field as a Lua integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_summon(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int summon = handlerPlayerProperty.summon;
			LuaDLL.lua_pushinteger(L, summon);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index summon on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the int fury field as a Lua integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_fury(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int fury = handlerPlayerProperty.fury;
			LuaDLL.lua_pushinteger(L, fury);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index fury on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes laser1. The four laser getters differ only in the field they read.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_laser1(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int laser = handlerPlayerProperty.laser1;
			LuaDLL.lua_pushinteger(L, laser);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index laser1 on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes laser2 with the same int handling as laser1.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_laser2(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int laser = handlerPlayerProperty.laser2;
			LuaDLL.lua_pushinteger(L, laser);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index laser2 on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes laser3 with the same int handling as laser1.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_laser3(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int laser = handlerPlayerProperty.laser3;
			LuaDLL.lua_pushinteger(L, laser);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index laser3 on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes laser4 with the same int handling as laser1.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_laser4(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int laser = handlerPlayerProperty.laser4;
			LuaDLL.lua_pushinteger(L, laser);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index laser4 on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the int bomb field as a Lua integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_bomb(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int bomb = handlerPlayerProperty.bomb;
			LuaDLL.lua_pushinteger(L, bomb);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index bomb on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the int superBomb field as a Lua integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_superBomb(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int superBomb = handlerPlayerProperty.superBomb;
			LuaDLL.lua_pushinteger(L, superBomb);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index superBomb on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the int compass field as a Lua integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_compass(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int compass = handlerPlayerProperty.compass;
			LuaDLL.lua_pushinteger(L, compass);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index compass on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the int monopoly_dice field as a Lua integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_monopoly_dice(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int monopoly_dice = handlerPlayerProperty.monopoly_dice;
			LuaDLL.lua_pushinteger(L, monopoly_dice);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index monopoly_dice on a nil value");
		}
		return result;
	}

	/// <summary>
	/// sysDelta is the only float field exposed here.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_sysDelta(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			float sysDelta = handlerPlayerProperty.sysDelta;
			// The float is widened to double for lua_pushnumber. Widening is exact, so Lua sees
			// the same value.
			LuaDLL.lua_pushnumber(L, (double)sysDelta);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index sysDelta on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the static inst property. This is the only accessor registered for it, because its
	/// setter is null.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_inst(IntPtr L)
	{
		int result;
		try
		{
			ToLua.Push(L, Fish.HandlerPlayerProperty.inst);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Static setter: the new value is read from slot 2, and slot 1 is not used as an instance.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set__inst(IntPtr L)
	{
		int result;
		try
		{
			// CheckObject rejects a value that is not a HandlerPlayerProperty before anything is
			// assigned, so a failed check leaves _inst unchanged.
			Fish.HandlerPlayerProperty._inst = (Fish.HandlerPlayerProperty)ToLua.CheckObject<Fish.HandlerPlayerProperty>(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// The instance setters mirror the getters: slot 1 is the instance, read with ToObject and a
	/// cast, and slot 2 is the new value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_evtLists(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			// The new list is type-checked against the exact List of Property type. A Lua table or
			// any other type raises an error before the field is touched.
			System.Collections.Generic.List<Fish.HandlerPlayerProperty.Property> evtLists = (System.Collections.Generic.List<Fish.HandlerPlayerProperty.Property>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Fish.HandlerPlayerProperty.Property>));
			handlerPlayerProperty.evtLists = evtLists;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index evtLists on a nil value");
		}
		return result;
	}

	/// <summary>
	/// The assigned value is read as a 64-bit integer, so gold keeps its full long range.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_gold(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			// Values outside what tolua_checkint64 accepts raise a Lua error, and the field keeps
			// its previous value.
			long gold = LuaDLL.tolua_checkint64(L, 2);
			handlerPlayerProperty.gold = gold;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index gold on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Same 64-bit assignment as set_gold, for diamond.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_diamond(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			long diamond = LuaDLL.tolua_checkint64(L, 2);
			handlerPlayerProperty.diamond = diamond;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index diamond on a nil value");
		}
		return result;
	}

	/// <summary>
	/// The int setters from here to set_monopoly_dice truncate the Lua number toward zero before
	/// storing it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_medal(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			// For example, obj.medal = 10.6 stores 10, and -1.5 stores -1.
			int medal = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.medal = medal;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index medal on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a truncated int into conch.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_conch(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int conch = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.conch = conch;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index conch on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a truncated int into locking.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_locking(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int locking = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.locking = locking;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index locking on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a truncated int into freeze.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_freeze(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int freeze = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.freeze = freeze;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index freeze on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a truncated int into summon.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_summon(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int summon = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.summon = summon;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index summon on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a truncated int into fury.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_fury(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int fury = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.fury = fury;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index fury on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a truncated int into laser1. The four laser setters differ only in the field they
	/// write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_laser1(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int laser = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.laser1 = laser;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index laser1 on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a truncated int into laser2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_laser2(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int laser = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.laser2 = laser;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index laser2 on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a truncated int into laser3.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_laser3(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int laser = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.laser3 = laser;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index laser3 on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a truncated int into laser4.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_laser4(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int laser = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.laser4 = laser;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index laser4 on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a truncated int into bomb.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_bomb(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int bomb = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.bomb = bomb;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index bomb on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a truncated int into superBomb.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_superBomb(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int superBomb = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.superBomb = superBomb;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index superBomb on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a truncated int into compass.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_compass(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int compass = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.compass = compass;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index compass on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a truncated int into monopoly_dice.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_monopoly_dice(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			int monopoly_dice = (int)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.monopoly_dice = monopoly_dice;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index monopoly_dice on a nil value");
		}
		return result;
	}

	/// <summary>
	/// The reverse of get_sysDelta: a Lua number is narrowed to the float field.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_sysDelta(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.HandlerPlayerProperty handlerPlayerProperty = (Fish.HandlerPlayerProperty)o;
			// Narrowing from double to float can round. For example, 0.1 is stored as the nearest
			// float, so reading it back through get_sysDelta gives a slightly different double.
			float sysDelta = (float)LuaDLL.luaL_checknumber(L, 2);
			handlerPlayerProperty.sysDelta = sysDelta;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index sysDelta on a nil value");
		}
		return result;
	}
}
