// Stand-in for ToLua's LuaInterface.ToLua, TypeChecker and StackTraits (ToLua): moving values between
// the Lua stack and C#. Numbers come to C# as double, strings as string, tables as LuaTable,
// functions as LuaFunction and C# objects as themselves; C# values go to Lua as the matching Lua
// value, a Vector3 as a table {x, y, z}, any other object as a userdata of its registered class.
// A failed Check* throws LuaException, which the binding code raises as the Lua error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;

namespace LuaInterface
{
    public static class ToLua
    {
        public static void CheckArgsCount(IntPtr L, int count)
        {
            int c = LuaDLL.lua_gettop(L);
            if (c != count) throw new LuaException(string.Format("no overload for method takes '{0}' arguments", c));
        }

        public static object ToObject(IntPtr L, int pos)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TBOOLEAN: return LuaDLL.lua_toboolean(L, pos);
                case LuaTypes.LUA_TNUMBER: return LuaDLL.lua_tonumber(L, pos);
                case LuaTypes.LUA_TSTRING: return LuaDLL.lua_tostring(L, pos);
                case LuaTypes.LUA_TUSERDATA: return LuaState.Get(L).GetObject(L, pos);
                // Every table comes back as a LuaTable in this stub, including a Vector3 table
                // made by Push. ToLua reads tables of its Lua value types, such as Vector3, back
                // as those structs.
                case LuaTypes.LUA_TTABLE:
                    LuaState state = LuaState.Get(L);
                    return new LuaTable(state.Ref(L, pos), state);
                case LuaTypes.LUA_TFUNCTION:
                    state = LuaState.Get(L);
                    return new LuaFunction(state.Ref(L, pos), state);
                default: return null;
            }
        }

        public static string ToString(IntPtr L, int pos)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TSTRING: return LuaDLL.lua_tostring(L, pos);
                case LuaTypes.LUA_TUSERDATA: return ToObject(L, pos) as string;
                default: return null;
            }
        }

        public static string CheckString(IntPtr L, int pos)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TNIL:
                case LuaTypes.LUA_TNONE: return null;
                case LuaTypes.LUA_TSTRING:
                case LuaTypes.LUA_TNUMBER: return LuaDLL.lua_tostring(L, pos);
                case LuaTypes.LUA_TUSERDATA when ToObject(L, pos) is string s: return s;
                default: LuaDLL.luaL_typerror(L, pos, "string"); return null;
            }
        }

        public static object CheckObject<T>(IntPtr L, int pos)
        {
            return CheckObject(L, pos, typeof(T));
        }

        /// <summary>The C# object at pos if it is a type (nil gives null for a reference type).</summary>
        public static object CheckObject(IntPtr L, int pos, Type type)
        {
            LuaTypes lt = LuaDLL.lua_type(L, pos);
            if ((lt == LuaTypes.LUA_TNIL || lt == LuaTypes.LUA_TNONE) && !type.IsValueType) return null;
            object obj = lt == LuaTypes.LUA_TUSERDATA ? ToObject(L, pos) : null;
            if (obj != null && type.IsInstanceOfType(obj)) return obj;
            LuaDLL.luaL_typerror(L, pos, LuaState.TypeName(type), obj != null ? LuaState.TypeName(obj.GetType()) : null);
            return null;
        }

        /// <summary>A Lua function at pos as a delegate of type T (nil gives null).</summary>
        public static T CheckDelegate<T>(IntPtr L, int pos) where T : Delegate
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TNIL:
                case LuaTypes.LUA_TNONE: return null;
                case LuaTypes.LUA_TFUNCTION: return (T)CreateDelegate(typeof(T), (LuaFunction)ToObject(L, pos));
                case LuaTypes.LUA_TUSERDATA when ToObject(L, pos) is T d: return d;
                default: LuaDLL.luaL_typerror(L, pos, LuaState.TypeName(typeof(T))); return null;
            }
        }

        static Delegate CreateDelegate(Type type, LuaFunction func)
        {
            MethodInfo invoke = type.GetMethod("Invoke");
            var ps = new List<ParameterExpression>();
            var args = new List<Expression>();
            foreach (ParameterInfo p in invoke.GetParameters())
            {
                var pe = Expression.Parameter(p.ParameterType, p.Name);
                ps.Add(pe);
                args.Add(Expression.Convert(pe, typeof(object)));
            }
            Expression body = Expression.Call(Expression.Constant(func), typeof(LuaFunction).GetMethod(nameof(LuaFunction.InvokeAs), BindingFlags.Instance | BindingFlags.NonPublic),
                Expression.NewArrayInit(typeof(object), args), Expression.Constant(invoke.ReturnType, typeof(Type)));
            if (invoke.ReturnType != typeof(void)) body = Expression.Convert(body, invoke.ReturnType);
            return Expression.Lambda(type, body, ps).Compile();
        }

        public static T[] CheckNumberArray<T>(IntPtr L, int pos)
        {
            return CheckArray<T>(L, pos, LuaTypes.LUA_TNUMBER);
        }

        public static T[] CheckObjectArray<T>(IntPtr L, int pos)
        {
            return CheckArray<T>(L, pos, LuaTypes.LUA_TUSERDATA);
        }

        public static string[] CheckStringArray(IntPtr L, int pos)
        {
            return CheckArray<string>(L, pos, LuaTypes.LUA_TSTRING);
        }

        /// <summary>A C# array at pos, or a Lua sequence whose items are all of Lua type item (or nil).</summary>
        static T[] CheckArray<T>(IntPtr L, int pos, LuaTypes item)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TNIL:
                case LuaTypes.LUA_TNONE: return null;
                case LuaTypes.LUA_TUSERDATA when ToObject(L, pos) is T[] a: return a;
                case LuaTypes.LUA_TTABLE:
                    pos = LuaDLL.lua_absindex(L, pos);
                    int n = LuaDLL.lua_rawlen(L, pos);
                    var r = new T[n];
                    for (int i = 0; i < n; i++)
                    {
                        LuaTypes t = LuaDLL.lua_rawgeti(L, pos, i + 1);
                        object o = ToObject(L, -1);
                        string got = LuaDLL.luaL_typename(L, -1);
                        LuaDLL.lua_pop(L, 1);
                        if (t != LuaTypes.LUA_TNIL && (t != item || (item == LuaTypes.LUA_TUSERDATA && !(o is T))))
                            LuaDLL.luaL_typerror(L, pos, LuaState.TypeName(typeof(T[])), "table with a " + got + " item");
                        r[i] = (T)ChangeType(o, typeof(T));
                    }
                    return r;
                default: LuaDLL.luaL_typerror(L, pos, LuaState.TypeName(typeof(T[]))); return null;
            }
        }

        /// <summary>A C# array at pos, or the items of a Lua sequence, without checks.</summary>
        public static T[] ToObjectArray<T>(IntPtr L, int pos)
        {
            if (LuaDLL.lua_type(L, pos) != LuaTypes.LUA_TTABLE) return ToObject(L, pos) as T[];
            pos = LuaDLL.lua_absindex(L, pos);
            int n = LuaDLL.lua_rawlen(L, pos);
            var r = new T[n];
            for (int i = 0; i < n; i++)
            {
                LuaDLL.lua_rawgeti(L, pos, i + 1);
                r[i] = (T)ChangeType(ToObject(L, -1), typeof(T));
                LuaDLL.lua_pop(L, 1);
            }
            return r;
        }

        public static string[] CheckParamsString(IntPtr L, int pos, int count)
        {
            var r = new string[Math.Max(0, count)];
            for (int i = 0; i < r.Length; i++) r[i] = CheckString(L, pos + i);
            return r;
        }

        public static object[] ToParamsObject(IntPtr L, int pos, int count)
        {
            var r = new object[Math.Max(0, count)];
            for (int i = 0; i < r.Length; i++) r[i] = ToObject(L, pos + i);
            return r;
        }

        public static void Push(IntPtr L, object o)
        {
            switch (o)
            {
                case null: LuaDLL.lua_pushnil(L); break;
                case string s: LuaDLL.lua_pushstring(L, s); break;
                case bool b: LuaDLL.lua_pushboolean(L, b); break;
                case int or long or short or sbyte or byte or ushort or uint: LuaDLL.lua_pushinteger(L, Convert.ToInt64(o)); break;
                case float or double or decimal or ulong: LuaDLL.lua_pushnumber(L, Convert.ToDouble(o)); break;
                case LuaBaseRef r: r.Push(L); break;
                // Pushed as a plain table holding only x, y and z, with no metatable, so Vector3
                // methods and operators are missing in Lua. In ToLua, a Vector3 arrives as an
                // instance of its Lua Vector3 class.
                case UnityEngine.Vector3 v:
                    LuaDLL.lua_createtable(L, 0, 3);
                    SetNumber(L, "x", v.x);
                    SetNumber(L, "y", v.y);
                    SetNumber(L, "z", v.z);
                    break;
                default: PushObject(L, o); break;
            }
        }

        static void SetNumber(IntPtr L, string key, double value)
        {
            LuaDLL.lua_pushstring(L, key);
            LuaDLL.lua_pushnumber(L, value);
            LuaDLL.lua_rawset(L, -3);
        }

        /// <summary>Pushes o as a userdata of its class (the same userdata each time for the same object).</summary>
        public static void PushObject(IntPtr L, object o)
        {
            LuaState.Get(L).PushObject(L, o);
        }

        public static void PushSealed<T>(IntPtr L, T o)
        {
            PushObject(L, o);
        }

        /// <summary>Pushes a copy of a struct as a userdata: changes made in Lua do not reach the original.</summary>
        public static void PushValue<T>(IntPtr L, T o) where T : struct
        {
            PushObject(L, o);
        }

        public static int op_ToString(IntPtr L)
        {
            if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE && LuaDLL.lua_getmetatable(L, 1))
            {
                LuaDLL.lua_pushstring(L, ".name");
                LuaDLL.lua_rawget(L, -2);
                return 1;
            }
            object obj = ToObject(L, 1);
            LuaDLL.lua_pushstring(L, obj != null ? obj.ToString() : "nil");
            return 1;
        }

        /// <summary>value as type t: numbers and enums converted, null as the type's default.</summary>
        internal static object ChangeType(object value, Type t)
        {
            if (value == null) return t.IsValueType && Nullable.GetUnderlyingType(t) == null ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(value)) return value;
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
            throw new InvalidCastException(string.Format("cannot convert {0} to {1}", LuaState.TypeName(value.GetType()), LuaState.TypeName(t)));
        }
    }

    /// <summary>Overload choice in the binding code: whether the Lua values from pos on suit the C# types.</summary>
    public static class TypeChecker
    {
        public static bool CheckTypes<T1>(IntPtr L, int pos)
        {
            return CheckType(typeof(T1), L, pos);
        }

        public static bool CheckTypes<T1, T2>(IntPtr L, int pos)
        {
            return CheckType(typeof(T1), L, pos) && CheckType(typeof(T2), L, pos + 1);
        }

        public static bool CheckTypes<T1, T2, T3>(IntPtr L, int pos)
        {
            return CheckType(typeof(T1), L, pos) && CheckType(typeof(T2), L, pos + 1) && CheckType(typeof(T3), L, pos + 2);
        }

        public static bool CheckType(Type t, IntPtr L, int pos)
        {
            if (t == typeof(object)) return true;
            Type u = Nullable.GetUnderlyingType(t);
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TNIL:
                case LuaTypes.LUA_TNONE: return !t.IsValueType || u != null;
                case LuaTypes.LUA_TNUMBER: t = u ?? t; return t.IsPrimitive && t != typeof(bool) && t != typeof(char) || t.IsEnum || t == typeof(decimal);
                case LuaTypes.LUA_TSTRING: return t == typeof(string);
                case LuaTypes.LUA_TBOOLEAN: return (u ?? t) == typeof(bool);
                case LuaTypes.LUA_TUSERDATA:
                    object o = ToLua.ToObject(L, pos);
                    return o != null && t.IsInstanceOfType(o);
                // A table matches only LuaTable or an array here, so no overload with a Vector3
                // parameter accepts the table that Push makes for a Vector3. ToLua's checker
                // accepts its Lua Vector3 values for such parameters.
                case LuaTypes.LUA_TTABLE: return t == typeof(LuaTable) || t.IsArray;
                case LuaTypes.LUA_TFUNCTION: return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
                default: return false;
            }
        }
    }

    /// <summary>Reads a Lua value as T (numbers converted, a userdata unboxed).</summary>
    public static class StackTraits<T>
    {
        public static T To(IntPtr L, int pos)
        {
            return (T)ToLua.ChangeType(ToLua.ToObject(L, pos), typeof(T));
        }
    }
}
