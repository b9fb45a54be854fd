// Stand-in for ToLua's LuaClient (ToLua): the component that owns the game's Lua state. On Awake it
// creates the state, opens the libraries (OpenLibs), binds the C# classes with the game's generated
// LuaBinder.Bind(LuaState) (found by name in the Assembly-CSharp assembly, as this assembly cannot
// name it), runs tolua's script (LuaState.Start) and then the main script app/main.lua, calling its
// global Main if it has one. OnDestroy closes the state. Global namespace, as in ToLua.
using System;
using System.Reflection;
using LuaInterface;
using UnityEngine;

public class LuaClient : MonoBehaviour
{
    public static LuaClient Instance { get; protected set; }

    protected LuaState luaState = null;

    protected virtual void Awake()
    {
        Instance = this;
        Init();
    }

    protected virtual void Init()
    {
        luaState = new LuaState();
        OpenLibs();
        Bind();
        luaState.Start();
        StartMain();
    }

    /// <summary>Opens extra libraries; Lua's standard ones are always open.</summary>
    protected virtual void OpenLibs()
    {
    }

    /// <summary>Makes require "cjson" (and "cjson.safe") give the JSON module.</summary>
    protected void OpenCJson()
    {
        CJson.Open(luaState);
    }

    protected virtual void Bind()
    {
        MethodInfo bind = FindBinder();
        if (bind == null)
        {
            Debug.LogWarning("LuaBinder.Bind not found: no C# class is bound to Lua");
            return;
        }
        ((Action<LuaState>)Delegate.CreateDelegate(typeof(Action<LuaState>), bind))(luaState);
    }

    static MethodInfo FindBinder()
    {
        Assembly game = null;
        foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            if (a.GetName().Name == "Assembly-CSharp") game = a;
        if (game == null)
        {
            try { game = Assembly.Load("Assembly-CSharp"); }
            catch (Exception) { return null; }
        }
        Type binder = game.GetType("LuaBinder");
        return binder?.GetMethod("Bind", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(LuaState) }, null);
    }

    protected virtual void StartMain()
    {
        luaState.DoFile("app/main.lua");
        LuaFunction main = luaState.GetFunction("Main", false);
        if (main != null)
        {
            main.Call();
            main.Dispose();
        }
    }

    /// <summary>Calls the Lua function at a dotted path (e.g. "FishLua.insts.table1.Start") with obj; a missing one is skipped.</summary>
    public void CallFunc(string func, object obj)
    {
        LuaFunction f = luaState.GetFunction(func, false);
        if (f == null) return;
        try
        {
            f.Call(obj);
        }
        finally
        {
            f.Dispose();
        }
    }

    protected virtual void OnDestroy()
    {
        Destroy();
    }

    public virtual void Destroy()
    {
        if (luaState == null) return;
        luaState.Dispose();
        luaState = null;
        if (Instance == this) Instance = null;
    }
}
