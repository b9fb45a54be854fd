// Stand-in for ToLua's LuaInterface.LuaState (ToLua): one Lua 5.4 state (KeraLua) with ToLua's way
// of binding C# classes. BeginModule/BeginClass/RegFunction/RegVar build, per C# type, a class table
// that is the metatable of the type's objects; a pushed C# object is a userdata holding an int handle
// into this state's object table, and indexing it runs the registered getters, setters and functions
// (base classes chained; static members on the class table). The Lua half of that machinery (the
// part tolua keeps in C) is the Bootstrap chunk below.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        // Arguments: the error mark, and the C# functions for what the class tables do not hold.
        // An error in a bound C# function comes back as (ERR, message) and is raised here in Lua,
        // so no Lua error ever unwinds through C# frames.
        const string Bootstrap = @"
local ERR, index_miss, newindex_miss, loader = ...
local rawget, rawset, rawequal, getmetatable, error, type, tostring = rawget, rawset, rawequal, getmetatable, error, type, tostring
local traceback = debug.traceback
local GET, SET, BASE = '.get', '.set', '.base'

local function check(v, ...)
    if rawequal(v, ERR) then error((...), 2) end
    return v, ...
end

local function wrap(f)
    return function(...) return check(f(...)) end
end

local function index(obj, key)
    local c = getmetatable(obj)
    while c do
        local v = rawget(c, key)
        if v ~= nil then return v end
        local get = rawget(c, GET)[key]
        if get then
            local r, e = get(obj)
            if rawequal(r, ERR) then error(e, 2) end
            return r
        end
        c = rawget(c, BASE)
    end
    if type(obj) == 'userdata' then
        local r, e = index_miss(obj, key)
        if rawequal(r, ERR) then error(e, 2) end
        return r
    end
end

local function newindex(obj, key, value)
    local c = getmetatable(obj)
    while c do
        local set = rawget(c, SET)[key]
        if set then
            local r, e = set(obj, value)
            if rawequal(r, ERR) then error(e, 2) end
            return
        end
        if rawget(c, GET)[key] then error('field or property ' .. tostring(key) .. ' is read-only', 2) end
        c = rawget(c, BASE)
    end
    if type(obj) == 'table' then
        rawset(obj, key, value)
        return
    end
    local r, e = newindex_miss(obj, key, value)
    if rawequal(r, ERR) then error(e, 2) end
end

local function call(cls, ...)
    local new = rawget(getmetatable(cls), 'New')
    if new == nil then error('attempt to perform ctor operation failed', 2) end
    return new(...)
end

local function handler(msg)
    local tb = rawget(_G, 'traceback')
    if type(tb) == 'function' then return tb(msg, 3) end
    return traceback(msg, 2)
end

