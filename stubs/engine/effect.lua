-- Stand-in for the native engine's Lua side: what editing the effect-side nodes in the property
-- grid does to their engine objects (notes/engine.md §2.1, §2.2), on top of the parts the grid
-- reads (nodeparts.lua): effect actions added and removed, the ribbon's define written back,
-- particle systems with their emitters and affectors (cc.<Class>:create, the global
-- AttractAffector, add and remove) and renderer swapping, sound sources and random players that
-- stop and play again, and the spherical camera, which drives the view's 3D camera while active.
-- Fields starting with "_" are run-time state (owner links, playing, the controlled camera).

local core = require "core"
require "app"
require "node"
require "nodeparts"

-- Effect actions ------------------------------------------------------------------------------

local EffectNode = core.classes.EffectNode
local Action = core.classes.EffectAction
local AttachToBone = core.classes.AttachToBoneEffectAction

function Action:getParent() return self._Owner end

function AttachToBone:runAction() self._Running = true end

function AttachToBone:stopAction() self._Running = false end

function EffectNode:addAction(action)
    table.insert(self.Actions, action)
    action._Owner = self
end

function EffectNode:removeAction(action)
    for i, a in ipairs(self.Actions) do
        if a == action then
            table.remove(self.Actions, i)
            action._Owner = nil
            return
        end
    end
end

-- Runs the calls queued for the next frame (the stand-in's actions queue none).
function EffectNode:_runDelayFunctions()
    local queue = self._DelayFunctions or {}
    self._DelayFunctions = nil
    for _, f in ipairs(queue) do f(self) end
end

function EffectNode:onLoad()
    core.classes.Node.onLoad(self)
    for _, a in ipairs(self.Actions) do a._Owner = self end
end

-- Models and effect files ---------------------------------------------------------------------

-- No mesh file is read, so a model has no animation name list and no bones to list.
local ModelNode = core.classes.ModelNode

function ModelNode:getAnimationNames() return nil end

function ModelNode:getBoneNames() return {} end

function ModelNode:getModelNodeNames() return {} end

function ModelNode:getAnimationClip(name) return nil end

function ModelNode:playAnimation(name, loop) self._Playing, self._Loop = name, loop end

-- An effect file node plays the effect it links to while the editor plays; its instance counts
-- the times it was started.
local EffectFileNode = core.classes.EffectFileNode
local EffectInstance = core.class("EffectInstance", nil, { Starts = 0 })

function EffectInstance:play() self.Starts = self.Starts + 1 end

function EffectFileNode:getEffectInstance()
    self._Instance = self._Instance or core.new(EffectInstance)
    return self._Instance
end

function EffectFileNode:isPlaying() return app.editor ~= nil and app.editor.Playing == true end

function EffectFileNode:play(instance) self._Playing = instance end

-- Ribbons: C# writes the fields of the define it got, then hands it back (as setRibbonDefine(_G,
-- ribbon, define)).
function setRibbonDefine(G, ribbon, define)
    local own = ribbon.RibbonDefine
    for k in pairs(own) do
        if define[k] ~= nil then own[k] = define[k] end
    end
end

-- Particle systems ----------------------------------------------------------------------------

local ParticleSystemNode = core.classes.ParticleSystemNode
local ParticleSystem = core.classes.ParticleSystem

-- The node's render component is its particle system.
function ParticleSystemNode:getRenderComponent() return self:getParticleSystem() end

function ParticleSystemNode:setRenderComponent(ps) self.ParticleSystem = ps end

local function remove(list, x)
    for i, y in ipairs(list) do
        if y == x then table.remove(list, i) return end
    end
end

function ParticleSystem:addEmitter(e) table.insert(self.Emitters, e) end

function ParticleSystem:removeEmitter(e) remove(self.Emitters, e) end

function ParticleSystem:addAffector(a) table.insert(self.Affectors, a) end

function ParticleSystem:removeAffector(a) remove(self.Affectors, a) end

-- 0: billboards, 1: effects. Another type gets a new renderer of that type.
core.class("EffectParticleSystemRenderer", nil, { EffectPath = "", RotatedByDirection = false })
local rendererTypes = { [0] = "BillboardParticleRenderer", [1] = "EffectParticleSystemRenderer" }

function ParticleSystem:setRenderType(t)
    local cls = rendererTypes[math.tointeger(t)]
    if self:getRenderer().ClassName ~= cls then self.Renderer = core.new(cls) end
end

local function vec3(x, y, z) return { x = x, y = y, z = z } end
local function c4f(r, g, b, a) return { r = r, g = g, b = b, a = a } end

-- Emitters and affectors: cc.<Class>:create(); the attract affector is the global AttractAffector.
local function kinds(base, list)
    for _, k in ipairs(list) do cc[k[1]] = core.class(k[1], base, k[2]) end
end

local Emitter = core.class("ParticleEmitter", nil, {
    Activate = true, Name = "", Position = vec3(0, 0, 0), Angle = 0,
    ColourRangeStart = c4f(1, 1, 1, 1), ColourRangeEnd = c4f(1, 1, 1, 1), Direction = vec3(0, 1, 0),
    EmissionRate = 10, MinTimeToLive = 5, MaxTimeToLive = 5, MinParticleVelocity = 1, MaxParticleVelocity = 1,
    MinDuration = 0, MaxDuration = 0, MinRepeatDelay = 0, MaxRepeatDelay = 0, EmittedEmitter = "",
})

