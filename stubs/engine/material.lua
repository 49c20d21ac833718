-- Stand-in for the native engine's Lua side: materials (engine.md §2.5, and the MaterialCache,
-- Pass and Sampler rows of §1.7). A Material has a state block, techniques of passes (each pass
-- with its own state block, shader defines and parameters) and named parameters (float or vector
-- values, samplers, auto bindings); Material:create() gives one technique with one pass. A
-- ModelNode's mesh file gives it protected children: one Node3D holding a Model with one material
-- per mesh part. cc.MaterialCache keeps the shared materials and writes the .matbin files that
-- later models of that mesh read their materials from.
--
-- Parameters are animation targets (the animation part of the stand-in gives every object
-- getAnimation, createAnimation and findChannel): their property id 1 is their value.

local core = require "core"
require "app"
require "node"

local M = {}

-- Mesh parts of every model: the stand-in reads no mesh, so each mesh has this many.
M.PARTS = 2

-- Render state ----------------------------------------------------------------------------------

-- GL enums: blend factors ONE 1, ZERO 0; cull face BACK 1029; stencil ALWAYS 519, KEEP 7680.
local StateBlock = core.class("StateBlock", nil, {
    Blend = false, BlendSrc = 1, BlendDst = 0, BlendMode = 0,
    CullFace = true, CullFaceSide = 1029, DepthWrite = true, DepthTest = true,
    StencilTest = false, StencilFunction = { 519, 0, 65535 }, StencilOperation = { 7680, 7680, 7680 },
})

function StateBlock:setStencilFunction(func, ref, mask) self.StencilFunction = { func, ref, mask } end

function StateBlock:setStencilOperation(sfail, dpfail, dppass) self.StencilOperation = { sfail, dpfail, dppass } end

-- Samplers: wrap modes are the C# TextureWrap numbers (REPEAT 0, CLAMP 1, ...).
local Sampler = core.class("Sampler", nil, { TextureName = "", Mipmap = false, WrapSMode = 0, WrapTMode = 0, LinearMode = true })

function Sampler:setWrapMode(s, t) self.WrapSMode, self.WrapTMode = s, t end

cc.Sampler = Sampler

-- Parameters ------------------------------------------------------------------------------------

-- Values: the components of a float or vector value; Sampler: the texture of a sampler value.
local Parameter = core.class("MaterialParameter", nil, { Name = "", Values = {}, Sampler = core.NIL })

local function setValues(self, ...)
    self.Values, self.Sampler = { ... }, nil
end

function Parameter:getFloat() return self.Values[1] or 0 end
function Parameter:setFloat(f) setValues(self, f) end

function Parameter:getVector2()
    local v = self.Values
    return { x = v[1] or 0, y = v[2] or 0 }
end
function Parameter:setVector2(p) setValues(self, p.x, p.y) end

function Parameter:getVector3()
    local v = self.Values
    return { x = v[1] or 0, y = v[2] or 0, z = v[3] or 0 }
end
function Parameter:setVector3(p) setValues(self, p.x, p.y, p.z) end

function Parameter:getVector4()
    local v = self.Values
    return { x = v[1] or 0, y = v[2] or 0, z = v[3] or 0, w = v[4] or 0 }
end
function Parameter:setVector4(p) setValues(self, p.x, p.y, p.z, p.w) end

function Parameter:getSampler() return self.Sampler end

-- setSampler(sampler), or setSampler(textureName, mipmap) for a new sampler of that texture.
function Parameter:setSampler(sampler, mipmap)
    if type(sampler) == "string" then
        self:setSamplerValue(sampler, mipmap)
        return
    end
    self.Values, self.Sampler = {}, sampler
end

function Parameter:setSamplerValue(textureName, mipmap)
    local sampler = core.new(Sampler)
    sampler.TextureName, sampler.Mipmap = textureName, mipmap == true
    self:setSampler(sampler)
    return sampler
end