table.insert(package.searchers, 2, wrap(loader))
return wrap, index, newindex, call, handler
";

        const string GetKey = ".get", SetKey = ".set", BaseKey = ".base", NameKey = ".name";

        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        static readonly List<LuaCSFunction> functions = new List<LuaCSFunction>();
        static readonly List<string> functionNames = new List<string>();
        static readonly Dictionary<LuaCSFunction, int> functionIds = new Dictionary<LuaCSFunction, int>();
        static readonly KeraLua.LuaFunction trampoline = Dispatch;
        static readonly LuaCSFunction collect = Collect, indexMissing = IndexMissing, newIndexMissing = NewIndexMissing,
            length = Length, loader = Loader, toString = ToLua.op_ToString;

        Lua lua;
        readonly int errRef, uboxRef, wrapRef, indexRef, newIndexRef, callRef, handlerRef;
        readonly Dictionary<Type, int> metaRefs = new Dictionary<Type, int>();
        readonly HashSet<IntPtr> metaPointers = new HashSet<IntPtr>();
        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeHandles = new Stack<int>();
        readonly Dictionary<object, int> handles = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly ConcurrentQueue<int> deadRefs = new ConcurrentQueue<int>();
        int beginCount;

        /// <summary>The main thread of this state.</summary>
        public IntPtr L { get; private set; }

        public LuaState()
        {
            lua = new Lua(true) { Encoding = Encoding.UTF8 };
            L = lua.Handle;
            states[L] = this;

            lua.NewTable();
            errRef = lua.Ref(LuaRegistry.Index);

            lua.NewTable();
            lua.NewTable();
            lua.PushString("v");
            lua.SetField(-2, "__mode");
            lua.SetMetaTable(-2);
            uboxRef = lua.Ref(LuaRegistry.Index);

            if (lua.LoadString(Bootstrap, "tolua") != LuaStatus.OK)
                throw new LuaException(lua.ToString(-1, false));
            lua.RawGetInteger(LuaRegistry.Index, errRef);
            PushRaw(indexMissing);
            PushRaw(newIndexMissing);
            PushRaw(loader);
            if (lua.PCall(4, 5, 0) != LuaStatus.OK)
                throw new LuaException(lua.ToString(-1, false));
            handlerRef = lua.Ref(LuaRegistry.Index);
            callRef = lua.Ref(LuaRegistry.Index);
            newIndexRef = lua.Ref(LuaRegistry.Index);
            indexRef = lua.Ref(LuaRegistry.Index);
            wrapRef = lua.Ref(LuaRegistry.Index);

            MetaRef(typeof(object));
        }

        /// <summary>The state a Lua thread pointer belongs to.</summary>
        public static LuaState Get(IntPtr L)
        {
            if (states.TryGetValue(L, out var state)) return state;
            states.TryGetValue(LuaDLL.K(L).MainThread.Handle, out state);
            return state;
        }

        // ---- registration (what ToLua's generated Wrap classes and LuaBinder call) ----

        /// <summary>Opens a module table: null is the global table, a name a table inside the current module.</summary>
        public void BeginModule(string name)
        {
            if (name == null)
            {
                lua.PushGlobalTable();
            }
            else
            {
                if (beginCount == 0) throw new LuaException("must call BeginModule(null) first");
                lua.PushString(name);
                if (lua.RawGet(-2) != LuaType.Table)
                {
                    lua.Pop(1);
                    lua.NewTable();
                    lua.PushString(name);
                    lua.PushCopy(-2);
                    lua.RawSet(-4);
                }
            }
            beginCount++;
        }

        public void EndModule()
        {
            lua.Pop(1);
            beginCount--;
        }

        /// <summary>Opens the class table of t under name (default t's name) in the current module.</summary>
        public void BeginClass(Type t, Type baseType, string name = null)
        {
            if (beginCount == 0) throw new LuaException("must call BeginModule first");
            if (name == null)
            {
                name = t.Name;
                int tick = name.IndexOf('`');
                if (tick > 0) name = name.Substring(0, tick);
            }

            lua.RawGetInteger(LuaRegistry.Index, MetaRef(t));
            if (baseType != null)
            {
                lua.PushString(BaseKey);
                lua.RawGetInteger(LuaRegistry.Index, MetaRef(baseType));
                lua.RawSet(-3);
            }

            // The table scripts see (module.name) has the class's metatable as its own, so static
            // members and New are reached through it.
            lua.PushString(name);
            if (lua.RawGet(-3) != LuaType.Table)
            {
                lua.Pop(1);
                lua.NewTable();
                lua.PushString(name);
                lua.PushCopy(-2);
                lua.RawSet(-5);
            }
            lua.PushCopy(-2);
            lua.SetMetaTable(-2);
            lua.Pop(1);
        }

        public void EndClass()
        {
            lua.Pop(1);
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            lua.PushString(name);
            PushFunction(func);
            lua.RawSet(-3);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            if (get != null) SetAccessor(GetKey, name, get);
            if (set != null) SetAccessor(SetKey, name, set);
        }

        public void RegConstant(string name, double d)
        {
            lua.PushString(name);
            if (d == Math.Floor(d) && Math.Abs(d) < 9.2e18) lua.PushInteger((long)d);
            else lua.PushNumber(d);
            lua.RawSet(-3);
        }

        void SetAccessor(string kind, string name, LuaCSFunction func)
        {
            lua.PushString(kind);
            lua.RawGet(-2);
            lua.PushString(name);
            PushRaw(func);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        // ---- running code ----

        /// <summary>Runs tolua's own script (tolua/tolua.lua from the lua_tolua bundle) when it is there.</summary>
        public void Start()
        {
            const string file = "tolua/tolua.lua";
            if (LuaFileUtils.Instance.ReadFile(file) != null) DoFile(file);
        }

        public void DoString(string chunk, string chunkName = "LuaState.cs")
        {
            Run(Encoding.UTF8.GetBytes(chunk), chunkName);
        }

        public void DoFile(string fileName)
        {
            DoFile(fileName, null);
        }

        /// <summary>Runs a Lua file found by LuaFileUtils; prefix, if given, runs in the same chunk just before the file's text.</summary>
        public void DoFile(string fileName, byte[] prefix)
        {
            byte[] buffer = LuaFileUtils.Instance.ReadFile(fileName);
            if (buffer == null)
                throw new LuaException(string.Format("cannot open {0}: No such file or directory", fileName));
            buffer = StripBom(buffer);
            if (prefix != null)
            {
                var joined = new byte[prefix.Length + 1 + buffer.Length];
                prefix.CopyTo(joined, 0);
                joined[prefix.Length] = (byte)'\n';
                buffer.CopyTo(joined, prefix.Length + 1);
                buffer = joined;
            }
            Run(buffer, "@" + fileName);
        }

        void Run(byte[] buffer, string chunkName)
        {
            int top = lua.GetTop();
            lua.RawGetInteger(LuaRegistry.Index, handlerRef);
            if (lua.LoadBuffer(buffer, chunkName) != LuaStatus.OK || lua.PCall(0, 0, top + 1) != LuaStatus.OK)
                ThrowError(top);
            lua.SetTop(top);
        }

        /// <summary>Calls the function below its nargs arguments on the stack; returns the results as objects.</summary>
        internal object[] PCall(int nargs, int oldTop)
        {
            CollectRefs();
            lua.RawGetInteger(LuaRegistry.Index, handlerRef);
            lua.Insert(oldTop + 1);
            if (lua.PCall(nargs, -1, oldTop + 1) != LuaStatus.OK) ThrowError(oldTop);
            int n = lua.GetTop() - oldTop - 1;
            var results = new object[n];
            for (int i = 0; i < n; i++) results[i] = ToLua.ToObject(L, oldTop + 2 + i);
            lua.SetTop(oldTop);
            return results;
        }

        void ThrowError(int top)
        {
            string msg = lua.ToString(-1, false) ?? "(error object is a " + lua.TypeName(-1) + " value)";
            lua.SetTop(top);
            throw new LuaException(msg);
        }

        public int LuaGC(LuaGCOptions what, int data = 0)
        {
            return lua.GarbageCollector((LuaGC)(int)what, data);
        }

        // ---- globals by dotted path ("FishLua.insts.table1") ----

        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            int top = lua.GetTop();
            LuaFunction func = null;
            if (PushPath(name) && lua.Type(-1) == LuaType.Function) func = new LuaFunction(Ref(L, -1), this);
            lua.SetTop(top);
            if (func == null && beLogMiss) UnityEngine.Debug.LogWarning(string.Format("Lua function {0} not exists", name));
            return func;
        }

        public LuaTable GetTable(string fullPath, bool beLogMiss = true)
        {
            int top = lua.GetTop();
            LuaTable table = null;
            if (PushPath(fullPath) && lua.Type(-1) == LuaType.Table) table = new LuaTable(Ref(L, -1), this);
            lua.SetTop(top);
            if (table == null && beLogMiss) UnityEngine.Debug.LogWarning(string.Format("Lua table {0} not exists", fullPath));
            return table;
        }

        /// <summary>A global by dotted path; setting one creates the missing tables on the way.</summary>
        public object this[string fullPath]
        {
            get
            {
                int top = lua.GetTop();
                object o = PushPath(fullPath) ? ToLua.ToObject(L, -1) : null;
                lua.SetTop(top);
                return o;
            }
            set
            {
                int top = lua.GetTop();
                string[] parts = fullPath.Split('.');
                lua.PushGlobalTable();
                for (int i = 0; i < parts.Length - 1; i++)
                {
                    lua.PushString(parts[i]);
                    LuaType t = lua.RawGet(-2);
                    if (t == LuaType.Nil)
                    {
                        lua.Pop(1);
                        lua.NewTable();
                        lua.PushString(parts[i]);
                        lua.PushCopy(-2);
                        lua.RawSet(-4);
                    }
                    else if (t != LuaType.Table)
                    {
                        lua.SetTop(top);
                        throw new LuaException(string.Join(".", parts, 0, i + 1) + " not a Lua table");
                    }
                    lua.Remove(-2);
                }
                lua.PushString(parts[parts.Length - 1]);
                ToLua.Push(L, value);
                lua.RawSet(-3);
                lua.SetTop(top);
            }
        }

        bool PushPath(string fullPath)
        {
            lua.PushGlobalTable();
            foreach (string part in fullPath.Split('.'))
            {
                if (lua.Type(-1) != LuaType.Table) return false;
                lua.PushString(part);
                lua.RawGet(-2);
                lua.Remove(-2);
            }
            return true;
        }

        // ---- references held by C# (LuaFunction, LuaTable) ----

        /// <summary>A registry ref to the value at idx of L (a thread of this state).</summary>
        internal int Ref(IntPtr L, int idx)
        {
            CollectRefs();
            var k = LuaDLL.K(L);
            k.PushCopy(idx);
            return k.Ref(LuaRegistry.Index);
        }

        internal void Unref(int reference)
        {
            if (lua != null) lua.Unref(LuaRegistry.Index, reference);
        }

        /// <summary>Called by a finalizer (any thread): the ref is dropped on the next use of the state.</summary>
        internal void DelayUnref(int reference)
        {
            deadRefs.Enqueue(reference);
        }

        void CollectRefs()
        {
            while (deadRefs.TryDequeue(out int r)) Unref(r);
        }

        internal bool IsAlive { get { return lua != null; } }

        // ---- C# objects as userdata ----

        internal void PushObject(IntPtr L, object o)
        {
            var k = LuaDLL.K(L);
            if (o == null || (o is UnityEngine.Object u && u == null))
            {
                k.PushNil();
                return;
            }
            Type t = o.GetType();
            bool shared = !t.IsValueType;
            int h;
            if (shared && handles.TryGetValue(o, out h))
            {
                k.RawGetInteger(LuaRegistry.Index, uboxRef);
                if (k.RawGetInteger(-1, h) == LuaType.UserData)
                {
                    k.Remove(-2);
                    return;
                }
                k.Pop(2);
            }

            if (freeHandles.Count > 0)
            {
                h = freeHandles.Pop();
                objects[h] = o;
            }
            else
            {
                h = objects.Count;
                objects.Add(o);
            }
            if (shared) handles[o] = h;

            Marshal.WriteInt32(k.NewUserData(sizeof(int)), h);
            k.RawGetInteger(LuaRegistry.Index, MetaRefOf(t));
            k.SetMetaTable(-2);
            if (shared)
            {
                k.RawGetInteger(LuaRegistry.Index, uboxRef);
                k.PushCopy(-2);
                k.RawSetInteger(-2, h);
                k.Pop(1);
            }
        }

        /// <summary>The C# object of a userdata made by PushObject, else null.</summary>
        internal object GetObject(IntPtr L, int idx)
        {
            var k = LuaDLL.K(L);
            if (k.Type(idx) != LuaType.UserData || !k.GetMetaTable(idx)) return null;
            IntPtr mt = k.ToPointer(-1);
            k.Pop(1);
            if (!metaPointers.Contains(mt)) return null;
            return objects[LuaDLL.ReadHandle(k.ToUserData(idx))];
        }

        void FreeHandle(int h)
        {
            if (h < 0 || h >= objects.Count) return;
            object o = objects[h];
            objects[h] = null;
            freeHandles.Push(h);
            if (o != null && handles.TryGetValue(o, out int current) && current == h) handles.Remove(o);
        }

        /// <summary>Registry ref of the metatable of t itself, made empty (but working) if t is not registered yet.</summary>
        int MetaRef(Type t)
        {
            if (metaRefs.TryGetValue(t, out int r)) return r;
            lua.NewTable();
            SetRef("__index", indexRef);
            SetRef("__newindex", newIndexRef);
            SetRef("__call", callRef);
            lua.PushString("__gc");
            PushRaw(collect);
            lua.RawSet(-3);
            lua.PushString("__tostring");
            PushFunction(toString);
            lua.RawSet(-3);
            lua.PushString("__len");
            PushFunction(length);
            lua.RawSet(-3);
            lua.PushString(GetKey);
            lua.NewTable();
            lua.RawSet(-3);
            lua.PushString(SetKey);
            lua.NewTable();
            lua.RawSet(-3);
            lua.PushString(NameKey);
            lua.PushString(TypeName(t));
            lua.RawSet(-3);
            metaPointers.Add(lua.ToPointer(-1));
            r = lua.Ref(LuaRegistry.Index);
            metaRefs[t] = r;
            return r;
        }

        void SetRef(string key, int reference)
        {
            lua.PushString(key);
            lua.RawGetInteger(LuaRegistry.Index, reference);
            lua.RawSet(-3);
        }

        /// <summary>The metatable for an object of type t: its own class, else the nearest registered base class.</summary>
        int MetaRefOf(Type t)
        {
            for (Type b = t; b != null; b = b.BaseType)
                if (metaRefs.TryGetValue(b, out int r)) return r;
            return metaRefs[typeof(object)];
        }

        internal static string TypeName(Type t)
        {
            if (t.IsArray) return TypeName(t.GetElementType()) + "[]";
            string name = (t.FullName ?? t.Name).Replace('+', '.');
            if (!t.IsGenericType) return name;
            name = name.Substring(0, name.IndexOf('`'));
            var args = new List<string>();
            foreach (Type a in t.GetGenericArguments()) args.Add(TypeName(a));
            return name + "<" + string.Join(",", args) + ">";
        }

        // ---- C# functions as Lua functions ----

        /// <summary>Pushes func as a Lua function that raises the errors func reports.</summary>
        internal void PushFunction(LuaCSFunction func)
        {
            lua.RawGetInteger(LuaRegistry.Index, wrapRef);
            PushRaw(func);
            lua.Call(1, 1);
        }

        /// <summary>Pushes func as a C closure that returns (ERR, message) on error instead of raising it.</summary>
        void PushRaw(LuaCSFunction func)
        {
            if (!functionIds.TryGetValue(func, out int id))
            {
                id = functions.Count;
                functions.Add(func);
                functionNames.Add(func.Method.Name);
                functionIds[func] = id;
            }
            lua.PushInteger(id);
            lua.RawGetInteger(LuaRegistry.Index, errRef);
            lua.PushCClosure(trampoline, 2);
        }

        static int Dispatch(IntPtr L)
        {
            var k = LuaDLL.K(L);
            int id = (int)k.ToInteger(Lua.UpValueIndex(1));
            string caller = LuaDLL.currentFunction;
            LuaDLL.currentFunction = functionNames[id];
            int n;
            try
            {
                n = functions[id](L);
            }
            catch (Exception e)
            {
                n = LuaDLL.toluaL_exception(L, e);
            }
            finally
            {
                LuaDLL.currentFunction = caller;
            }
            if (n != LuaDLL.ErrorResult) return n;
            k.PushCopy(Lua.UpValueIndex(2));
            k.Insert(-2);
            return 2;
        }

        static int Collect(IntPtr L)
        {
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            if (p != IntPtr.Zero) Get(L)?.FreeHandle(LuaDLL.ReadHandle(p));
            return 0;
        }

        // C# arrays, lists and dictionaries: obj[i] (from 0, as in C#), obj[key], Count/Length.
        static int IndexMissing(IntPtr L)
        {
            object obj = ToLua.ToObject(L, 1);
            if (obj is IList list && LuaDLL.lua_isinteger(L, 2))
            {
                long i = LuaDLL.lua_tointeger(L, 2);
                ToLua.Push(L, i >= 0 && i < list.Count ? list[(int)i] : null);
                return 1;
            }
            if (obj is IDictionary dict)
            {
                object key = DictionaryKey(dict, L, 2);
                if (key != null && dict.Contains(key))
                {
                    ToLua.Push(L, dict[key]);
                    return 1;
                }
            }
            string name = LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TSTRING ? LuaDLL.lua_tostring(L, 2) : null;
            if (obj is ICollection c && (name == "Count" || name == "Length"))
                LuaDLL.lua_pushinteger(L, c.Count);
            else
                LuaDLL.lua_pushnil(L);
            return 1;
        }

        static int NewIndexMissing(IntPtr L)
        {
            object obj = ToLua.ToObject(L, 1);
            if (obj is IList list && LuaDLL.lua_isinteger(L, 2))
            {
                list[(int)LuaDLL.lua_tointeger(L, 2)] = ToLua.ChangeType(ToLua.ToObject(L, 3), ElementType(obj.GetType(), 0));
                return 0;
            }
            if (obj is IDictionary dict)
            {
                object key = DictionaryKey(dict, L, 2);
                if (key != null)
                {
                    object value = ToLua.ToObject(L, 3);
                    if (value == null) dict.Remove(key);
                    else dict[key] = ToLua.ChangeType(value, ElementType(obj.GetType(), 1));
                    return 0;
                }
            }
            string name = LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TSTRING ? LuaDLL.lua_tostring(L, 2) : LuaDLL.luaL_typename(L, 2);
            return LuaDLL.luaL_throw(L, string.Format("field or property {0} does not exist", name));
        }

        static int Length(IntPtr L)
        {
            if (ToLua.ToObject(L, 1) is ICollection c)
            {
                LuaDLL.lua_pushinteger(L, c.Count);
                return 1;
            }
            return LuaDLL.luaL_throw(L, "attempt to get length of a " + LuaDLL.luaL_typename(L, 1) + " value");
        }

        static object DictionaryKey(IDictionary dict, IntPtr L, int idx)
        {
            try
            {
                return ToLua.ChangeType(ToLua.ToObject(L, idx), ElementType(dict.GetType(), 0));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Element type of an array or list (which 0), or key (0) / value (1) type of a dictionary.</summary>
        static Type ElementType(Type t, int which)
        {
            if (t.IsArray) return t.GetElementType();
            foreach (Type i in t.GetInterfaces())
            {
                if (!i.IsGenericType) continue;
                Type d = i.GetGenericTypeDefinition();
                if (d == typeof(IDictionary<,>)) return i.GetGenericArguments()[which];
                if (d == typeof(IList<>) && which == 0) return i.GetGenericArguments()[0];
            }
            return typeof(object);
        }

        /// <summary>require's searcher: "app.x" is the file app/x.lua found by LuaFileUtils.</summary>
        static int Loader(IntPtr L)
        {
            string file = ToLua.CheckString(L, 1).Replace('.', '/') + ".lua";
            byte[] buffer = LuaFileUtils.Instance.ReadFile(file);
            if (buffer == null)
            {
                LuaDLL.lua_pushstring(L, "no file '" + file + "' in the lua bundles");
                return 1;
            }
            if (LuaDLL.K(L).LoadBuffer(StripBom(buffer), "@" + file) != LuaStatus.OK) return LuaDLL.ErrorResult;
            LuaDLL.lua_pushstring(L, file);
            return 2;
        }

        static byte[] StripBom(byte[] b)
        {
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return b.AsSpan(3).ToArray();
            return b;
        }

        public void Dispose()
        {
            if (lua == null) return;
            lua.Close();
            states.Remove(L);
            lua = null;
            L = IntPtr.Zero;
            objects.Clear();
            handles.Clear();
            freeHandles.Clear();
        }
    }
}