local AreaEmitter = core.class("AreaEmitter", Emitter, { Width = 100, Height = 100, Depth = 100 })
kinds(Emitter, { { "PointEmitter" } })
kinds(AreaEmitter, {
    { "BoxEmitter", { InnerSize = { x = 0, y = 0 } } },
    { "RingEmitter", { InnerSizeX = 0.5, InnerSizeY = 0.5, FanDegree = 360 } },
    { "CylinderEmitter" },
    { "EllipsoidEmitter" },
})
kinds(cc.EllipsoidEmitter, { { "HollowEllipsoidEmitter", { InnerSizeX = 0.5, InnerSizeY = 0.5, InnerSizeZ = 0.5 } } })

function AreaEmitter:setSize(v) self.Width, self.Height, self.Depth = v.x, v.y, v.z end

function cc.HollowEllipsoidEmitter:setInnerSize(x, y, z) self.InnerSizeX, self.InnerSizeY, self.InnerSizeZ = x, y, z end

local Affector = core.class("ParticleAffector", nil, { Activate = true })
kinds(Affector, {
    { "ScaleAffector", { Adjust = 0 } },
    { "RotationAffector", { RotationSpeedRangeStart = 0, RotationSpeedRangeEnd = 0, RotationRangeStart = 0, RotationRangeEnd = 0 } },
    { "LinearForceAffector", { ForceVector = vec3(0, -100, 0), ForceApplication = 1 } },
    { "DirectionRandomiserAffector", { Randomness = 1, Scope = 1, KeepVelocity = false } },
    { "DeflectorPlaneAffector", { PlanePoint = { x = 0, y = 0 }, PlaneNormal = { x = 0, y = 1 }, Bounce = 1 } },
    { "ColourFaderAffector", { ColourAdj = c4f(0, 0, 0, 0) } },
    { "ColourFaderAffector2", { ColourAdj1 = c4f(0, 0, 0, 0), ColourAdj2 = c4f(0, 0, 0, 0), StateChange = 1 } },
    { "ColorInterpolatorAffector", {
        Color1 = c4f(1, 1, 1, 1), Color2 = c4f(1, 1, 1, 1), Color3 = c4f(1, 1, 1, 1), Mid = 0.5, InterTimeRate = 1 } },
    { "DamperAffector", { DamperX = 0, DamperY = 0 } },
    { "SizeInterpolatorAffector", {
        Size1 = { x = 1, y = 1 }, Size2 = { x = 1, y = 1 }, Size3 = { x = 1, y = 1 }, Mid = 0.5, InterTimeRate = 1,
        RandSizeFlag = false } },
    { "RandomSizeInterpolatorAffector", {
        Size1 = { x = 1, y = 1, z = 1, w = 1 }, Size2 = { x = 1, y = 1, z = 1, w = 1 }, Size3 = { x = 1, y = 1, z = 1, w = 1 },
        Mid = 0.5, InterTimeRate = 1 } },
    { "EmissionInterAffector", { Rate1 = 10, Rate2 = 10, Rate3 = 10, Duration = 1, Mid = 0.5, EmitterIndex = 0 } },
    { "TextureAnimationAffector", { GridCountU = 1, GridCountV = 1, LifeTime = 1, GridIndex = 0, TextureAnimationType = 0 } },
    { "RotateByDirectionAffector" },
})
AttractAffector = core.class("AttractAffector", Affector, {
    Velocity1 = 0, Velocity2 = 0, Velocity3 = 0, Mid = 0.5, Intensity = 1,
    AttractPosition = vec3(0, 0, 0), AttractToWorldPosition = false, StopWhenReached = false,
})

function cc.TextureAnimationAffector:setGridCount(u, v) self.GridCountU, self.GridCountV = u, v end

-- Sound ---------------------------------------------------------------------------------------

-- getState(): 0 initial, 1 playing, 3 stopped.
local AudioSource = core.classes.AudioSource

function AudioSource:play() self.State = 1 end

function AudioSource:stop() self.State = 3 end

local RandomPlayer = core.classes.RandomPlayer

function RandomPlayer:start() self._Running = true end

function RandomPlayer:shutdown() self._Running = false end

-- Spherical camera ----------------------------------------------------------------------------

local Camera = core.classes.SphericalCameraNode

function Camera:getActivateCamera(app) return app.cameraController end

function Camera:setControlCamera(camera) self._Camera = camera end

function Camera:startUpdate()
    self._Updating = true
    self:applyCameraParam()
end

function Camera:stopUpdate() self._Updating = false end

-- While updating, the controlled camera looks at the node's position plus the offset (on the
-- ground plane the view's camera works on) from the spherical coordinates, in degrees: latitude
-- 90 is level, 0 looks from the top.
function Camera:applyCameraParam()
    local camera = self._Camera
    if not (camera and self._Updating) then return end
    camera.distance = self.SphericalRadius
    camera.yaw = math.rad(self.SphericalLon)
    camera.pitch = math.rad(90 - self.SphericalLat)
    camera.fov = math.rad(self.FieldOfView)
    camera.tx, camera.tz = self.TranslationX + self.OffsetX, self.TranslationZ + self.OffsetZ
end
