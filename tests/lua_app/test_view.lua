-- Tests only (shipped to the test CDN's lua_app bundle, not the game's): the file a test view's
-- LuaComponent names. LuaUtils.DoFile runs it with "this", its own table.
this.ran = true

function this.Start(go)
    this.started = go ~= nil
end

-- Runs a chunk of Lua text and keeps what it returns.
function this.Run(code)
    this.result = assert(load(code))()
end
