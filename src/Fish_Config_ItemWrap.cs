/*
 * Exposes Fish.Config.Item to Lua through the ToLua bridge. Register builds a Lua class table: its
 * New entry creates an empty Item, and each of its fourteen fields maps to a getter and setter
 * pair. Every callback reads the Item from Lua stack slot 1, so the item must be the receiver, as
 * it is in field access such as item.price. Getters push one value and return 1, while setters
 * read the new value from slot 2, store it and return 0. Exceptions inside any callback are caught
 * and turned into a Lua error.
 */
using System;
using LuaInterface;

public class Fish_Config_ItemWrap
{
    /// <summary>
    /// Must run on the LuaState before Lua code touches Item. Every registration between BeginClass
    /// and EndClass is attached to that class, so any new field belongs between those two calls.
    /// </summary>
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(Fish.Config.Item), typeof(object), null);
        // New maps to the constructor callback below, which Lua calls with no arguments.
        L.RegFunction("New", _CreateFish_Config_Item);
        // __tostring is the Lua metamethod behind tostring() and is routed to the shared ToLua
        // helper.
        L.RegFunction("__tostring", ToLua.op_ToString);
        // Each RegVar pairs a Lua-visible name with its getter and setter. The string is what Lua
        // code indexes, so it has to stay in step with the C# field that both callbacks read and
        // write.
        L.RegVar("itemId", get_itemId, set_itemId);
        L.RegVar("skillId", get_skillId, set_skillId);
        L.RegVar("value", get_value, set_value);
        L.RegVar("maxNumber", get_maxNumber, set_maxNumber);
        L.RegVar("price", get_price, set_price);
        L.RegVar("icon", get_icon, set_icon);
        L.RegVar("bigIcon", get_bigIcon, set_bigIcon);
        L.RegVar("itemName", get_itemName, set_itemName);
        L.RegVar("itemDesc", get_itemDesc, set_itemDesc);
        // actions is the only array field, so its getter and setter move a whole string array
        // rather than a scalar.
        L.RegVar("actions", get_actions, set_actions);
        L.RegVar("trade_limit", get_trade_limit, set_trade_limit);
        L.RegVar("serve_id", get_serve_id, set_serve_id);
        L.RegVar("light_effect", get_light_effect, set_light_effect);
        L.RegVar("light_effect2", get_light_effect2, set_light_effect2);
        // EndClass closes the class opened by BeginClass and has to come after every registration
        // for it.
        L.EndClass();
    }

    /// <summary>
    /// Builds a new Item with default field values (zeros and nulls) and hands it to Lua. Callers
    /// fill the fields afterwards through the setters.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateFish_Config_Item(IntPtr L)
    {
        try
        {
            // lua_gettop gives the number of arguments passed: 0 for New() and 1 for New(x).
            int count = LuaDLL.lua_gettop(L);

            // Only the empty argument list is accepted, so every field starts at its C# default.
            if (count == 0)
            {
                Fish.Config.Item obj = new Fish.Config.Item();
                // PushObject wraps the C# object as Lua userdata, so later field access reaches
                // the getters and setters registered above.
                ToLua.PushObject(L, obj);
                return 1;
            }

            // Any argument count other than zero ends here with a Lua error naming the
            // constructor.
            return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.Config.Item.New");
        }
        catch (Exception e)
        {
            // The exception is turned into a Lua error instead of crossing the native callback
            // boundary.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Reads itemId for Lua, and every getter in this class repeats the same shape. The attribute
    /// lets the static method be handed to native Lua code as a callback under ahead-of-time
    /// compilation.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_itemId(IntPtr L)
    {
        // o is declared outside try so the catch block can pass the receiver, possibly null, to
        // the error helper along with the nil-index message.
        object o = null;

        try
        {
            // Slot 1 holds the receiver. A nil there yields null, and the field read below then
            // throws, which lands in the catch.
            o = ToLua.ToObject(L, 1);
            // A receiver of another type makes this cast throw InvalidCastException, which the
            // same catch reports.
            Fish.Config.Item obj = (Fish.Config.Item)o;
            // The int is pushed as a Lua integer, and returning 1 tells Lua that one result is on
            // the stack.
            LuaDLL.lua_pushinteger(L, obj.itemId);
            return 1;
        }
        catch (Exception e)
        {
            // The message assumes a nil receiver, but any exception from the body reaches this
            // same line.
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index itemId on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_skillId(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            LuaDLL.lua_pushinteger(L, obj.skillId);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index skillId on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_value(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            LuaDLL.lua_pushinteger(L, obj.value);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index value on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_maxNumber(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            LuaDLL.lua_pushinteger(L, obj.maxNumber);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index maxNumber on a nil value");
        }
    }

    /// <summary>
    /// price is read the same way as itemId, as a plain int pushed unchanged.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_price(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            LuaDLL.lua_pushinteger(L, obj.price);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index price on a nil value");
        }
    }

    /// <summary>
    /// String getters use lua_pushstring instead of lua_pushinteger, and the rest of the pattern
    /// matches the integer getters.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_icon(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            LuaDLL.lua_pushstring(L, obj.icon);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index icon on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_bigIcon(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            LuaDLL.lua_pushstring(L, obj.bigIcon);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index bigIcon on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_itemName(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            LuaDLL.lua_pushstring(L, obj.itemName);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index itemName on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_itemDesc(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            LuaDLL.lua_pushstring(L, obj.itemDesc);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index itemDesc on a nil value");
        }
    }

    /// <summary>
    /// The array getter pushes the field as one object rather than as separate Lua values.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_actions(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            // Typing the field as System.Array selects the array overload of ToLua.Push.
            Array actions = obj.actions;
            ToLua.Push(L, actions);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index actions on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_trade_limit(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            LuaDLL.lua_pushinteger(L, obj.trade_limit);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index trade_limit on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_serve_id(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            LuaDLL.lua_pushinteger(L, obj.serve_id);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index serve_id on a nil value");
        }
    }

    /// <summary>
    /// light_effect and light_effect2 are independent int fields, each with its own getter.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_light_effect(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            LuaDLL.lua_pushinteger(L, obj.light_effect);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index light_effect on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_light_effect2(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            LuaDLL.lua_pushinteger(L, obj.light_effect2);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index light_effect2 on a nil value");
        }
    }

    /// <summary>
    /// Writes itemId from Lua, as in item.itemId = 5. Every setter here keeps the same order: take
    /// the receiver from slot 1, validate the value in slot 2, then assign.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_itemId(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            // luaL_checknumber raises a Lua error unless slot 2 holds a number. The double is then
            // cast to int, which drops any fraction, so 3.7 stores 3 and -2.5 stores -2.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.itemId = arg0;
            // Returning 0 means the setter leaves no result for Lua.
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index itemId on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_skillId(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.skillId = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index skillId on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_value(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.value = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index value on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_maxNumber(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.maxNumber = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index maxNumber on a nil value");
        }
    }

    /// <summary>
    /// A price of 99.9 sent from Lua is stored as 99 because of the int cast.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_price(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.price = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index price on a nil value");
        }
    }

    /// <summary>
    /// String setters read slot 2 with ToLua.CheckString instead of luaL_checknumber and store the
    /// result as is.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_icon(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            string arg0 = ToLua.CheckString(L, 2);
            obj.icon = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index icon on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_bigIcon(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            string arg0 = ToLua.CheckString(L, 2);
            obj.bigIcon = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index bigIcon on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_itemName(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            string arg0 = ToLua.CheckString(L, 2);
            obj.itemName = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index itemName on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_itemDesc(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            string arg0 = ToLua.CheckString(L, 2);
            obj.itemDesc = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index itemDesc on a nil value");
        }
    }

    /// <summary>
    /// Replaces the whole actions array with one built from the Lua value in slot 2, and nothing is
    /// merged with the previous array.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_actions(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            // CheckStringArray converts the Lua value into the string[] that the field expects.
            string[] arg0 = ToLua.CheckStringArray(L, 2);
            obj.actions = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index actions on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_trade_limit(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.trade_limit = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index trade_limit on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_serve_id(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.serve_id = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index serve_id on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_light_effect(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.light_effect = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index light_effect on a nil value");
        }
    }

    /// <summary>
    /// Setter for light_effect2, which, like the other integer setters, truncates a fractional Lua
    /// number toward zero.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_light_effect2(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Item obj = (Fish.Config.Item)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.light_effect2 = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index light_effect2 on a nil value");
        }
    }
}
