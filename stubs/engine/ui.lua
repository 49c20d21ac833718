-- Stand-in for the native engine's Lua side: the UI editors (UIEditor for .ui documents and the
-- UIPreviewEditor of the UI resource preview), the widget classes with the properties and
-- members their C# wrappers reach (geometry, layout parameters, font configs, pressed effects,
-- images from files or from plist frames through cc.SpriteFrameCache), app.alignTool (the 23
-- alignment, size, spacing, centring and order operations on the selected widgets, undoable) and
-- app:exportAllRes(dir). Nothing is drawn.
--
-- Widget geometry is plain state: the position is the node's TranslationX/Y in its parent's
-- child space, whose origin is the parent's lower-left corner (x right, y up); the box around it
-- is Size, placed by AnchorPoint. Percent positions and sizes are kept in step with the pixel
-- ones and follow the parent's size.

local core = require "core"
require "app"
require "node"
require "editor"

local Node, NodeEditor = core.classes.Node, core.classes.NodeEditor

local cs = core.cs

local function readFile(path)
    local f = io.open(core.osPath(path), "rb")
    if not f then return nil end
    local text = f:read("a")
    f:close()
    return text
end

local copy = core.copy

-- Sprite frames -----------------------------------------------------------------------------

local SpriteFrame = core.class("SpriteFrame", nil, { Name = "", PListFile = "", Width = 0, Height = 0 })
local frameCache = { frames = {}, files = {} }
cc.SpriteFrameCache = {}

function cc.SpriteFrameCache:getInstance() return frameCache end

