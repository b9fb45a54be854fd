// Stand-in for the lua-cjson module ToLua ships (cjson and cjson.safe), on Newtonsoft.Json:
// cjson.encode(value) and cjson.decode(text), with cjson.null for JSON null. As in cjson, a table
// whose keys are 1..n is an array, an empty table is {}, and number keys of objects become strings.
// cjson.safe returns nil and the message instead of raising an error.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using KeraLua;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LuaInterface
{
    static class CJson
    {
        const int MaxDepth = 1000;
        static readonly LuaCSFunction encode = Encode, decode = Decode;

        const string MakeSafe = @"
local cjson = ...
local safe = {}
for k, v in pairs(cjson) do safe[k] = v end
for _, name in ipairs({'encode', 'decode'}) do
    local f = cjson[name]
    safe[name] = function(...)
        local ok, r = pcall(f, ...)
        if ok then return r end
        return nil, r
    end
end
return safe
";

        internal static void Open(LuaState state)
        {
            var lua = LuaDLL.K(state.L);
            int top = lua.GetTop();
            lua.GetField(LuaRegistry.Index, "_LOADED");
            // The module gets only encode, decode and null; lua-cjson's also holds its setting
            // functions, such as encode_sparse_array and encode_max_depth.
            lua.NewTable();
            lua.PushString("encode");
            state.PushFunction(encode);
            lua.RawSet(-3);
            lua.PushString("decode");
            state.PushFunction(decode);
            lua.RawSet(-3);
            lua.PushString("null");
            lua.PushLightUserData(IntPtr.Zero);
            lua.RawSet(-3);
            lua.PushCopy(-1);
            lua.SetField(-3, "cjson");

            if (lua.LoadString(MakeSafe, "cjson.safe") != LuaStatus.OK) throw new LuaException(lua.ToString(-1, false));
            lua.Insert(-2);
            if (lua.PCall(1, 1, 0) != LuaStatus.OK) throw new LuaException(lua.ToString(-1, false));
            lua.SetField(-2, "cjson.safe");
            lua.SetTop(top);
        }

        static int Encode(IntPtr L)
        {
            if (LuaDLL.lua_gettop(L) != 1) LuaDLL.luaL_argerror(L, 1, "expected 1 argument");
            var sb = new StringBuilder();
            Write(LuaDLL.K(L), 1, sb, 0);
            LuaDLL.lua_pushstring(L, sb.ToString());
            return 1;
        }

        static void Write(Lua lua, int idx, StringBuilder sb, int depth)
        {
            idx = lua.AbsIndex(idx);
            switch (lua.Type(idx))
            {
                case LuaType.Nil:
                    sb.Append("null");
                    break;
                case LuaType.Boolean:
                    sb.Append(lua.ToBoolean(idx) ? "true" : "false");
                    break;
                case LuaType.Number:
                    sb.Append(NumberText(lua, idx));
                    break;
                case LuaType.String:
                    // JsonConvert leaves '/' as it is, where lua-cjson writes it as \/.
                    sb.Append(JsonConvert.ToString(lua.ToString(idx, false)));
                    break;
                case LuaType.LightUserData when lua.ToUserData(idx) == IntPtr.Zero:
                    sb.Append("null");
                    break;
                case LuaType.Table:
                    if (depth >= MaxDepth) throw new LuaException(string.Format("Cannot serialise, excessive nesting ({0})", depth + 1));
                    WriteTable(lua, idx, sb, depth + 1);
                    break;
                default:
                    throw new LuaException(string.Format("Cannot serialise {0}: type not supported", lua.TypeName(idx)));
            }
        }

        static string NumberText(Lua lua, int idx)
        {
            if (lua.IsInteger(idx)) return lua.ToInteger(idx).ToString(CultureInfo.InvariantCulture);
            double d = lua.ToNumber(idx);
            if (double.IsNaN(d) || double.IsInfinity(d)) throw new LuaException("Cannot serialise number: must not be NaN or Infinity");
            return d.ToString("G14", CultureInfo.InvariantCulture);
        }

        static void WriteTable(Lua lua, int idx, StringBuilder sb, int depth)
        {
            if (!lua.CheckStack(4)) throw new LuaException("Cannot serialise, stack overflow");
            // An array when every key is a positive integer and they fill 1..n.
            long count = 0, max = 0;
            bool array = true;
            lua.PushNil();
            while (lua.Next(idx))
            {
                lua.Pop(1);
                count++;
                if (array && lua.IsInteger(-1) && lua.ToInteger(-1) > 0) max = Math.Max(max, lua.ToInteger(-1));
                else array = false;
            }
            // A table with gaps in its positive integer keys, such as {[1]=a,[3]=b}, becomes an
            // object with string keys here. lua-cjson writes such a table as an array padded with
            // null, or raises an error when it is too sparse.
            if (array && count > 0 && max == count)
            {
                sb.Append('[');
                for (long i = 1; i <= max; i++)
                {
                    if (i > 1) sb.Append(',');
                    lua.RawGetInteger(idx, i);
                    Write(lua, -1, sb, depth);
                    lua.Pop(1);
                }
                sb.Append(']');
                return;
            }

            sb.Append('{');
            bool first = true;
            lua.PushNil();
            while (lua.Next(idx))
            {
                string key;
                LuaType kt = lua.Type(-2);
                if (kt == LuaType.String) key = lua.ToString(-2, false);
                else if (kt == LuaType.Number) key = NumberText(lua, -2);
                else throw new LuaException("Cannot serialise table: table key must be a number or string");
                if (!first) sb.Append(',');
                first = false;
                sb.Append(JsonConvert.ToString(key)).Append(':');
                Write(lua, -1, sb, depth);
                lua.Pop(1);
            }
            sb.Append('}');
        }

        static int Decode(IntPtr L)
        {
            if (LuaDLL.lua_gettop(L) != 1) LuaDLL.luaL_argerror(L, 1, "expected 1 argument");
            if (LuaDLL.lua_type(L, 1) != LuaTypes.LUA_TSTRING) LuaDLL.luaL_typerror(L, 1, "string");
            JToken token;
            try
            {
                // Newtonsoft's reader also takes text that lua-cjson rejects, such as comments,
                // single-quoted strings and unquoted names. Nesting has no 1000-level limit as in
                // lua-cjson; only a Lua stack that cannot grow stops it.
                using (var reader = new JsonTextReader(new StringReader(LuaDLL.lua_tostring(L, 1))) { DateParseHandling = DateParseHandling.None })
                {
                    token = JToken.ReadFrom(reader);
                    if (reader.Read()) throw new JsonReaderException("Expected the end but found more text at position " + reader.LinePosition);
                }
            }
            catch (JsonReaderException e)
            {
                throw new LuaException(e.Message);
            }
            Push(LuaDLL.K(L), token);
            return 1;
        }

        static void Push(Lua lua, JToken token)
        {
            if (!lua.CheckStack(4)) throw new LuaException("Cannot decode, excessive nesting");
            switch (token.Type)
            {
                case JTokenType.Object:
                    lua.NewTable();
                    foreach (JProperty p in ((JObject)token).Properties())
                    {
                        lua.PushString(p.Name);
                        Push(lua, p.Value);
                        lua.RawSet(-3);
                    }
                    break;
                case JTokenType.Array:
                    var items = (JArray)token;
                    lua.CreateTable(items.Count, 0);
                    for (int i = 0; i < items.Count; i++)
                    {
                        Push(lua, items[i]);
                        lua.RawSetInteger(-2, i + 1);
                    }
                    break;
                case JTokenType.Integer:
                    object v = ((JValue)token).Value;
                    if (v is long || v is int) lua.PushInteger(Convert.ToInt64(v));
                    else lua.PushNumber(Convert.ToDouble(v, CultureInfo.InvariantCulture));
                    break;
                case JTokenType.Float:
                    lua.PushNumber(token.Value<double>());
                    break;
                case JTokenType.Boolean:
                    lua.PushBoolean(token.Value<bool>());
                    break;
                case JTokenType.Null:
                    lua.PushLightUserData(IntPtr.Zero);
                    break;
                default:
                    lua.PushString(token.ToString());
                    break;
            }
        }
    }
}
