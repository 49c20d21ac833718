-- Stand-in for the native engine's Lua side: the parts of the effect, model and sound editors'
-- node types that showing a node in the property grid reads (the grid reads every property, and
-- expands every nested object): the values each node type starts with, the objects a node owns
-- (a ribbon, a particle system with its renderer, an audio source, a random player, materials
-- with their state block, passes and parameters), the effect actions, tolua.cast and getClassInfo,
-- and a node's animations as far as selecting it and the timeline's clock reach them (an animation
-- with its clip, made on first use of the clock; no channels are made here).
-- Owned objects are made on first use and kept in the node's fields, so they are saved with the
-- document and copied with the node.

local core = require "core"
require "node"

-- Returns the object kept in self[field], making one of class cls on first use.
local function owned(self, field, cls)
    local o = self[field]
    if not o then
        o = core.new(cls)
        self[field] = o
    end
    return o
end

-- Every engine object can tell its class.
function core.Object:getClassInfo()
    local name = self.ClassName
    return { getClassName = function() return name end }
end

tolua = { cast = function(obj, typeName) return obj end }

function cc.AnimationUtils:getMaterialInternalAnimation() return "materialInternal" end

-- Animations of a node, by name. The duration of an animation is that of its longest channel.
local Node = core.class("Node", nil, { Animations = {} })
local Animation = core.class("Animation", nil, { Name = "", Duration = 0, Channels = {} })
core.class("AnimationClip", nil, { Duration = 0, RepeatCount = 1, Speed = 1, Playing = false })

function Node:getAnimation(name) return self.Animations[name] end
function Node:createAnimation(name)
    local a = core.new(Animation)
    a.Name = name
    self.Animations[name] = a
    return a
end
function Animation:getClip() return owned(self, "Clip", "AnimationClip") end
function Animation:recalcDuration()
    local d = 0
    for _, c in ipairs(self.Channels) do d = math.max(d, c:getDuration()) end
    self.Duration = d
end
function Animation:findChannel(target, id)
    for _, c in ipairs(self.Channels) do
        if c:getTarget() == target and c:getPropertyId() == id then return c end
    end
    return nil
end

-- Effect actions (EffectNode keeps them in its Actions list).
local Action = core.class("EffectAction")
function Action:retain() end
cc.RotationEffectAction = core.class("RotationEffectAction", Action, { RoundPerSeconds = 1, Rounds = -1, Reverse = false })
cc.AttachToBoneEffectAction = core.class("AttachToBoneEffectAction", Action, { BoneName = "" })

-- Values the node types start with.
core.class("Node2D", nil, {
    Color = { r = 255, g = 255, b = 255 }, Opacity = 255, AnchorPoint = { x = 0.5, y = 0.5 },
    ContentSize = { width = 0, height = 0 }, CascadeOpacityEnabled = false, CascadeColorEnabled = false,
})
core.class("ModelNode", nil, { MeshFile = "", CollisionMeshName = "", DefaultAnimation = "",
                               DefaultAnimationLoop = true, UseSharedMaterial = false })
core.class("AIModelNode", nil, { AIFile = "", AILoop = false })
core.class("EffectFileNode", nil, { EffectFile = "" })

-- Ribbon: its define (a plain record) and its material.
local RibbonNode = core.class("RibbonNode")
local Ribbon = core.class("Ribbon", nil, {
    RibbonDefine = { maxLength = 20, interpMode = 0, width = 1, colourUp = cc.c4f(1, 1, 1, 1),
                     colourDown = cc.c4f(1, 1, 1, 0), pointsPerSecond = 30, splitLineNum = 1, interpolation = false },
})
function RibbonNode:getRibbon() return owned(self, "Ribbon", "Ribbon") end
function Ribbon:getRibbonDefine() return self.RibbonDefine end
function Ribbon:getMaterial() return owned(self, "Material", "Material") end