-- Animation target: property id 1 is the value. Its channels keep four components (those a value
-- lacks are 0); the value's own components are the ones shown and applied.
Parameter.animationProperties = {
    [1] = { 4,
            function(self)
                local v = self.Values
                return { v[1] or 0, v[2] or 0, v[3] or 0, v[4] or 0 }
            end,
            function(self, values)
                local v = {}
                for i = 1, math.max(#self.Values, 1) do v[i] = values[i] or 0 end
                setValues(self, table.unpack(v))
            end },
}

function Parameter:getAnimationPropertyComponentCount(id) return math.max(#self.Values, 1) end

function Parameter:removeAnimation(anim)
    for name, a in pairs(self.Animations or {}) do
        if a == anim then
            a:getClip():stop()
            self.Animations[name] = nil
        end
    end
end

-- A new animation `name` (replacing one of that name) whose channel for property `id` runs from
-- `from` to `to` (component arrays, as table.pack gives them) in `seconds`, with interpolation
-- `interp` on both keys.
function Parameter:createAnimationFromTo(name, id, from, to, interp, seconds)
    local old = self:getAnimation(name)
    if old then self:removeAnimation(old) end
    local anim = self:createAnimation(name)
    local channel = anim:createChannel(self, id)
    channel:setKeyFrame(0, from, interp)
    channel:setKeyFrame(seconds * 1000, to, interp)
    anim:recalcDuration()
    return anim
end

-- The animation that scrolls a material's texture coordinates (UV scroll).
function cc.AnimationUtils:getMaterialInternalAnimation() return "MaterialInternal" end

-- Materials and passes keep parameters by name; getParameter makes a missing one. An auto binding
-- ties a parameter to an engine value (e.g. "PROJECTION_MATRIX"); "" removes it.
local function withParameters(cls)
    function cls:hasParameter(name) return self.Parameters[name] ~= nil end

    function cls:getParameter(name)
        local p = self.Parameters[name]
        if not p then
            p = core.new(Parameter)
            p.Name = name
            self.Parameters[name] = p
        end
        return p
    end

    function cls:removeParameter(name) self.Parameters[name] = nil end

    function cls:setParameterAutoBinding(name, binding)
        if binding == "" then binding = nil end
        self.AutoBindings[name] = binding
    end
end

-- Passes ----------------------------------------------------------------------------------------

-- Defines: name -> value ("" for a define without value).
local Pass = core.class("Pass", nil, {
    Id = "", StateBlock = core.NIL, Defines = {}, Parameters = {}, AutoBindings = {},
    VertexShader = "", FragmentShader = "",
})
withParameters(Pass)

function Pass:create(id)
    local pass = core.new(Pass)
    pass.Id, pass.StateBlock = id, core.new(StateBlock)
    return pass
end

cc.Pass = Pass

function Pass:hasDefine(name) return self.Defines[name] ~= nil end

function Pass:getDefine(name) return self.Defines[name] or "" end

function Pass:setDefine(name, value) self.Defines[name] = value or "" end

function Pass:removeDefine(name) self.Defines[name] = nil end

-- "NAME;NAME VALUE;..." in name order, the form initialize() takes.
function Pass:getDefines()
    local names = {}
    for name in pairs(self.Defines) do names[#names + 1] = name end
    table.sort(names)
    for i, name in ipairs(names) do
        local value = self.Defines[name]
        if value ~= "" then names[i] = name .. " " .. value end
    end
    return table.concat(names, ";")
end

function Pass:initialize(vertexShader, fragmentShader, defines)
    self.VertexShader, self.FragmentShader, self.Defines = vertexShader, fragmentShader, {}
    for entry in (defines or ""):gmatch("[^;]+") do
        local name, value = entry:match("^%s*(%S+)%s*(.-)%s*$")
        if name then self.Defines[name] = value end
    end
end

-- Techniques ------------------------------------------------------------------------------------

local Technique = core.class("Technique", nil, { Id = "", Passes = {} })

function Technique:getPassCount() return #self.Passes end

function Technique:getPassByIndex(i) return self.Passes[i + 1] end

function Technique:getPass(id)
    for _, pass in ipairs(self.Passes) do
        if pass.Id == id then return pass end
    end
    return nil
end

function Technique:addPass(pass) table.insert(self.Passes, pass) end

function Technique:removePass(pass)
    for i, p in ipairs(self.Passes) do
        if p == pass then
            table.remove(self.Passes, i)
            return
        end
    end
end

-- Materials -------------------------------------------------------------------------------------

-- Url: "<file>.<ext>#<name>".
local Material = core.class("Material", nil, {
    Url = "", StateBlock = core.NIL, Techniques = {}, Parameters = {}, AutoBindings = {},
})
withParameters(Material)

-- The technique in use: the first.
function Material:getTechnique() return self.Techniques[1] end

function Material:getTechniqueCount() return #self.Techniques end

function Material:getTechniqueByIndex(i) return self.Techniques[i + 1] end

function Material:setVector2(param, v) param:setVector2(v) end
function Material:getVector2(param) return param:getVector2() end
function Material:setVector3(param, v) param:setVector3(v) end
function Material:getVector3(param) return param:getVector3() end
function Material:setVector4(param, v) param:setVector4(v) end
function Material:getVector4(param) return param:getVector4() end

-- A material of one technique with one textured pass.
function Material:create()
    local material = core.new(self)
    material.StateBlock = core.new(StateBlock)
    local technique = core.new(Technique)
    technique.Id = "default"
    local pass = Pass:create("default")
    pass:initialize("res/shaders/textured.vert", "res/shaders/textured.frag", "")
    technique:addPass(pass)
    material.Techniques = { technique }
    material:setParameterAutoBinding("u_worldViewProjectionMatrix", "WORLD_VIEW_PROJECTION_MATRIX")
    return material
end

-- A material of that url; `texture` (if given) goes to its sampler parameter `samplerName`.
function M.newMaterial(url, samplerName, texture)
    local material = Material:create()
    material.Url = url
    if texture then material:getParameter(samplerName):setSamplerValue(texture, true) end
    return material
end

-- Material files and the cache ------------------------------------------------------------------

-- The content of a .matbin file.
local MaterialFile = core.class("MaterialFile", nil, { Materials = {} })

-- Materials: url -> the shared material of that url.
local MaterialCache = core.class("MaterialCache", nil, { Materials = {} })
local cacheInstance

function MaterialCache:getInstance()
    cacheInstance = cacheInstance or core.new(MaterialCache)
    return cacheInstance
end

cc.MaterialCache = MaterialCache

-- Writes the materials of the list `materials` (values 1..n; table.pack's n is no material).
function MaterialCache:save(path, materials)
    local content = core.new(MaterialFile)
    for _, m in ipairs(materials) do table.insert(content.Materials, m) end
    local f = assert(io.open(core.osPath(path), "wb"))
    f:write("-- material file\n", core.serialize(content))
    f:close()
end

function MaterialCache:removeAllMaterials() self.Materials = {} end

-- The materials a .matbin file holds, by the name after their url's '#' (fresh objects); {} when
-- there is no such file.
function MaterialCache:readFile(path)
    local byName = {}
    local f = io.open(core.osPath(path), "rb")
    if not f then return byName end
    local text = f:read("a")
    f:close()
    for _, m in ipairs(core.deserialize(text).Materials) do
        byName[m.Url:match("#(.*)$") or m.Url] = m
    end
    return byName
end

-- Models ----------------------------------------------------------------------------------------

-- Materials: one per mesh part.
local Model = core.class("Model", nil, { MeshFile = "", Materials = {} })

function Model:getMeshPartCount() return #self.Materials end

function Model:getMaterial(i) return self.Materials[i + 1] end

-- The model of a mesh file "<dir>/<name>.<ext>": part i has the material "<name>_<i>", read from
-- "<dir>/<name>.matbin" when that file has it, otherwise a new one ("<dir>/<name>.material#<name>_<i>"
-- with the texture "<dir>/<name>.png"). Shared materials come from cc.MaterialCache and are kept
-- there, so every shared model of the mesh holds the same objects; unshared ones are the model's own.
function M.loadModel(meshFile, shared)
    local base = meshFile:gsub("%.[^%.\\/]*$", "")
    local name = base:match("[^\\/]*$")
    local cache = MaterialCache:getInstance()
    local model = core.new(Model)
    model.MeshFile = meshFile
    local file
    for i = 1, M.PARTS do
        local part = name .. "_" .. i
        local material = shared and (cache.Materials[base .. ".matbin#" .. part] or cache.Materials[base .. ".material#" .. part])
        if not material then
            file = file or cache:readFile(base .. ".matbin")
            material = file[part] or M.newMaterial(base .. ".material#" .. part, "u_diffuseTexture", base .. ".png")
            if shared then cache.Materials[material.Url] = material end
        end
        model.Materials[i] = material
    end
    return model
end

-- A node with a model, as inside a ModelNode.
local Node3D = core.class("Node3D", "Node", { Model = core.NIL })

function Node3D:isNode3D() return true end

local ModelNode = core.class("ModelNode")

-- The protected children follow the mesh file and the material sharing: one Node3D with the
-- mesh's model (none without a mesh), made again when either has changed.
function ModelNode:getProtectedChildren()
    local mesh = self.MeshFile or ""
    local key = mesh .. "|" .. tostring(self.UseSharedMaterial)
    if self._MeshKey ~= key then
        self._MeshKey, self._Protected = key, {}
        if mesh ~= "" then
            local child = core.new(Node3D)
            child.Name = mesh:match("[^\\/]*$")
            child.Model = M.loadModel(mesh, self.UseSharedMaterial)
            child._Parent = self
            self._Protected = { child }
        end
    end
    return self._Protected
end

return M
