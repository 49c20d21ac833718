-- Stand-in for the native engine's Lua side: the editor scripts that the engine loaded into its
-- Lua state (see DESIGN.md "Engine stand-in"). Lua52.LuaDLL.startCC runs this file from the
-- program's folder, with package.path set to that folder ("<folder>/?.lua"); modules of the
-- stand-in are pulled in with require below. It draws nothing.
--
-- Given by the host (LuaDLL.cs):
--   __newuserdata(mt)  returns a new full userdata, without payload, whose metatable is the
--                      table mt. Each call makes a distinct object, so it keeps its identity
--                      for as long as Lua holds it (C# compares engine objects by identity).
-- Called by the host:
--   app_update()       if defined, once per frame (LuaDLL.updateCC, on each editor timer tick).

app = {
    cs = {},        -- C# stores its registered callbacks here (app.cs.popMenu = ...)
    setting = {},   -- C# writes the editor settings here, then calls app.refreshSetting()
}

require "core"
require "app"
require "node"
require "editor"
require "nodeparts"
require "anim"
require "curve"
require "material"
require "ce"
require "scene"
require "ui"
require "effect"
