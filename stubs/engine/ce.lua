-- Stand-in for the native engine's Lua side: the combined skill effect editor (技能, .ce). Its
-- document is a CombineEffect root holding a flat list of tracks; tracks are created, deleted and
-- pasted as undoable commands, and each change to the list or to a name is told to the C# tree
-- through app.cs.updateCombineTree. It also keeps the preview: the four parameter nodes dropped on
-- the view (source and target model and position) and the preview scene loaded from a file.

local core = require "core"
require "app"
require "node"
require "editor"
require "material"

local undoRedo = app.undoRedoManager

local cs = core.cs

-- The C# tree shows the active combined effect; tell it when `obj` (its root or a track) changed.
local function treeChanged(obj)
    local editor = app.editor
    if editor and editor.ClassName == "CombineEffectEditor" and editor.Root
        and (obj == editor.Root or obj._Parent == editor.Root) then
        cs("updateCombineTree")
    end
end

-- Document ----------------------------------------------------------------------------------

-- Children: the tracks in play order (_Parent is the link back). LastTrackId: the highest id
-- ever given, so that an id is never reused and NextTrackId links stay true.
local CombineEffect = core.class("CombineEffect", nil, { Name = "", Desc = "", Children = {}, LastTrackId = 0 })

function CombineEffect:getChildren() return self.Children end

function CombineEffect:setName(name)
    self.Name = name
    treeChanged(self)
end

function CombineEffect:findTrack(id)
    for _, t in ipairs(self.Children) do
        if t.TrackId == id then return t end
    end
end

function CombineEffect:indexOf(track)
    for i, t in ipairs(self.Children) do
        if t == track then return i end
    end
end

function CombineEffect:onLoad()
    for _, t in ipairs(self.Children) do t._Parent = self end
end

-- Tracks. The next track is kept by id (0: none).
local Track = core.class("Track", nil, {
    Name = "", TrackId = 0, Desc = "", StartEventName = "", StartTime = 0, NextTrackId = 0, Internal = false,
})

function Track:setName(name)
    self.Name = name
    treeChanged(self)
end

function Track:getNextTrack()
    local root = self._Parent
    return root and self.NextTrackId ~= 0 and root:findTrack(self.NextTrackId) or nil
end

-- C# gives the id of the next track; an id that names no track of the document clears the link.
function Track:setNextTrack(id)
    local root = self._Parent
    self.NextTrackId = root and root:findTrack(id) and math.tointeger(id) or 0
end

local function isTrackClass(cls)
    while cls do
        if cls == Track then return true end
        cls = cls.__base
    end
    return false
end

core.class("BaseTrack", Track, { BindSource = 0 })
core.class("CameraShakeTrack", Track, {
    ShakeShape = 0, ShakeMode = 0, Frequency = 10, Amplitude = 1, LAFactor = 0, SAFactor = 0, Duration = 1,
})
core.class("CEFileTrack", Track, { CEFile = "" })
core.class("StaticEffectTrack", "BaseTrack", {
    SourceBoneName = "", Direction = 0, DirectionBoneName = "", InverseDirection = false,
    UpdateDirection = false, EffectFile = "",
})
core.class("FlyEffectTrack", "BaseTrack", {
    SourceBoneName = "", TargetBoneName = "", EffectFile = "", BindTarget = 0, DelayFlyTime = 0,
    FlySpeed = 100, FlyTime = 1, UseFlyTime = false, EaseType = 1, EaseParam = 0, Gravity = 0,
})
core.class("AttractEffectTrack", "BaseTrack", {
    SourceBoneName = "", TargetBoneName = "", EffectFile = "", BindTarget = 0, DelayAttractTime = 0,
})
core.class("ChannelEffectTrack", "BaseTrack", {
    SourceBoneName = "", TargetBoneName = "", EffectFile = "", BindTarget = 0, DelayTime = 0,
})
core.class("NodeShakeTrack", "BaseTrack", { Rate = 10, Range = { x = 0, y = 0, z = 0 }, ShakeCount = -1 })
core.class("AnimationFreezeTrack", "BaseTrack", { TimeToFreeze = -1 })
core.class("AnimationSpeedTrack", "BaseTrack", { TimeToSpeed = -1, CurSpeed = 1 })
core.class("AnimationChangeTrack", "BaseTrack", { StateName = "", StateValue = 1, FinishStateValue = 1 })
core.class("PlayClipTrack", "BaseTrack", { ClipName = "", NodeName = "" })

-- The material blended onto the model.
local BlendMaterialTrack = core.class("BlendMaterialTrack", "BaseTrack", {
    TimeToPlay = -1, OverrideBlendMode = false, Material = core.NIL,
})

