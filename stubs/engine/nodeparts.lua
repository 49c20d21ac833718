-- Stand-in for the native engine's Lua side: the parts of the effect, model and sound editors'
-- node types that showing a node in the property grid reads (the grid reads every property, and
-- expands every nested object): the values each node type starts with, the objects a node owns
-- (a ribbon, a particle system with its renderer, an audio source, a random player, their
-- materials from material.lua), the effect actions, tolua.cast and getClassInfo.
-- Owned objects are made on first use and kept in the node's fields, so they are saved with the
-- document and copied with the node.

local core = require "core"
require "node"

-- Returns the object kept in self[field], making one of class cls on first use.
local function owned(self, field, cls)
    local o = self[field]
    if not o then
        o = core.classes[cls]:create()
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
