-- tolua's own script, run by LuaState.Start() before the app's main script.

-- The message handler of the Lua errors that reach C# (LuaState.DoString/DoFile,
-- LuaFunction.Call): the message with the Lua stack under it.
function traceback(msg, level)
    return debug.traceback(msg, level or 2)
end
