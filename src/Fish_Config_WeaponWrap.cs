/*
 * Binds Fish.Config.Weapon to Lua with the same ToLua scheme: Register creates a class table
 * holding a zero-argument New constructor, a __tostring hook and seven field accessors. Each
 * getter reads the Weapon from Lua stack slot 1 and pushes one value, and each setter takes the
 * Weapon from slot 1 and the new value from slot 2 and stores it. cooldown is the only float
 * field, so its getter pushes a Lua number and its setter narrows the incoming double to float.
 * The other numeric fields are truncated to int. Exceptions in any callback go back to Lua as
 * errors.
 */
using System;
using LuaInterface;

public class Fish_Config_WeaponWrap
{
    /// <summary>
    /// Must be called on the LuaState before Lua uses Weapon. Accessors are attached only while the
    /// class opened by BeginClass is still open, so any addition goes before EndClass.
    /// </summary>
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(Fish.Config.Weapon), typeof(object), null);
        L.RegFunction("New", _CreateFish_Config_Weapon);
        L.RegFunction("__tostring", ToLua.op_ToString);
        // Lua-visible names match the C# field names one to one, so renaming a field means
        // changing this string and both callbacks.
        L.RegVar("weaponId", get_weaponId, set_weaponId);
        L.RegVar("weaponCost", get_weaponCost, set_weaponCost);
        L.RegVar("multiple", get_multiple, set_multiple);
        L.RegVar("cooldown", get_cooldown, set_cooldown);
        L.RegVar("bulletSpeed", get_bulletSpeed, set_bulletSpeed);
        L.RegVar("weaponName", get_weaponName, set_weaponName);
        L.RegVar("addition", get_addition, set_addition);
        L.EndClass();
    }

    /// <summary>
    /// Accepts only an empty argument list. New() returns a weapon with every field at its default,
    /// and any argument, as in New(1), raises the constructor error.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateFish_Config_Weapon(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            if (count == 0)
            {
                Fish.Config.Weapon obj = new Fish.Config.Weapon();
                ToLua.PushObject(L, obj);
                return 1;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.Config.Weapon.New");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Shared getter pattern: take the receiver from slot 1, cast it, push one value and return 1.
    /// A nil or wrong-typed receiver throws inside try, and the catch reports it with the field
    /// name.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_weaponId(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Weapon obj = (Fish.Config.Weapon)o;
            LuaDLL.lua_pushinteger(L, obj.weaponId);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index weaponId on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_weaponCost(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Weapon obj = (Fish.Config.Weapon)o;
            LuaDLL.lua_pushinteger(L, obj.weaponCost);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index weaponCost on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_multiple(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Weapon obj = (Fish.Config.Weapon)o;
            LuaDLL.lua_pushinteger(L, obj.multiple);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index multiple on a nil value");
        }
    }

    /// <summary>
    /// cooldown is a float, so it is pushed with lua_pushnumber and keeps its fraction, so 0.5
    /// arrives in Lua as 0.5.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_cooldown(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Weapon obj = (Fish.Config.Weapon)o;
            LuaDLL.lua_pushnumber(L, obj.cooldown);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index cooldown on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_bulletSpeed(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Weapon obj = (Fish.Config.Weapon)o;
            LuaDLL.lua_pushinteger(L, obj.bulletSpeed);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index bulletSpeed on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_weaponName(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Weapon obj = (Fish.Config.Weapon)o;
            LuaDLL.lua_pushstring(L, obj.weaponName);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index weaponName on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_addition(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Weapon obj = (Fish.Config.Weapon)o;
            LuaDLL.lua_pushinteger(L, obj.addition);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index addition on a nil value");
        }
    }

    /// <summary>
    /// Setter pattern: the receiver is resolved before the value is checked, and returning 0 leaves
    /// no result for Lua.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_weaponId(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Weapon obj = (Fish.Config.Weapon)o;
            // A non-number in slot 2 raises a Lua error first. Otherwise the cast to int drops the
            // fraction, so a Lua value of 10.9 becomes 10.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.weaponId = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index weaponId on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_weaponCost(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Weapon obj = (Fish.Config.Weapon)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.weaponCost = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index weaponCost on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_multiple(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Weapon obj = (Fish.Config.Weapon)o;
            // multiple uses the same truncating int conversion, so 2.5 is stored as 2.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.multiple = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index multiple on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_cooldown(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Weapon obj = (Fish.Config.Weapon)o;
            // Unlike the int setters, this one keeps the fraction: 0.35 survives, only narrowed
            // from double to float precision.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            obj.cooldown = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index cooldown on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_bulletSpeed(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Weapon obj = (Fish.Config.Weapon)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.bulletSpeed = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index bulletSpeed on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_weaponName(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Weapon obj = (Fish.Config.Weapon)o;
            // The weapon name goes through CheckString rather than a number check.
            string arg0 = ToLua.CheckString(L, 2);
            obj.weaponName = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index weaponName on a nil value");
        }
    }

    /// <summary>
    /// addition is an int field, so its setter shares the truncating conversion of the other
    /// integer setters.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_addition(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Fish.Config.Weapon obj = (Fish.Config.Weapon)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.addition = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index addition on a nil value");
        }
    }
}