-- Particle system: the renderer (billboards by default), emitters and affectors (0-based for C#).
local ParticleSystemNode = core.class("ParticleSystemNode")
local ParticleSystem = core.class("ParticleSystem", nil, {
    DefaultWidth = 1, DefaultHeight = 1, SpeedFactor = 1, IterationInterval = 0, NonVisibleUpdateTimeout = 0,
    KeepParticlesInLocalSpace = false, CullIndividually = false, SortingEnabled = false,
    ParticleQuota = 500, EmittedEmitterQuota = 50, Emitters = {}, Affectors = {},
})
local BillboardRenderer = core.class("BillboardParticleRenderer", nil, {
    BillboardType = 0, BillboardOrigin = 4, BillboardRotationType = 0, CommonDirection = cc.vec3(0, 0, 1),
    CommonUpVector = cc.vec3(0, 1, 0), UseAccurateFacing = false,
})
function ParticleSystemNode:getParticleSystem() return owned(self, "ParticleSystem", "ParticleSystem") end
function ParticleSystem:getRenderer() return owned(self, "Renderer", "BillboardParticleRenderer") end
function ParticleSystem:getNumEmitters() return #self.Emitters end
function ParticleSystem:getEmitter(i) return self.Emitters[i + 1] end
function ParticleSystem:getNumAffectors() return #self.Affectors end
function ParticleSystem:getAffector(i) return self.Affectors[i + 1] end
function BillboardRenderer:getMaterial() return owned(self, "Material", "Material") end

-- Sound source: the audio source and the random player with its config record.
local SoundSourceNode = core.class("SoundSourceNode")
core.class("AudioSource", nil, { AudioFile = "", Gain = 1, Pitch = 1, MinDistance = 1, MaxDistance = 100,
                                 RolloffFactor = 1, Relative = false, StreamBuffer = false, State = 0 })
local RandomPlayer = core.class("RandomPlayer", nil, {
    Config = { Rate = 1, LoopCount = 0, IntervalMin = 0, IntervalMax = 0, PlayCountMin = 1, PlayCountMax = 1 },
})
function SoundSourceNode:getAudioSource() return owned(self, "AudioSource", "AudioSource") end
function SoundSourceNode:getRandomPlayer() return owned(self, "RandomPlayer", "RandomPlayer") end
function RandomPlayer:getConfig()
    local t = {}
    for k, v in pairs(self.Config) do t[k] = v end
    return t
end

-- Spherical camera: radius, longitude and latitude, and an offset.
local SphericalCameraNode = core.class("SphericalCameraNode", nil, {
    SphericalActive = false, SphericalRadius = 10, SphericalLon = 0, SphericalLat = 30,
    OffsetX = 0, OffsetY = 0, OffsetZ = 0, FieldOfView = 60, NearPlane = 0.1, FarPlane = 1000,
})
function SphericalCameraNode:getSpherical()
    return cc.vec3(self.SphericalRadius, self.SphericalLon, self.SphericalLat)
end
function SphericalCameraNode:getOffset() return cc.vec3(self.OffsetX, self.OffsetY, self.OffsetZ) end

-- Materials: a state block, one technique with one pass (its defines are a set of name = value),
-- and named parameters, made when first asked for.
local Material = core.class("Material", nil, { Techniques = {}, Parameters = {} })
core.class("StateBlock", nil, { Blend = true, BlendSrc = 770, BlendDst = 771, CullFace = true,
                                DepthWrite = false, DepthTest = true })
local Technique = core.class("Technique", nil, { Passes = {} })
local Pass = core.class("Pass", nil, { Id = "", Defines = {} })
local Parameter = core.class("MaterialParameter", nil, { Name = "" })

local function technique(self)
    if #self.Techniques == 0 then
        local t = core.new(Technique)
        t.Passes[1] = core.new(Pass)
        self.Techniques[1] = t
    end
    return self.Techniques[1]
end

function Material:getStateBlock() return owned(self, "StateBlock", "StateBlock") end
function Material:getTechnique() return technique(self) end
function Material:getTechniqueCount() technique(self) return #self.Techniques end
function Material:getTechniqueByIndex(i) technique(self) return self.Techniques[i + 1] end
function Material:hasParameter(name) return self.Parameters[name] ~= nil end
function Material:getParameter(name)
    local p = self.Parameters[name]
    if not p then
        p = core.new(Parameter)
        p.Name = name
        self.Parameters[name] = p
    end
    return p
end
function Material:removeParameter(name) self.Parameters[name] = nil end
function Material:getVector2(p) return p:getVector2() end
function Material:setVector2(p, v) p:setVector2(v) end
function Material:getVector3(p) return p:getVector3() end
function Material:setVector3(p, v) p:setVector3(v) end
function Material:getVector4(p) return p:getVector4() end
function Material:setVector4(p, v) p:setVector4(v) end

function Technique:getPassCount() return #self.Passes end
function Technique:getPassByIndex(i) return self.Passes[i + 1] end

function Pass:hasDefine(name) return self.Defines[name] ~= nil end
function Pass:getDefine(name) return self.Defines[name] or "" end

function Parameter:getFloat() return self.Float or 0 end
function Parameter:getVector2() return self.Vector2 or cc.p(0, 0) end
function Parameter:getVector3() return self.Vector3 or cc.vec3(0, 0, 0) end
function Parameter:getVector4() return self.Vector4 or cc.vec4(0, 0, 0, 0) end
function Parameter:getSampler() return self.Sampler end
function Parameter:getAnimation(name) return nil end
