// Stand-in for ToLua's LuaInterface.LuaDLL (the tolua native library): the lua_*/luaL_* calls hand
// on to KeraLua (real Lua 5.4), the tolua_* ones are written on top. No call here raises a Lua error
// from C#: a failed check throws LuaException, which the binding code turns into the Lua error
// (toluaL_exception / luaL_throw push the message and return LuaDLL.ErrorResult).
using System;
using System.Runtime.InteropServices;
using KeraLua;

namespace LuaInterface
{
    /// <summary>A C# function callable from Lua: reads its arguments from L, returns how many results it pushed.</summary>
    public delegate int LuaCSFunction(IntPtr luaState);

    /// <summary>Marks a function handed to Lua (needed by Unity's AOT builds; a marker here).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    /// <summary>A Lua error seen from C#, or an argument error raised by the binding checks.</summary>
    public class LuaException : Exception
    {
        public LuaException(string msg) : base(msg) { }
        public LuaException(string msg, Exception inner) : base(msg, inner) { }
    }

    public enum LuaTypes
    {
        LUA_TNONE = -1, LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TLIGHTUSERDATA = 2, LUA_TNUMBER = 3,
        LUA_TSTRING = 4, LUA_TTABLE = 5, LUA_TFUNCTION = 6, LUA_TUSERDATA = 7, LUA_TTHREAD = 8,
    }

    public enum LuaGCOptions
    {
        LUA_GCSTOP = 0, LUA_GCRESTART = 1, LUA_GCCOLLECT = 2, LUA_GCCOUNT = 3, LUA_GCCOUNTB = 4,
        LUA_GCSTEP = 5, LUA_GCINC = 10, LUA_GCGEN = 11,
    }

    public static class LuaDLL
    {
        /// <summary>What a bound function returns after pushing an error message: the caller raises it in Lua.</summary>
        public const int ErrorResult = -1;

        /// <summary>Name of the C# function Lua is calling now, for argument errors.</summary>
        [ThreadStatic] internal static string currentFunction;

        [ThreadStatic] static Lua last;

        /// <summary>The KeraLua object of a state or thread pointer.</summary>
        internal static Lua K(IntPtr L)
        {
            var l = last;
            if (l != null && l.Handle == L) return l;
            return last = Lua.FromIntPtr(L);
        }

        public static int lua_gettop(IntPtr L) { return K(L).GetTop(); }
        public static void lua_settop(IntPtr L, int top) { K(L).SetTop(top); }
        public static void lua_pop(IntPtr L, int n) { K(L).Pop(n); }
        public static int lua_absindex(IntPtr L, int idx) { return K(L).AbsIndex(idx); }

        public static LuaTypes lua_type(IntPtr L, int idx) { return (LuaTypes)(int)K(L).Type(idx); }
        public static string luaL_typename(IntPtr L, int idx) { return K(L).TypeName(idx); }
        public static bool lua_isnumber(IntPtr L, int idx) { return K(L).IsNumber(idx); }
        public static bool lua_isinteger(IntPtr L, int idx) { return K(L).IsInteger(idx); }
        public static bool lua_isboolean(IntPtr L, int idx) { return K(L).IsBoolean(idx); }

        public static void lua_pushnil(IntPtr L) { K(L).PushNil(); }
        public static void lua_pushboolean(IntPtr L, bool value) { K(L).PushBoolean(value); }
        public static void lua_pushinteger(IntPtr L, long n) { K(L).PushInteger(n); }
        public static void lua_pushnumber(IntPtr L, double n) { K(L).PushNumber(n); }
        public static void lua_pushstring(IntPtr L, string s) { K(L).PushString(s); }

        public static bool lua_toboolean(IntPtr L, int idx) { return K(L).ToBoolean(idx); }
        public static double lua_tonumber(IntPtr L, int idx) { return K(L).ToNumber(idx); }
        public static long lua_tointeger(IntPtr L, int idx) { return K(L).ToInteger(idx); }
        public static string lua_tostring(IntPtr L, int idx) { return K(L).ToString(idx, false); }
        public static IntPtr lua_touserdata(IntPtr L, int idx) { return K(L).ToUserData(idx); }

        public static void lua_createtable(IntPtr L, int narr, int nrec) { K(L).CreateTable(narr, nrec); }
        public static LuaTypes lua_rawget(IntPtr L, int idx) { return (LuaTypes)(int)K(L).RawGet(idx); }
        public static void lua_rawset(IntPtr L, int idx) { K(L).RawSet(idx); }
        public static LuaTypes lua_rawgeti(IntPtr L, int idx, long n) { return (LuaTypes)(int)K(L).RawGetInteger(idx, n); }
        public static int lua_rawlen(IntPtr L, int idx) { return K(L).RawLen(idx); }
        public static bool lua_getmetatable(IntPtr L, int idx) { return K(L).GetMetaTable(idx); }

        public static double luaL_checknumber(IntPtr L, int idx)
        {
            double? n = K(L).ToNumberX(idx);
            if (n == null) luaL_typerror(L, idx, "number");
            return n.Value;
        }

        public static bool luaL_checkboolean(IntPtr L, int idx)
        {
            if (!lua_isboolean(L, idx)) luaL_typerror(L, idx, "boolean");
            return lua_toboolean(L, idx);
        }

        public static long tolua_checkint64(IntPtr L, int idx)
        {
            long? n = K(L).ToIntegerX(idx);
            if (n != null) return n.Value;
            if (lua_isnumber(L, idx)) luaL_argerror(L, idx, "number has no integer representation");
            luaL_typerror(L, idx, "int64");
            return 0;
        }

        public static void tolua_pushint64(IntPtr L, long n) { K(L).PushInteger(n); }

        /// <summary>Throws the argument error "bad argument #idx to 'f' (t expected, got u)".</summary>
        public static int luaL_typerror(IntPtr L, int idx, string tname, string got = null)
        {
            return luaL_argerror(L, idx, string.Format("{0} expected, got {1}", tname, got ?? luaL_typename(L, idx)));
        }

        public static int luaL_argerror(IntPtr L, int idx, string extramsg)
        {
            throw new LuaException(string.Format("bad argument #{0} to '{1}' ({2})", idx, currentFunction ?? "?", extramsg));
        }

        /// <summary>Raises message as a Lua error once the bound function returns the result.</summary>
        public static int luaL_throw(IntPtr L, string message)
        {
            K(L).PushString(message);
            return ErrorResult;
        }

        public static int toluaL_exception(IntPtr L, Exception e)
        {
            return luaL_throw(L, e.Message);
        }

        /// <summary>As toluaL_exception, but when the receiver o is nil (or a destroyed object) the error reads msg.</summary>
        public static int toluaL_exception(IntPtr L, Exception e, object o, string msg = null)
        {
            if (msg != null && (o == null || o.Equals(null))) e = new LuaException(msg, e);
            return toluaL_exception(L, e);
        }

        internal static int ReadHandle(IntPtr userdata) { return Marshal.ReadInt32(userdata); }
    }
}
