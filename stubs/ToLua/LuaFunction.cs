// Stand-in for ToLua's LuaInterface.LuaBaseRef, LuaFunction and LuaTable (ToLua): C# handles on a
// Lua function or table, kept alive by a registry reference until Dispose (or until the handle is
// garbage collected). Two handles on the same Lua value are Equal.
using System;
using KeraLua;

namespace LuaInterface
{
    public abstract class LuaBaseRef : IDisposable
    {
        protected LuaState luaState;
        readonly int reference;
        readonly IntPtr pointer;
        bool disposed;

        protected LuaBaseRef(int reference, LuaState state)
        {
            this.reference = reference;
            luaState = state;
            var k = LuaDLL.K(state.L);
            k.RawGetInteger(LuaRegistry.Index, reference);
            pointer = k.ToPointer(-1);
            k.Pop(1);
        }

        public bool IsAlive { get { return !disposed && luaState.IsAlive; } }

        internal void Push(IntPtr L)
        {
            if (!IsAlive) throw new LuaException("the Lua value was disposed");
            LuaDLL.K(L).RawGetInteger(LuaRegistry.Index, reference);
        }

        public virtual void Dispose()
        {
            if (disposed) return;
            disposed = true;
            if (luaState.IsAlive) luaState.Unref(reference);
            GC.SuppressFinalize(this);
        }

        ~LuaBaseRef()
        {
            if (!disposed && luaState.IsAlive) luaState.DelayUnref(reference);
        }

        public override bool Equals(object o)
        {
            return o is LuaBaseRef r && r.luaState == luaState && r.pointer == pointer;
        }

        public override int GetHashCode() { return pointer.GetHashCode(); }
    }

    public class LuaFunction : LuaBaseRef
    {
        public LuaFunction(int reference, LuaState state) : base(reference, state) { }

        public void Call()
        {
            Invoke(new object[0]);
        }

        /// <summary>Calls the function with one argument (an array goes as one C# array, not spread out).</summary>
        public void Call<T1>(T1 arg1)
        {
            Invoke(new object[] { arg1 });
        }

        /// <summary>Calls the function with args; a Lua error is thrown as LuaException.</summary>
        internal object[] Invoke(object[] args)
        {
            IntPtr L = luaState.L;
            int top = LuaDLL.lua_gettop(L);
            Push(L);
            foreach (object a in args) ToLua.Push(L, a);
            return luaState.PCall(args.Length, top);
        }

        /// <summary>Calls the function and gives its first result as returnType (for delegates made from Lua functions).</summary>
        internal object InvokeAs(object[] args, Type returnType)
        {
            object[] r = Invoke(args);
            if (returnType == typeof(void)) return null;
            return ToLua.ChangeType(r.Length > 0 ? r[0] : null, returnType);
        }
    }

    public class LuaTable : LuaBaseRef
    {
        public LuaTable(int reference, LuaState state) : base(reference, state) { }

        /// <summary>The table's field key (raw access).</summary>
        public object this[string key]
        {
            get
            {
                IntPtr L = luaState.L;
                int top = LuaDLL.lua_gettop(L);
                Push(L);
                LuaDLL.lua_pushstring(L, key);
                LuaDLL.lua_rawget(L, -2);
                object o = ToLua.ToObject(L, -1);
                LuaDLL.lua_settop(L, top);
                return o;
            }
            set
            {
                IntPtr L = luaState.L;
                int top = LuaDLL.lua_gettop(L);
                Push(L);
                LuaDLL.lua_pushstring(L, key);
                ToLua.Push(L, value);
                LuaDLL.lua_rawset(L, -3);
                LuaDLL.lua_settop(L, top);
            }
        }
    }
}
