/*
 * Exposes FmodSound.FmodSoundStudioEmitter to Lua through ToLua's binding API. Register builds the
 * Lua class table, and each static callback does the work for one Lua name. Every callback reads
 * its arguments from the Lua stack, with the emitter at index 1. It then calls the matching
 * emitter member, pushes any result and returns how many values it pushed. Each callback catches
 * its own exceptions and passes them to toluaL_exception, so C# errors come back to Lua scripts as
 * Lua errors.
 */
using System;
using LuaInterface;

public class FmodSound_FmodSoundStudioEmitterWrap
{
	/// <summary>
	/// BeginClass and EndClass enclose the registrations, so every RegFunction and RegVar call
	/// between them attaches to this class. Naming MonoBehaviour as the base lets Lua reach
	/// inherited members through that parent's binding. RegVar with a null setter, as for
	/// EventDescription and EventInstance, makes that field read-only from Lua.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(FmodSound.FmodSoundStudioEmitter), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("PlayFinish", new LuaCSFunction(PlayFinish));
		L.RegFunction("Play", new LuaCSFunction(Play));
		L.RegFunction("Stop", new LuaCSFunction(Stop));
		L.RegFunction("Pause", new LuaCSFunction(Pause));
		L.RegFunction("Reuse", new LuaCSFunction(Reuse));
		L.RegFunction("SetParameter", new LuaCSFunction(SetParameter));
		L.RegFunction("IsPlaying", new LuaCSFunction(IsPlaying));
		// The __eq metamethod makes Lua == on two wrapped emitters use UnityEngine.Object equality
		// instead of userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("AllowFadeout", new LuaCSFunction(get_AllowFadeout), new LuaCSFunction(set_AllowFadeout));
		L.RegVar("TriggerOnce", new LuaCSFunction(get_TriggerOnce), new LuaCSFunction(set_TriggerOnce));
		L.RegVar("Preload", new LuaCSFunction(get_Preload), new LuaCSFunction(set_Preload));
		L.RegVar("Params", new LuaCSFunction(get_Params), new LuaCSFunction(set_Params));
		L.RegVar("EventDescription", new LuaCSFunction(get_EventDescription), null);
		L.RegVar("EventInstance", new LuaCSFunction(get_EventInstance), null);
		// The Lua name keeps the member's exact spelling, so scripts must write eventNmae.
		L.RegVar("eventNmae", new LuaCSFunction(get_eventNmae), new LuaCSFunction(set_eventNmae));
		L.RegVar("volume", new LuaCSFunction(get_volume), new LuaCSFunction(set_volume));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a callback that native Lua code invokes through a function
	/// pointer, which ahead-of-time compiled builds need.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PlayFinish(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless exactly one argument, the emitter, was
			// passed, so extra arguments are rejected instead of being ignored.
			ToLua.CheckArgsCount(L, 1);
			FmodSound.FmodSoundStudioEmitter self = (FmodSound.FmodSoundStudioEmitter)ToLua.CheckObject<FmodSound.FmodSoundStudioEmitter>(L, 1);
			self.PlayFinish();
			// Returning 0 tells Lua that no values were pushed.
			return 0;
		}
		catch (Exception e)
		{
			// The exception is turned into a Lua error here, so it is raised in the calling script
			// instead of unwinding into native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		try
		{
			// lua_gettop returns the number of arguments, self included, so emitter:Play() gives 1
			// and emitter:Play(2.5) gives 2.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				FmodSound.FmodSoundStudioEmitter self = (FmodSound.FmodSoundStudioEmitter)ToLua.CheckObject<FmodSound.FmodSoundStudioEmitter>(L, 1);
				// With no second argument, -1f is passed, so emitter:Play() behaves exactly like
				// emitter:Play(-1).
				self.Play(-1f);
				return 0;
			}
			else if (count == 2)
			{
				FmodSound.FmodSoundStudioEmitter self = (FmodSound.FmodSoundStudioEmitter)ToLua.CheckObject<FmodSound.FmodSoundStudioEmitter>(L, 1);
				// luaL_checknumber raises a Lua error for a value that is not a number. The Lua
				// double is then narrowed to float, so 2.5 becomes 2.5f.
				float a1 = (float)LuaDLL.luaL_checknumber(L, 2);
				self.Play(a1);
				return 0;
			}
			else
			{
				// Any other count, such as zero arguments or three, is reported as an error that
				// names the method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: FmodSound.FmodSoundStudioEmitter.Play");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Stop(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FmodSound.FmodSoundStudioEmitter self = (FmodSound.FmodSoundStudioEmitter)ToLua.CheckObject<FmodSound.FmodSoundStudioEmitter>(L, 1);
			self.Stop();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Pause(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FmodSound.FmodSoundStudioEmitter self = (FmodSound.FmodSoundStudioEmitter)ToLua.CheckObject<FmodSound.FmodSoundStudioEmitter>(L, 1);
			self.Pause();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Reuse(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FmodSound.FmodSoundStudioEmitter self = (FmodSound.FmodSoundStudioEmitter)ToLua.CheckObject<FmodSound.FmodSoundStudioEmitter>(L, 1);
			self.Reuse();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetParameter(IntPtr L)
	{
		try
		{
			// The overload is picked by argument count and by the types from index 2 onward, and
			// the first branch that matches wins. The string form is tested before the
			// PARAMETER_ID form, and with three arguments the last parameter is passed as false.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes<string, float>(L, 2))
			{
				FmodSound.FmodSoundStudioEmitter self = (FmodSound.FmodSoundStudioEmitter)ToLua.CheckObject<FmodSound.FmodSoundStudioEmitter>(L, 1);
				string a1 = ToLua.ToString(L, 2);
				// lua_tonumber is used without a further check because CheckTypes has already
				// accepted index 3 as a float.
				float a2 = (float)LuaDLL.lua_tonumber(L, 3);
				self.SetParameter(a1, a2, false);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<FMOD.Studio.PARAMETER_ID, float>(L, 2))
			{
				FmodSound.FmodSoundStudioEmitter self = (FmodSound.FmodSoundStudioEmitter)ToLua.CheckObject<FmodSound.FmodSoundStudioEmitter>(L, 1);
				// StackTraits converts the value at index 2 to an FMOD PARAMETER_ID, which
				// CheckTypes has already matched for this branch.
				FMOD.Studio.PARAMETER_ID a1 = StackTraits<FMOD.Studio.PARAMETER_ID>.To(L, 2);
				float a2 = (float)LuaDLL.lua_tonumber(L, 3);
				self.SetParameter(a1, a2, false);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<string, float, bool>(L, 2))
			{
				FmodSound.FmodSoundStudioEmitter self = (FmodSound.FmodSoundStudioEmitter)ToLua.CheckObject<FmodSound.FmodSoundStudioEmitter>(L, 1);
				string a1 = ToLua.ToString(L, 2);
				float a2 = (float)LuaDLL.lua_tonumber(L, 3);
				// lua_toboolean follows Lua truthiness: nil and false give false, and any other
				// value, including 0, gives true.
				bool a3 = LuaDLL.lua_toboolean(L, 4);
				self.SetParameter(a1, a2, a3);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<FMOD.Studio.PARAMETER_ID, float, bool>(L, 2))
			{
				FmodSound.FmodSoundStudioEmitter self = (FmodSound.FmodSoundStudioEmitter)ToLua.CheckObject<FmodSound.FmodSoundStudioEmitter>(L, 1);
				FMOD.Studio.PARAMETER_ID a1 = StackTraits<FMOD.Studio.PARAMETER_ID>.To(L, 2);
				float a2 = (float)LuaDLL.lua_tonumber(L, 3);
				bool a3 = LuaDLL.lua_toboolean(L, 4);
				self.SetParameter(a1, a2, a3);
				return 0;
			}
			else
			{
				// A call such as SetParameter("x") has count 2 and matches no branch, so it ends
				// here.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: FmodSound.FmodSoundStudioEmitter.SetParameter");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsPlaying(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FmodSound.FmodSoundStudioEmitter self = (FmodSound.FmodSoundStudioEmitter)ToLua.CheckObject<FmodSound.FmodSoundStudioEmitter>(L, 1);
			bool ret = self.IsPlaying();
			// The result is pushed as a Lua boolean, and returning 1 tells Lua to take one value
			// from the stack.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check. A wrapped value that is not a UnityEngine.Object makes
			// this cast throw, and the catch block turns that into a Lua error.
			UnityEngine.Object a1 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object a2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// The comparison uses UnityEngine.Object's == operator, not plain reference equality.
			bool ret = a1 == a2;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_AllowFadeout(IntPtr L)
	{
		// o is declared outside the try block so the catch block can pass it, along with the
		// nil-index message, to toluaL_exception.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// If index 1 holds something other than an emitter, the cast throws; if it holds nil,
			// the field access throws. Both are caught below.
			bool ret = ((FmodSound.FmodSoundStudioEmitter)o).AllowFadeout;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AllowFadeout on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_TriggerOnce(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((FmodSound.FmodSoundStudioEmitter)o).TriggerOnce;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index TriggerOnce on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Preload(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((FmodSound.FmodSoundStudioEmitter)o).Preload;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Preload on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Params(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FMODUnity.ParamRef[] ret = ((FmodSound.FmodSoundStudioEmitter)o).Params;
			// The cast to Array picks the Push overload for arrays, so Lua gets the ParamRef[] as
			// one value.
			ToLua.Push(L, (Array)ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Params on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_EventDescription(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FMOD.Studio.EventDescription ret = ((FmodSound.FmodSoundStudioEmitter)o).EventDescription;
			// PushValue<T> is the generic push for values of type T, used here for the
			// EventDescription returned by the property.
			ToLua.PushValue<FMOD.Studio.EventDescription>(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index EventDescription on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_EventInstance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FMOD.Studio.EventInstance ret = ((FmodSound.FmodSoundStudioEmitter)o).EventInstance;
			// Same pattern as EventDescription. There is no setter, so Lua can read the
			// EventInstance but cannot assign it.
			ToLua.PushValue<FMOD.Studio.EventInstance>(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index EventInstance on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_eventNmae(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			string ret = ((FmodSound.FmodSoundStudioEmitter)o).eventNmae;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index eventNmae on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_volume(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float ret = ((FmodSound.FmodSoundStudioEmitter)o).volume;
			// The float is widened to a Lua number on push, so 0.8f reads back as approximately
			// 0.8.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index volume on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_AllowFadeout(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FmodSound.FmodSoundStudioEmitter obj = (FmodSound.FmodSoundStudioEmitter)o;
			// luaL_checkboolean raises a Lua error unless argument 2 is a boolean. Unlike
			// lua_toboolean, it does not treat nil as false.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.AllowFadeout = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AllowFadeout on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_TriggerOnce(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FmodSound.FmodSoundStudioEmitter obj = (FmodSound.FmodSoundStudioEmitter)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.TriggerOnce = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index TriggerOnce on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Preload(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FmodSound.FmodSoundStudioEmitter obj = (FmodSound.FmodSoundStudioEmitter)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// Assignment from Lua writes straight to the emitter's field.
			obj.Preload = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Preload on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Params(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FmodSound.FmodSoundStudioEmitter obj = (FmodSound.FmodSoundStudioEmitter)o;
			// CheckObjectArray raises a Lua error unless argument 2 converts to a ParamRef array.
			// The resulting array replaces the emitter's Params reference.
			FMODUnity.ParamRef[] arg0 = ToLua.CheckObjectArray<FMODUnity.ParamRef>(L, 2);
			obj.Params = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Params on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_eventNmae(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FmodSound.FmodSoundStudioEmitter obj = (FmodSound.FmodSoundStudioEmitter)o;
			// CheckString raises a Lua error when argument 2 cannot be read as a string.
			string arg0 = ToLua.CheckString(L, 2);
			obj.eventNmae = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index eventNmae on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_volume(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FmodSound.FmodSoundStudioEmitter obj = (FmodSound.FmodSoundStudioEmitter)o;
			// The number is narrowed to float and stored without any range check in this wrapper,
			// so a value such as 5 or -1 reaches the emitter unchanged.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.volume = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index volume on a nil value");
		}
	}
}