function BlendMaterialTrack:create()
    local t = core.new(self)
    t.Material = core.classes.Material:create()
    return t
end

function BlendMaterialTrack:getMaterical() return self.Material end

-- A model's placement: translation, scale and rotation, as on a node.
core.class("Transform", "Node")

local ModelTransformTrack = core.class("ModelTransformTrack", "BaseTrack", { Transform = core.NIL })
local ModelAppearanceTrack = core.class("ModelAppearanceTrack", "BaseTrack", {
    BindTarget = 0, Direction = false, Transform = core.NIL,
})

function ModelTransformTrack:create()
    local t = core.new(self)
    t.Transform = core.new("Transform")
    return t
end

ModelAppearanceTrack.create = ModelTransformTrack.create

-- The camera node this track drives (the spherical camera of the effect editor).
core.class("SphericalCameraNode", nil, { SphericalActive = false })
local SphericalCameraTrack = core.class("SphericalCameraTrack", "BaseTrack", { SpherialCameraNode = core.NIL })

function SphericalCameraTrack:create()
    local t = core.new(self)
    local camera = core.new("SphericalCameraNode")
    camera.Name = "SphericalCamera"
    t.SpherialCameraNode = camera
    return t
end

-- Editor ------------------------------------------------------------------------------------

-- Params: the preview's parameter nodes by name; Scene: the preview scene read from SceneFile.
local CombineEffectEditor = core.class("CombineEffectEditor", "NodeEditor", {
    Params = {}, SceneFile = "", Scene = core.NIL,
})
CombineEffectEditor.rootClass = "CombineEffect"

function CombineEffectEditor:newCombineEffect() return self:newNode() end

function CombineEffectEditor:loadCombineEffect(path)
    local root = self:loadNode(path)
    assert(root.ClassName == "CombineEffect", path .. " holds no combined effect")
    return root
end

function CombineEffectEditor:closeCombineEffect() self:closeNode() end

-- A command that puts track into the document at index (or takes it out, for a delete).
local function trackCommand(root, track, index, remove)
    local function add()
        table.insert(root.Children, index, track)
        track._Parent = root
        cs("updateCombineTree")
    end
    local function take()
        table.remove(root.Children, index)
        track._Parent = nil
        cs("updateCombineTree")
    end
    if remove then return { execute = take, undo = add } end
    return { execute = add, undo = take }
end

-- Adds a new track (the document's next id) after `after`, or last.
function CombineEffectEditor:addTrack(track, after)
    local root = self.Root
    root.LastTrackId = root.LastTrackId + 1
    track.TrackId = root.LastTrackId
    local index = after and root:indexOf(after)
    index = index and index + 1 or #root.Children + 1
    undoRedo:doCommand(trackCommand(root, track, index))
    return track
end

-- className: one of the track classes; other names (CombineEffect too) make nothing.
function CombineEffectEditor:commandCreateTrack(className)
    local cls = core.classes[className]
    if not (self.Root and cls and isTrackClass(cls)) then return nil end
    local track = cls:create()
    track.Name = className
    return self:addTrack(track)
end

function CombineEffectEditor:commandDeleteTrack(track)
    local index = self.Root and self.Root:indexOf(track)
    if index then undoRedo:doCommand(trackCommand(self.Root, track, index, true)) end
end

-- Paste: a copied track (fresh from cc.StreamObject) goes after the selected track with an id of
-- its own; other objects are not tracks and are refused.
function CombineEffectEditor:commandCopyNode(newNode, selected)
    if self.Root and isTrackClass(getmetatable(newNode).__class) then self:addTrack(newNode, selected) end
end

-- Parameter nodes: the source and target models (the models of the editor settings
-- SourceModelFile and TargetModelFile) and positions, dropped at view pixel p. A name keeps one
-- node, which a new drop moves.
local PARAMS = { SourceModel = "SourceModelFile", TargetModel = "TargetModelFile", SourcePos = false, TargetPos = false }

function CombineEffectEditor:createCEParamsNode(name, p)
    local x, y, z = app.cameraController:screenToWorld(p.x, p.y)
    if PARAMS[name] == nil or not x then return nil end
    local node = self.Params[name]
    if not node then
        node = core.new(PARAMS[name] and "ModelNode" or "Node")
        node.Name = name
        if PARAMS[name] then node.MeshFile = app.setting[PARAMS[name]] or "" end
        self.Params[name] = node
    end
    node:setTranslation(x, y, z)
    return node
end

-- The preview scene: a .scene or .effect document, path relative to the program's folder.
function CombineEffectEditor:setSceneFile(path)
    local f = assert(io.open(core.resPath(path), "rb"))
    local text = f:read("a")
    f:close()
    self.Scene = core.deserialize(text)
    self.SceneFile = path
end