-- Reads the frames of a plist (the keys of its "frames" dictionary, with each frame's size).
function frameCache:addSpriteFramesWithFile(plist)
    local text = readFile(plist) or ""
    local names, _, i = {}, text:find("<key>%s*frames%s*</key>%s*<dict>")
    local depth, starts = 1, {}
    while i and depth > 0 do
        local s, e, close, tag = text:find("<(/?)(%a+)[^>]*>", i + 1)
        if not s then break end
        if tag == "dict" and text:sub(e - 1, e - 1) ~= "/" then
            depth = depth + (close == "/" and -1 or 1)
        elseif tag == "key" and close == "" and depth == 1 then
            local ke = text:find("</key>", e + 1, true)
            names[#names + 1] = text:sub(e + 1, ke - 1)
            starts[#starts + 1] = ke
        end
        i = e
    end
    for k, name in ipairs(names) do
        local part = text:sub(starts[k], starts[k + 1] or #text)
        local w, h = part:match("<key>sourceSize</key>%s*<string>%s*{%s*([%d.]+)%s*,%s*([%d.]+)")
        if not w then w, h = part:match("<key>%a*[fF]rame%a*</key>%s*<string>%s*{%s*{[^}]*}%s*,%s*{%s*([%d.]+)%s*,%s*([%d.]+)") end
        local frame = core.new(SpriteFrame)
        frame.Name, frame.PListFile, frame.Width, frame.Height = name, plist, tonumber(w) or 0, tonumber(h) or 0
        self.frames[name] = frame
    end
    self.files[plist] = names
end

function frameCache:getSpriteFrameByName(name) return self.frames[name] end

function frameCache:findSpriteFramesWithFile(plist)
    if not self.files[plist] then self:addSpriteFramesWithFile(plist) end
    return copy(self.files[plist])
end

-- Pixel size of an image file (PNG) or of a plist frame (texType 1), or nil.
local function imageSize(file, texType)
    if texType == 1 then
        local frame = frameCache.frames[file]
        if frame then return frame.Width, frame.Height end
        return nil
    end
    local f = io.open(core.osPath(file or ""), "rb")
    if not f then return nil end
    local head = f:read(24)
    f:close()
    if head and #head == 24 and head:sub(2, 4) == "PNG" then return string.unpack(">I4I4", head, 17) end
end

-- Widgets -----------------------------------------------------------------------------------

core.class("Node2D", nil, {
    Color = { r = 255, g = 255, b = 255 }, Opacity = 255, AnchorPoint = { x = 0.5, y = 0.5 },
    ContentSize = { width = 0, height = 0 }, CascadeOpacityEnabled = false, CascadeColorEnabled = false,
})

local Widget = core.class("Widget", "Node2D", {
    FlippedX = false, FlippedY = false, TouchEnabled = false, ActionTag = 0,
    PositionType = 0, PositionPercent = { x = 0, y = 0 },
    SizeType = 0, Size = { width = 100, height = 100 }, SizePercent = { x = 0, y = 0 },
    IgnoreContentAdaptWithSize = false,
    Enabled = true, Bright = true, Highlighted = false, ClickSoundFile = core.NIL,
    LinearLayoutParameter = core.NIL, RelativeLayoutParameter = core.NIL,
})

-- A texture slot of a widget class: load(file, texType) keeps the file (texType 0) or the plist
-- frame name (texType 1) in fileField and the type in typeField. The first slot is the main one.
local function slot(cls, load, fileField, typeField)
    core.class(cls.__name, nil, { [fileField] = "", [typeField] = 0 })
    local slots = rawget(cls, "__slots") or {}
    cls.__slots = slots
    slots[#slots + 1] = { fileField, typeField }
    cls[load] = function(self, file, texType)
        self[fileField], self[typeField] = file or "", texType or 0
    end
end

local function slotsOf(node)
    local out, cls = {}, getmetatable(node).__class
    while cls do
        for _, s in ipairs(rawget(cls, "__slots") or {}) do out[#out + 1] = s end
        cls = cls.__base
    end
    return out
end

local function parentSize(n)
    local p = n:getParent()
    local s = p and p.Size
    if s and s.width ~= 0 and s.height ~= 0 then return s end
end

function Widget:getPositionX() return self.TranslationX end

function Widget:getPositionY() return self.TranslationY end

function Widget:getContentSize() return self.Size end

function Widget:setTranslation(x, y, z)
    Node.setTranslation(self, x, y, z)
    local s = parentSize(self)
    if s then self.PositionPercent = { x = x / s.width, y = y / s.height } end
end

function Widget:setPosition(p) self:setTranslation(p.x, p.y, self.TranslationZ) end

function Widget:setPositionPercent(p)
    self.PositionPercent = { x = p.x, y = p.y }
    local s = parentSize(self)
    if s then Node.setTranslation(self, p.x * s.width, p.y * s.height, self.TranslationZ) end
end

function Widget:setSize(size)
    self.Size = { width = size.width, height = size.height }
    local s = parentSize(self)
    if s then self.SizePercent = { x = size.width / s.width, y = size.height / s.height } end
    self:layoutChildren()
end

function Widget:setSizePercent(p)
    self.SizePercent = { x = p.x, y = p.y }
    local s = parentSize(self)
    if s then self.Size = { width = p.x * s.width, height = p.y * s.height } end
    self:layoutChildren()
end

-- Children placed or sized in percent follow this widget's size.
function Widget:layoutChildren()
    for _, c in ipairs(self.Children) do
        if c.PositionPercent then
            if c.PositionType == 1 then c:setPositionPercent(c.PositionPercent) end
            if c.SizeType == 1 then c:setSizePercent(c.SizePercent) end
        end
    end
end

-- Sized by content: the main image's size becomes the widget's size.
function Widget:postloadImage()
    local main = slotsOf(self)[1]
    if main and self.IgnoreContentAdaptWithSize then
        local w, h = imageSize(self[main[1]], self[main[2]])
        if w then self:setSize({ width = w, height = h }) end
    end
end

function Widget:ignoreContentAdaptWithSize(ignore)
    self.IgnoreContentAdaptWithSize = ignore
    self:postloadImage()
end

-- The parameter matching the parent's layout type (1, 2, 4, 5 linear; 3 relative), made on
-- first use; nil under an absolute layout or a parent that is no layout.
function Widget:getLayoutParameter()
    local p = self:getParent()
    local t = p and p.LayoutType
    if not t or t == 0 then return nil end
    local kind = t == 3 and "RelativeLayoutParameter" or "LinearLayoutParameter"
    if not self[kind] then self[kind] = core.new(kind) end
    return self[kind]
end

function Widget:setLayoutParameter(param)
    if core.isObject(param) then self[param.ClassName] = param end
end

-- The plists of every frame used in this subtree, reloaded with the document (onLoad).
function Widget:recalcAllPList()
    local files, seen = {}, {}
    self:walk(function(n)
        for _, s in ipairs(slotsOf(n)) do
            local frame = n[s[2]] == 1 and frameCache.frames[n[s[1]]]
            if frame and not seen[frame.PListFile] then
                seen[frame.PListFile] = true
                files[#files + 1] = frame.PListFile
            end
        end
    end)
    self.SpriteFrameFiles = files
end

function Widget:onLoad()
    Node.onLoad(self)
    for _, plist in ipairs(self.SpriteFrameFiles or {}) do frameCache:addSpriteFramesWithFile(plist) end
end

local LayoutParameter = core.class("LayoutParameter", nil, { Margin = { left = 0, top = 0, right = 0, bottom = 0 } })
core.class("LinearLayoutParameter", LayoutParameter, { Gravity = 0, FillWidth = false, FillHeight = false })
core.class("RelativeLayoutParameter", LayoutParameter, { Align = 0 })

-- Text settings shared by several widgets.
local FONT = {
    FontConfig = { fontFilePath = "", fontSize = 20, texColor = { r = 255, g = 255, b = 255, a = 255 },
                   outlineSize = 0, effectColor = { r = 0, g = 0, b = 0, a = 255 } },
    CharPadding = 0, LinePadding = 0,
}
local DIALOGUE = { DialogueEffectActive = false, DialogueEffectInterval = 1 }

local function textWidget(name, base, fields)
    local cls = core.class(name, base, fields)
    core.class(name, nil, FONT)
    function cls:getFontConfig() return copy(self.FontConfig) end
    function cls:setFontConfig(config) self.FontConfig = copy(config) end
    function cls:setPadding(char, line) self.CharPadding, self.LinePadding = char, line end
    return cls
end

local RECT = { x = 0, y = 0, width = 0, height = 0 }
local MARGIN = { left = 0, top = 0, right = 0, bottom = 0 }

local Layout = core.class("Layout", Widget, {
    AnchorPoint = { x = 0, y = 0 },
    BackGroundImageScale9Enabled = false, BackGroundImageCapInsets = RECT,
    BackGroundColorType = 0, BackGroundColor = { r = 150, g = 200, b = 255 },
    BackGroundStartColor = { r = 255, g = 255, b = 255 }, BackGroundEndColor = { r = 150, g = 200, b = 255 },
    BackGroundColorOpacity = 255, LayoutType = 0, ClippingEnabled = false, ClippingType = 1,
    UpdateBackgroundWithChildren = false,
})
slot(Layout, "setBackGroundImage", "BackGroundImageFileName", "BackgroundImageTexType")

-- (color) sets the single colour, (start, end) the gradient.
function Layout:setBackGroundColor(a, b)
    if b then
        self.BackGroundStartColor, self.BackGroundEndColor = copy(a), copy(b)
    else
        self.BackGroundColor = copy(a)
    end
end

-- Before a new background image: the old one is let go.
function Layout:preloadImage() self.BackGroundImageFileName, self.BackgroundImageTexType = "", 0 end

core.class("GridLine", Layout)
core.class("PageView", Layout)
local ScrollView = core.class("ScrollView", Layout, { BounceEnabled = false, Direction = 1, InnerContainerSize = { width = 100, height = 100 } })

-- The inner container is never smaller than the view.
function ScrollView:setInnerContainerSize(size)
    self.InnerContainerSize = { width = math.max(size.width, self.Size.width), height = math.max(size.height, self.Size.height) }
end

local ListView = core.class("ListView", ScrollView, { Gravity = 0, ItemsMargin = 0 })

-- The items in a row (direction 2, horizontal) or a column, ItemsMargin apart.
function ListView:getInnerContainerSize()
    local along, n = 0, #self.Children
    local horizontal = self.Direction == 2
    for _, c in ipairs(self.Children) do
        local s = c.Size or c.ContentSize or { width = 0, height = 0 }
        along = along + (horizontal and s.width or s.height)
    end
    along = along + math.max(n - 1, 0) * self.ItemsMargin
    if horizontal then return { width = math.max(along, self.Size.width), height = self.Size.height } end
    return { width = self.Size.width, height = math.max(along, self.Size.height) }
end

local Button = textWidget("Button", Widget, { Scale9Enabled = false, CapInsetsNormalRenderer = RECT, TitleText = "", PressedEffect = core.NIL })
slot(Button, "loadTextureNormal", "NormalFileName", "NormalTexType")
slot(Button, "loadTexturePressed", "PressedFileName", "PressedTexType")
slot(Button, "loadTextureDisabled", "DisabledFileName", "DisabledTexType")

function Button:setCapInsets(rect) self.CapInsetsNormalRenderer = copy(rect) end

local EffectButton = textWidget("EffectButton", Widget, {
    EffectFile = "", TitleText = "", NormalClip = "", MouseDownClip = "", MouseUpClip = "",
    DisabledClip = "", FadeInClip = "", FadeOutClip = "",
})

-- The button's effect, an effect node playing EffectFile.
function EffectButton:getEffectNode()
    if not self._EffectNode then
        self._EffectNode = core.new("UIEffectNode")
        self._EffectNode:setEffectFile(self.EffectFile)
    end
    return self._EffectNode
end

function EffectButton:setEffectFile(file)
    self.EffectFile = file
    self:getEffectNode():setEffectFile(file)
end

textWidget("Text", Widget, {
    TouchScaleChangeEnabled = false, TextAreaSize = { width = 0, height = 0 }, Text = "",
    TextHorizontalAlignment = 0, TextVerticalAlignment = 0,
})
core.class("Text", nil, DIALOGUE)

local CheckBox = core.class("CheckBox", Widget, { SelectedState = false })
for _, part in ipairs({ "BackGround", "BackGroundSelected", "BackGroundDisabled", "FrontCross", "FrontCrossDisabled" }) do
    slot(CheckBox, "loadTexture" .. part, part .. "FileName", part .. "TexType")
end

local ImageView = core.class("ImageView", Widget, { Scale9Enabled = false, CapInsets = RECT, BorderEnabled = false, Border = MARGIN })
slot(ImageView, "loadTexture", "TextureFile", "ImageTexType")

core.class("Scaler", Widget, { FitType = 0 })

local LoadingBar = core.class("LoadingBar", Widget, { Scale9Enabled = false, CapInsets = RECT, Direction = 0, Percent = 100 })
slot(LoadingBar, "loadTexture", "TextureFile", "RenderBarTexType")

local Slider = core.class("Slider", Widget, { Scale9Enabled = false, CapInsetsBarRenderer = RECT, Percent = 0 })
slot(Slider, "loadBarTexture", "TextureFile", "BarTexType")
slot(Slider, "loadSlidBallTextureNormal", "SlidBallNormalTextureFile", "BallNTexType")
slot(Slider, "loadSlidBallTexturePressed", "SlidBallPressedTextureFile", "BallPTexType")
slot(Slider, "loadSlidBallTextureDisabled", "SlidBallDisabledTextureFile", "BallDTexType")
slot(Slider, "loadProgressBarTexture", "ProgressBarTextureFile", "ProgressBarTexType")

function Slider:setCapInsets(rect) self.CapInsetsBarRenderer = copy(rect) end

local TextBMFont = core.class("TextBMFont", Widget, { Text = "", FntFileName = "" })

function TextBMFont:setFntFile(file) self.FntFileName = file end

textWidget("TextField", Widget, {
    PlaceHolder = "", Text = "", MaxLengthEnabled = false, MaxLength = 10, PasswordEnabled = false,
    PasswordStyleText = "*", TouchAreaEnabled = false, TouchArea = RECT,
})
core.class("HtmlCtrl", Widget, { AutoBreak = false, LayoutWidth = 0, Text = "" })
core.class("HtmlCtrl", nil, DIALOGUE)
core.class("WidgetFile", Widget, { FilePath = "" })

-- Pressed effects of buttons.
local Multi = core.class("MultiPressedEffect", nil, { Effects = {} })

function Multi:getEffectCount() return #self.Effects end

function Multi:getEffect(i) return self.Effects[i + 1] end

function Multi:addEffect(e) table.insert(self.Effects, e) end

function Multi:removeEffect(e)
    for i, x in ipairs(self.Effects) do
        if x == e then table.remove(self.Effects, i) return end
    end
end

core.class("ScalePressedEffect", nil, { Duration = 0.1, Scale = { x = 1.1, y = 1.1 } })
core.class("ColorPressedEffect", nil, { Duration = 0.1, Color = { r = 200, g = 200, b = 200 } })
core.class("OpacityPressedEffect", nil, { Duration = 0.1, Opacity = 200 })
for _, name in ipairs({ "MultiPressedEffect", "ScalePressedEffect", "ColorPressedEffect", "OpacityPressedEffect" }) do
    cc[name] = core.classes[name]
end

-- Non-widget nodes of the UI editor.
core.class("UIEffectNode", "EffectFileNode", { EffectFile = "", Playing = false })

local Camera = core.class("CustomCameraNode", "EffectNode", {
    Spherical = { x = 10, y = 0, z = 90 }, Offset = { x = 0, y = 0, z = 0 },
    FieldOfView = 60, NearPlane = 1, FarPlane = 1000,
})

function Camera:setSphericalRadius(v) self.Spherical.x = v end

function Camera:setSphericalLon(v) self.Spherical.y = v end

function Camera:setSphericalLat(v) self.Spherical.z = v end

function Camera:setOffsetX(v) self.Offset.x = v end

function Camera:setOffsetY(v) self.Offset.y = v end

function Camera:setOffsetZ(v) self.Offset.z = v end

-- Places the eye on the sphere around the offset point: longitude 0 in front, latitude 0 on top.
function Camera:applyCameraParam()
    local s, o = self.Spherical, self.Offset
    local lon, lat = math.rad(s.y), math.rad(s.z)
    self._Eye = { x = o.x + s.x * math.sin(lat) * math.sin(lon), y = o.y + s.x * math.cos(lat),
                  z = o.z + s.x * math.sin(lat) * math.cos(lon) }
end

-- Editors -----------------------------------------------------------------------------------

local UIEditor = core.class("UIEditor", NodeEditor)
UIEditor.rootClass = "Layout"
core.class("UIPreviewEditor", UIEditor)

-- The document's root is shown on the editor's view, a plain node outside the document, so the
-- root has a parent like every widget on screen.
function UIEditor:setRoot(root)
    NodeEditor.setRoot(self, root)
    self._View = core.new("Node")
    if root then self._View:insertChild(root) end
    return root
end

-- The root stays: only the nodes below it are deleted.
function UIEditor:commandDeleteNodes(nodes)
    local below = {}
    for _, n in ipairs(nodes) do
        if n ~= self.Root then below[#below + 1] = n end
    end
    NodeEditor.commandDeleteNodes(self, below)
end

-- The root layout has the design resolution (app.setting.ResourceSize).
function UIEditor:newNode()
    local root = NodeEditor.newNode(self)
    local s = app.setting.ResourceSize
    if s then root:setSize({ width = s.width, height = s.height }) end
    return root
end

function UIEditor:save(path)
    self.Root:recalcAllPList()
    NodeEditor.save(self, path)
end

-- After every grid edit (label, new and old value as text) the document is laid out again, so
-- that widgets placed or sized in percent follow any parent that changed.
function UIEditor:onPropertyValueChanged(label, newValue, oldValue)
    if self.Root then
        self.Root:walk(function(n) if n.layoutChildren then n:layoutChildren() end end)
    end
end

-- Alignment tool ----------------------------------------------------------------------------
-- Works on the editor's selected widgets in selection order; the first one is the reference.
-- Each operation is one undoable command that refreshes the grid (cs.setPropertyObject on the
-- last selected, the one the grid shows) and the tree (cs.swapNode, cs.selectNodes).

local align = {}
app.alignTool = align
local STEP = 1      -- pixels added to or taken from a gap

local function selection()
    return app.editor and app.editor.Selection or {}
end

local function selectedWidgets()
    local out = {}
    for _, n in ipairs(selection()) do
        if n.Size and n:getParent() then out[#out + 1] = n end
    end
    return out
end

-- World position of the origin of n's child space.
local function origin(n)
    local x, y = 0, 0
    while n do
        x, y = x + n.TranslationX, y + n.TranslationY
        if n.Size then x, y = x - n.AnchorPoint.x * n.Size.width, y - n.AnchorPoint.y * n.Size.height end
        n = n:getParent()
    end
    return x, y
end

-- A widget's box in world coordinates: left, bottom, right, top, width, height.
local function box(n)
    local ox, oy = origin(n:getParent())
    local a, s = n.AnchorPoint, n.Size
    local l, b = ox + n.TranslationX - a.x * s.width, oy + n.TranslationY - a.y * s.height
    return { l = l, b = b, r = l + s.width, t = b + s.height, w = s.width, h = s.height }
end

-- Moves a widget so that its box's lower-left corner is at world (l, b).
local function moveTo(n, l, b)
    local old = box(n)
    n:setTranslation(n.TranslationX + l - old.l, n.TranslationY + b - old.b, n.TranslationZ)
end

-- Runs change(widgets) when at least `least` widgets are selected, as one command.
local function reshape(least, change)
    local nodes = selectedWidgets()
    if #nodes < least then return end
    local function state(n) return { n.TranslationX, n.TranslationY, n.Size.width, n.Size.height } end
    local before, after = {}, {}
    for i, n in ipairs(nodes) do before[i] = state(n) end
    change(nodes)
    for i, n in ipairs(nodes) do after[i] = state(n) end
    local function set(states, other)
        for i, n in ipairs(nodes) do
            local s = states[i]
            n:setTranslation(s[1], s[2], n.TranslationZ)
            n:setSize({ width = s[3], height = s[4] })
        end
        cs("setPropertyObject", nodes[#nodes])
        for i, n in ipairs(nodes) do
            if states[i][1] ~= other[i][1] or states[i][2] ~= other[i][2] then cs("setKeyFrame", n, "位置") end
            if states[i][3] ~= other[i][3] or states[i][4] ~= other[i][4] then cs("setKeyFrame", n, "尺寸") end
        end
    end
    app.undoRedoManager:doCommand({ execute = function() set(after, before) end, undo = function() set(before, after) end })
end

-- Edges: place(reference box, own box) gives the new lower-left corner of each other widget.
local function edges(place)
    return function()
        reshape(2, function(nodes)
            local ref = box(nodes[1])
            for i = 2, #nodes do moveTo(nodes[i], place(ref, box(nodes[i]))) end
        end)
    end
end

align.AlignLeft = edges(function(r, b) return r.l, b.b end)
align.AlignCenter = edges(function(r, b) return (r.l + r.r - b.w) / 2, b.b end)
align.AlignRight = edges(function(r, b) return r.r - b.w, b.b end)
align.AlignTop = edges(function(r, b) return b.l, r.t - b.h end)
align.AlignMiddle = edges(function(r, b) return b.l, (r.b + r.t - b.h) / 2 end)
align.AlignBottom = edges(function(r, b) return b.l, r.b end)

-- Sizes: the reference's width and/or height; each widget keeps its position.
local function sizes(width, height)
    return function()
        reshape(2, function(nodes)
            local ref = nodes[1].Size
            for i = 2, #nodes do
                local own = nodes[i].Size
                nodes[i]:setSize({ width = width and ref.width or own.width, height = height and ref.height or own.height })
            end
        end)
    end
end

align.SameWidth = sizes(true, false)
align.SameHeight = sizes(false, true)
align.SameSize = sizes(true, true)

-- Spacing: the widgets in order from left to right (or top to bottom); the first stays, each next
-- one follows the previous at the gap newGap(old gap, mean gap).
local function spacing(vertical, newGap)
    return function()
        reshape(2, function(nodes)
            local items = {}
            for i, n in ipairs(nodes) do items[i] = { n = n, b = box(n) } end
            table.sort(items, function(p, q)
                if vertical then return p.b.t > q.b.t end
                return p.b.l < q.b.l
            end)
            local gaps, total = {}, 0
            for i = 1, #items - 1 do
                local p, q = items[i].b, items[i + 1].b
                gaps[i] = vertical and p.b - q.t or q.l - p.r
                total = total + gaps[i]
            end
            local edge = vertical and items[1].b.b or items[1].b.r
            for i = 2, #items do
                local gap, b = newGap(gaps[i - 1], total / (#items - 1)), items[i].b
                if vertical then
                    edge = edge - gap - b.h
                    moveTo(items[i].n, b.l, edge)
                else
                    moveTo(items[i].n, edge + gap, b.b)
                    edge = edge + gap + b.w
                end
            end
        end)
    end
end

local function same(gap, mean) return mean end
local function add(gap) return gap + STEP end
local function sub(gap) return math.max(gap - STEP, math.min(gap, 0)) end
local function none() return 0 end
align.SameHorzSpace, align.AddHorzSpace = spacing(false, same), spacing(false, add)
align.SubHorzSpace, align.NoHorzSpace = spacing(false, sub), spacing(false, none)
align.SameVertSpace, align.AddVertSpace = spacing(true, same), spacing(true, add)
align.SubVertSpace, align.NoVertSpace = spacing(true, sub), spacing(true, none)

-- Centring: the selected widgets of each parent move together so that their joint box is
-- centred in the parent.
local function centre(vertical)
    return function()
        reshape(1, function(nodes)
            local groups = {}
            for _, n in ipairs(nodes) do
                local p, b = n:getParent(), box(n)
                local g = groups[p] or { lo = math.huge, hi = -math.huge }
                g.lo = math.min(g.lo, vertical and b.b or b.l)
                g.hi = math.max(g.hi, vertical and b.t or b.r)
                groups[p] = g
            end
            for p, g in pairs(groups) do
                local ox, oy = origin(p)
                local s = p.Size or { width = 0, height = 0 }
                g.shift = vertical and oy + s.height / 2 - (g.lo + g.hi) / 2 or ox + s.width / 2 - (g.lo + g.hi) / 2
            end
            for _, n in ipairs(nodes) do
                local b, d = box(n), groups[n:getParent()].shift
                if vertical then moveTo(n, b.l, b.b + d) else moveTo(n, b.l + d, b.b) end
            end
        end)
    end
end

align.HorzCenter = centre(false)
align.VertCenter = centre(true)

-- Order: each selected node swaps with the unselected sibling before it (dir -1) or after it
-- (dir 1); `all` repeats that until nothing moves (to the top or the bottom of the siblings).
local function order(dir, all)
    return function()
        local selected, parents = {}, {}
        for _, n in ipairs(selection()) do
            local p = n:getParent()
            if p then selected[n], parents[p] = true, true end
        end
        local swaps = {}
        for p in pairs(parents) do
            local c = table.move(p.Children, 1, #p.Children, 1, {})
            repeat
                local moved = false
                for i = dir < 0 and 2 or #c - 1, dir < 0 and #c or 1, -dir do
                    local j = i + dir
                    if selected[c[i]] and not selected[c[j]] then
                        c[i], c[j] = c[j], c[i]
                        swaps[#swaps + 1] = { p, i, j }
                        moved = true
                    end
                end
            until not (all and moved)
        end
        if #swaps == 0 then return end
        local function run(from, to, step)
            local kept = table.move(selection(), 1, #selection(), 1, {})
            for k = from, to, step do
                local p, i, j = table.unpack(swaps[k])
                local c = p.Children
                c[i], c[j] = c[j], c[i]
                cs("swapNode", c[i], c[j])
            end
            -- Moving entries in the C# tree moves its selection; the moved nodes stay selected.
            app.editor.Selection = kept
            cs("selectNodes", kept)
            if #kept > 0 then cs("setPropertyObject", kept[#kept]) end
        end
        app.undoRedoManager:doCommand({ execute = function() run(1, #swaps, 1) end, undo = function() run(#swaps, 1, -1) end })
    end
end

align.MoveUp, align.MoveDown = order(-1, false), order(1, false)
align.MoveTop, align.MoveBottom = order(-1, true), order(1, true)

-- Export ------------------------------------------------------------------------------------

local DOCUMENTS = { ui = true, effect = true, scene = true, ce = true }

local function quote(s)
    return "'" .. s:gsub("'", "'\\''") .. "'"
end

-- The files below the folder `dir` (relative to the working folder), as paths relative to it.
local function listFiles(dir)
    local prefix = dir .. "/"
    local files, p = {}, io.popen("find " .. quote(dir) .. " -type f 2>/dev/null")
    for line in p:lines() do
        if line:sub(1, #prefix) == prefix then files[#files + 1] = line:sub(#prefix + 1) end
    end
    p:close()
    table.sort(files)
    return files
end

-- Writes every file of the program's res folder into dir, keeping the folders: documents as the
-- game reads them (loaded and written again), other resources as they are.
function app:exportAllRes(dir)
    dir = core.osPath(dir)
    for _, rel in ipairs(listFiles("res")) do
        local text = readFile("res/" .. rel)
        if DOCUMENTS[rel:match("%.(%w+)$")] then
            local ok, doc = pcall(core.deserialize, text)
            if ok then text = core.serialize(doc) end
        end
        local target = dir .. "/" .. rel
        local folder = target:match("^(.*)/")
        os.execute("mkdir -p " .. quote(folder))
        local f = assert(io.open(target, "wb"))
        f:write(text)
        f:close()
    end
end
