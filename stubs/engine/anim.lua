-- Stand-in for the native engine's Lua side, animation part: animation targets (every object has
-- getAnimation/createAnimation, getAnimationPropertyComponentCount and findChannel), animations,
-- clips (play, stop, evaluate; playing clips advance in app_update by the director speed),
-- channels of key frames per target property, curves of points (LINEAR and STEP evaluated),
-- cc.AnimationUtils:setKeyFrame, cc.InterpolationType / InterpolationTypeByIndex, and the node
-- editors' play(), stop() and commandCopyNodeAnim.
--
-- Units: channel, clip and animation times are milliseconds; a curve's point times are
-- normalized over its channel's duration (0..1), which is the time of the channel's last key.
-- Indices seen from C# are 0-based. Animations are a field of their target (Animations[name]),
-- so documents, copies and undo carry them, channel targets included, as object references.

local core = require "core"
require "app"
require "node"
require "editor"

-- Interpolation types: name -> number and number -> name.
local typeNames = { "BEZIER", "BSPLINE", "FLAT", "HERMITE", "LINEAR", "SMOOTH", "STEP" }
for _, family in ipairs({ "QUADRATIC", "CUBIC", "QUARTIC", "QUINTIC", "SINE", "EXPONENTIAL", "CIRCULAR",
                          "ELASTIC", "OVERSHOOT", "BOUNCE" }) do
    for _, kind in ipairs({ "_IN", "_OUT", "_IN_OUT", "_OUT_IN" }) do
        typeNames[#typeNames + 1] = family .. kind
    end
end
cc.InterpolationType, cc.InterpolationTypeByIndex = {}, {}
for i, name in ipairs(typeNames) do
    cc.InterpolationType[name] = i - 1
    cc.InterpolationTypeByIndex[i - 1] = name
end
local LINEAR, STEP = cc.InterpolationType.LINEAR, cc.InterpolationType.STEP

-- Animated properties by id: component count, sampling and applying (through the accessors the
-- C# wrappers use). A target class may give its own table as `animationProperties`.
local function field(X)
    return { 1, function(o) return { o["get" .. X](o) } end, function(o, v) o["set" .. X](o, v[1]) end }
end
local function camera(p)
    local set = p[3]
    p[3] = function(o, v)
        set(o, v)
        if o.applyCameraParam then o:applyCameraParam() end
    end
    return p
end
local function part(getter, key, setter)
    return camera({ 1, function(o) return { o[getter](o)[key] } end, function(o, v) o[setter](o, v[1]) end })
end
local properties = {
    [1] = { 3, function(o) return { o:getScaleX(), o:getScaleY(), o:getScaleZ() } end,
            function(o, v) o:setScale(v[1], v[2], v[3]) end },
    [2] = field("ScaleX"), [3] = field("ScaleY"), [4] = field("ScaleZ"),
    [8] = { 3, function(o) local r = o:getEulerRotation() return { r.x, r.y, r.z } end,
            function(o, v) o:setEulerRotation(v[1], v[2], v[3]) end },
    [9] = { 3, function(o) return { o:getTranslationX(), o:getTranslationY(), o:getTranslationZ() } end,
            function(o, v) o:setTranslation(v[1], v[2], v[3]) end },
    [10] = field("TranslationX"), [11] = field("TranslationY"), [12] = field("TranslationZ"),
    [20] = { 1, function(o) return { o:isVisible() and 1 or 0 } end, function(o, v) o:setVisible(v[1] >= 0.5) end },
    [100] = { 2, function(o) return { o:getPositionX(), o:getPositionY() } end,
              function(o, v) o:setPosition(cc.p(v[1], v[2])) end },
    [101] = field("Opacity"),
    [102] = { 3, function(o) local c = o:getColor() return { c.r, c.g, c.b } end,
              function(o, v) o:setColor(cc.c3b(v[1], v[2], v[3])) end },
    [103] = { 2, function(o) local p = o:getAnchorPoint() return { p.x, p.y } end,
              function(o, v) o:setAnchorPoint(cc.p(v[1], v[2])) end },
    [200] = { 2, function(o) local s = o:getSize() return { s.width, s.height } end,
              function(o, v) o:setSize(cc.size(v[1], v[2])) end },
    [500] = part("getSpherical", "x", "setSphericalRadius"),
    [501] = part("getSpherical", "y", "setSphericalLon"),
    [502] = part("getSpherical", "z", "setSphericalLat"),
    [503] = part("getOffset", "x", "setOffsetX"),
    [504] = part("getOffset", "y", "setOffsetY"),
    [505] = part("getOffset", "z", "setOffsetZ"),
    [506] = camera(field("FieldOfView")),
    [1000] = field("EmissionRate"),   -- a particle emitter's rate (ParticleEmitterId)
}

local function property(target, id)
    local p = (target.animationProperties or properties)[math.tointeger(id) or id]
    return p or error("no animated property " .. tostring(id) .. " on " .. tostring(target), 2)
end

local function sameTime(a, b) return math.abs(a - b) < 1e-3 end

-- Curves ---------------------------------------------------------------------------------------

local Point = core.class("AnimationCurvePoint", nil,
    { Time = 0, Type = LINEAR, Values = {}, InValues = {}, OutValues = {} })

function Point:getTime() return self.Time end
function Point:getType() return self.Type end
function Point:setType(t) self.Type = math.tointeger(t) or t end
function Point:getValue(i) return self.Values[i + 1] end
function Point:setValue(i, v) self.Values[i + 1] = v end
function Point:getInValue(i) return self.InValues[i + 1] or 0 end
function Point:setInValue(i, v) self.InValues[i + 1] = v end
function Point:getOutValue(i) return self.OutValues[i + 1] or 0 end
function Point:setOutValue(i, v) self.OutValues[i + 1] = v end

local Curve = core.class("AnimationCurve", nil, { ComponentCount = 1, Points = {} })

function Curve:getPointCount() return #self.Points end
function Curve:getPoint(i) return self.Points[i + 1] end
function Curve:getComponentCount() return self.ComponentCount end

-- Component i between points a and b, s (0..1) of the way from a to b, by a's interpolation type.
-- Types without an entry are interpolated linearly until they get one.
Curve.interpolators = {
    [LINEAR] = function(a, b, s, i) return a.Values[i] + (b.Values[i] - a.Values[i]) * s end,
    [STEP] = function(a, b, s, i) return a.Values[i] end,
}

-- The component values at normalized time t, as a plain array.
function Curve:evaluate(t)
    local pts, out = self.Points, {}
    local n = #pts
    if n == 0 then return out end
    local a, b = pts[1], nil
    if t >= pts[n].Time then
        a = pts[n]
    else
        for k = 1, n - 1 do
            if t < pts[k + 1].Time then
                if t >= pts[k].Time then a, b = pts[k], pts[k + 1] end
                break
            end
        end
    end
    local f = Curve.interpolators[a.Type] or Curve.interpolators[LINEAR]
    for i = 1, self.ComponentCount do
        out[i] = b and f(a, b, (t - a.Time) / (b.Time - a.Time), i) or a.Values[i]
    end
    return out
end

-- Channels ------------------------------------------------------------------------------------

local Channel = core.class("AnimationChannel", nil, { Target = core.NIL, PropertyId = 0, Curve = core.NIL, Duration = 0 })

function Channel:getDuration() return self.Duration end

-- Milliseconds of a normalized curve time (rounded past float noise).
function Channel:getKeyTime(t)
    local ms = t * self.Duration
    return math.floor(ms * 1e6 + 0.5) / 1e6
end

-- The keys as {ms, point}, in time order.
function Channel:keys()
    local ks = {}
    for i, p in ipairs(self.Curve.Points) do ks[i] = { ms = self:getKeyTime(p.Time), point = p } end
    return ks
end

-- Sets the points from keys {ms, point}: sorted, the duration the last key's time.
function Channel:setKeys(ks)
    table.sort(ks, function(a, b) return a.ms < b.ms end)
    local d = #ks > 0 and ks[#ks].ms or 0
    local pts = {}
    for i, k in ipairs(ks) do
        k.point.Time = d > 0 and k.ms / d or 0
        pts[i] = k.point
    end
    self.Duration, self.Curve.Points = d, pts
end

-- 0-based index of the key nearest to ms, or -1 without keys.
function Channel:getPointIndex(ms)
    local best, dist = -1, math.huge
    for i, k in ipairs(self:keys()) do
        if math.abs(k.ms - ms) < dist then best, dist = i - 1, math.abs(k.ms - ms) end
    end
    return best
end

function Channel:getPoint(ms)
    local i = self:getPointIndex(ms)
    return i >= 0 and self.Curve.Points[i + 1] or nil
end

-- Inserts a key at ms holding `values` (an array of the components), or replaces the values of
-- the key already there; type defaults to LINEAR for a new key.
function Channel:setKeyFrame(ms, values, type)
    ms = math.max(0, ms)
    local vals = {}
    for i = 1, self.Curve.ComponentCount do vals[i] = values[i] or 0 end
    local ks = self:keys()
    for _, k in ipairs(ks) do
        if sameTime(k.ms, ms) then
            k.point.Values = vals
            if type then k.point:setType(type) end
            return
        end
    end
    local p = core.new(Point)
    p.Values = vals
    for i = 1, #vals do p.InValues[i], p.OutValues[i] = 0, 0 end
    p:setType(type or LINEAR)
    ks[#ks + 1] = { ms = ms, point = p }
    self:setKeys(ks)
end

-- True only when a key at that time was removed.
function Channel:removeKeyFrame(ms)
    local ks = self:keys()
    for i, k in ipairs(ks) do
        if sameTime(k.ms, ms) then
            table.remove(ks, i)
            self:setKeys(ks)
            return true
        end
    end
    return false
end

-- Moves key `index` (0-based) to ms and returns its new index; a move onto another key is refused.
function Channel:moveKeyFrame(index, ms)
    index, ms = math.tointeger(index) or index, math.max(0, ms)
    local ks = self:keys()
    local key = ks[index + 1]
    if not key then return index end
    for _, k in ipairs(ks) do
        if k ~= key and sameTime(k.ms, ms) then return index end
    end
    key.ms = ms
    self:setKeys(ks)
    for i, k in ipairs(ks) do
        if k == key then return i - 1 end
    end
end

function Channel:moveKeyFrameByKeyIndex(index, ms)
    local key = self:keys()[index + 1]
    if not key or sameTime(key.ms, math.max(0, ms)) then return false end
    self:moveKeyFrame(index, ms)
    return sameTime(self:getKeyTime(key.point.Time), math.max(0, ms))
end

-- Applies the channel's value at ms (held before the first and after the last key) to its target.
function Channel:apply(ms)
    local d = self.Duration
    local values = self.Curve:evaluate(d > 0 and math.min(math.max(ms / d, 0), 1) or 0)
    if #values > 0 then property(self.Target, self.PropertyId)[3](self.Target, values) end
end

-- Animations and clips --------------------------------------------------------------------------

local Animation = core.class("Animation", nil, { Id = "", Channels = {}, Duration = 0, Clip = core.NIL })
local Clip = core.class("AnimationClip", nil,
    { Id = "", Animation = core.NIL, StartTime = 0, Duration = 0, RepeatCount = 1, Speed = 1 })

local playing = {}   -- clips now playing (advanced by app_update)

function Animation:getClip() return self.Clip end
function Animation:getClipCount() return 1 end
function Animation:getClipByIndex(i) return i == 0 and self.Clip or nil end
function Animation:getDuration() return self.Duration end

-- The duration is the longest channel's; a clip that spanned the whole animation keeps doing so.
function Animation:recalcDuration()
    local d = 0
    for _, ch in ipairs(self.Channels) do d = math.max(d, ch.Duration) end
    if self.Clip and self.Clip.Duration == self.Duration then self.Clip.Duration = d end
    self.Duration = d
end

function Animation:findChannel(target, id)
    for _, ch in ipairs(self.Channels) do
        if ch.Target == target and ch.PropertyId == id then return ch end
    end
    return nil
end

function Animation:hasChannel(channel)
    for _, ch in ipairs(self.Channels) do
        if ch == channel then return true end
    end
    return false
end

function Animation:addChannel(channel)
    if not self:hasChannel(channel) then table.insert(self.Channels, channel) end
end

function Animation:removeChannel(channel)
    for i, ch in ipairs(self.Channels) do
        if ch == channel then
            table.remove(self.Channels, i)
            break
        end
    end
    self:recalcDuration()
end

-- A new channel without keys for the target's property id.
function Animation:createChannel(target, id)
    local ch = core.new(Channel)
    ch.Target, ch.PropertyId, ch.Curve = target, id, core.new(Curve)
    ch.Curve.ComponentCount = property(target, id)[1]
    self:addChannel(ch)
    return ch
end

function Animation:evaluate(ms)
    for _, ch in ipairs(self.Channels) do ch:apply(ms) end
end

function Clip:isPlaying() return playing[self] == true end
function Clip:getElapsedTime() return self._Elapsed or 0 end

-- Starts from the beginning; a playing clip goes on.
function Clip:play()
    if playing[self] then return end
    playing[self] = true
    self:setTimePosition(0)
end

function Clip:stop() playing[self] = nil end

-- Poses the targets at ms of the clip (from its start time).
function Clip:evaluate(ms) self.Animation:evaluate(self.StartTime + ms) end

function Clip:setTimePosition(ms)
    self._Elapsed = ms
    local d = self.Duration
    self:evaluate(d > 0 and ms % d or 0)
end

-- One frame of dt ms: RepeatCount passes (0: endless), then the clip stops on its last pose.
function Clip:advance(dt)
    local elapsed, d, n = self:getElapsedTime() + dt * self.Speed, self.Duration, self.RepeatCount
    if n > 0 and elapsed >= d * n then
        self._Elapsed = elapsed
        self:evaluate(d)
        self:stop()
    else
        self:setTimePosition(elapsed)
    end
end

local update = app_update
function app_update()
    local before = app.time
    update()
    local dt = (app.time - before) * 1000
    for clip in pairs(playing) do clip:advance(dt) end
end

-- Animation targets ---------------------------------------------------------------------------

local Target = {}

function Target:getAnimation(name)
    local all = self.Animations
    return all and all[name] or nil
end

function Target:createAnimation(name)
    local anim, clip = core.new(Animation), core.new(Clip)
    anim.Id, anim.Clip = name, clip
    clip.Id, clip.Animation = name, anim
    local all = self.Animations or {}
    all[name] = anim
    self.Animations = all
    return anim
end

function Target:getAnimationPropertyComponentCount(id) return property(self, id)[1] end

function Target:findChannel(anim, target, id) return anim and anim:findChannel(target, id) or nil end

for name, f in pairs(Target) do core.Object[name] = f end

function cc.AnimationUtils:setKeyFrame(target, id, ms)
    local name = self:getDefaultAnimationName()
    local anim = target:getAnimation(name) or target:createAnimation(name)
    local channel = anim:findChannel(target, id) or anim:createChannel(target, id)
    channel:setKeyFrame(ms, property(target, id)[2](target))
    anim:recalcDuration()
end

-- Node editors ----------------------------------------------------------------------------------

local NodeEditor = core.classes.NodeEditor

local cs = core.cs

local function clips(root, f)
    if root then
        root:walk(function(n)
            for _, anim in pairs(n.Animations or {}) do f(anim.Clip) end
        end)
    end
end

-- Play and Stop: every animation of the document, from the start.
function NodeEditor:play()
    self.Playing = true
    clips(self.Root, function(c) c:stop(); c:play() end)
end

function NodeEditor:stop()
    self.Playing = false
    clips(self.Root, function(c) c:stop() end)
end

-- A new, loaded or closed document leaves nothing playing.
local setRoot = NodeEditor.setRoot
function NodeEditor:setRoot(root)
    for c in pairs(playing) do c:stop() end
    return setRoot(self, root)
end

-- Paste animation: src is a copy (cc.StreamObject) of a node; its animations, with the channels
-- that animated src itself, replace target's animations of the same names. Undoable.
function NodeEditor:commandCopyNodeAnim(src, target)
    local before, after = target.Animations, {}
    for name, anim in pairs(before or {}) do after[name] = anim end
    for name, anim in pairs(src.Animations or {}) do
        local kept = {}
        for _, ch in ipairs(anim.Channels) do
            if ch.Target == src then
                ch.Target = target
                kept[#kept + 1] = ch
            end
        end
        anim.Channels = kept
        after[name] = anim
    end
    local function set(all)
        for c in pairs(playing) do c:stop() end
        target.Animations = all
        cs("setPropertyObject", target)
    end
    app.undoRedoManager:doCommand({ execute = function() set(after) end, undo = function() set(before) end })
end
