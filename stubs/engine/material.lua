-- Stand-in for the native engine's Lua side: materials, as far as a combined effect's
-- BlendMaterialTrack shows its material in the grid. A material has a state block (BlendMode),
-- techniques of passes, each pass a set of defines, and named parameters; getParameter makes a
-- missing parameter. Material:create() gives one technique with one pass.

local core = require "core"

local Parameter = core.class("MaterialParameter", nil, { Value = core.NIL })
local ZERO = { Float = 0, Vector2 = { x = 0, y = 0 }, Vector3 = { x = 0, y = 0, z = 0 }, Vector4 = { x = 0, y = 0, z = 0, w = 0 } }

core.class("StateBlock", nil, { BlendMode = 0 })

local Pass = core.class("Pass", nil, { Defines = {} })

function Pass:hasDefine(name) return self.Defines[name] ~= nil end

function Pass:getDefine(name) return self.Defines[name] or "" end

function Pass:setDefine(name, value) self.Defines[name] = value or "" end

function Pass:removeDefine(name) self.Defines[name] = nil end

local Technique = core.class("Technique", nil, { Passes = {} })

function Technique:getPassCount() return #self.Passes end

function Technique:getPassByIndex(i) return self.Passes[i + 1] end

local Material = core.class("Material", nil, { Url = "", StateBlock = core.NIL, Techniques = {}, Parameters = {} })

function Material:create()
    local m = core.new(self)
    m.StateBlock = core.new("StateBlock")
    local technique = core.new(Technique)
    technique.Passes = { core.new(Pass) }
    m.Techniques = { technique }
    return m
end

function Material:getTechnique() return self.Techniques[1] end

function Material:getTechniqueCount() return #self.Techniques end

function Material:getTechniqueByIndex(i) return self.Techniques[i + 1] end

function Material:hasParameter(name) return self.Parameters[name] ~= nil end

function Material:getParameter(name)
    local p = self.Parameters[name]
    if not p then
        p = core.new(Parameter)
        self.Parameters[name] = p
    end
    return p
end

function Material:removeParameter(name) self.Parameters[name] = nil end

-- param:getX()/setX(v), and the material's helpers getX(param)/setX(param, v); a parameter never
-- set reads as zero.
for kind, zero in pairs(ZERO) do
    Parameter["get" .. kind] = function(self)
        if self.Value ~= nil then return self.Value end
        return type(zero) == "table" and { x = zero.x, y = zero.y, z = zero.z, w = zero.w } or zero
    end
    Parameter["set" .. kind] = function(self, v) self.Value = v end
    Material["get" .. kind] = function(self, p) return p["get" .. kind](p) end
    Material["set" .. kind] = function(self, p, v) p["set" .. kind](p, v) end
end
