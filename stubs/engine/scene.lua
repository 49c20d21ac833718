-- Stand-in for the native engine's Lua side: the scene editor. It covers the SceneEditor (root
-- class Scene) with its tiled map (initMap), the map overlays app.editor.MapEditor.ObstacleNode
-- and GridNode, the ObstacleTool that marks and clears the obstacle tiles under the mouse, the
-- Scene node's fog and height-map properties, and cc.HeightFieldComponent, which builds a height
-- field from a node's subtree and saves it as a .hmap file.
--
-- The map lies on the ground plane (x, z), centred on the world origin: tile (col, row) covers
-- x in [-SceneWidth/2 + col*TileWidth, ... + TileWidth) and likewise z with rows. It is kept on
-- the root Scene node (field Map), so it is saved and loaded with the document.

local core = require "core"
require "app"
require "node"
require "editor"

local copy = core.copy

-- Scene node ---------------------------------------------------------------------------------

local Scene = core.class("Scene", "Node", {
    Fog = { FogMode = 0, FogColor = { r = 1, g = 1, b = 1, a = 1 }, FogStart = 10, FogEnd = 100, FogDensity = 0.01 },
    HeightMap = "",
    -- {SceneWidth, SceneHeight, TileWidth, TileHeight, Columns, Rows, Obstacles = {["col,row"] = true}}
    Map = core.NIL,
})

-- The fog comes out as a copy: an edit reaches the scene only through setFog.
function Scene:getFog() return copy(self.Fog) end

function Scene:setFog(fog) self.Fog = copy(fog) end

-- The map's tile at world point (x, z), or nil outside the map.
function Scene:tileAt(x, z)
    local m = self.Map
    if not (m and x) then return nil end
    local col = math.floor((x + m.SceneWidth / 2) / m.TileWidth)
    local row = math.floor((z + m.SceneHeight / 2) / m.TileHeight)
    if col < 0 or row < 0 or col >= m.Columns or row >= m.Rows then return nil end
    return col, row
end

function Scene:isObstacle(col, row) return self.Map.Obstacles[col .. "," .. row] == true end

function Scene:setObstacle(col, row, on) self.Map.Obstacles[col .. "," .. row] = on or nil end

-- Scene editor -------------------------------------------------------------------------------

local NodeEditor = core.classes.NodeEditor
local SceneEditor = core.class("SceneEditor", "NodeEditor", { MapEditor = core.NIL })
SceneEditor.rootClass = "Scene"

core.class("MapEditor")
core.class("ObstacleNode", "Node")
core.class("GridNode", "Node")

-- The map overlays (MapEditor.ObstacleNode and GridNode): each document starts with both shown.
function SceneEditor:setRoot(root)
    local m = core.new("MapEditor")
    m.ObstacleNode, m.GridNode = core.new("ObstacleNode"), core.new("GridNode")
    m.ObstacleNode.Name, m.GridNode.Name = "ObstacleNode", "GridNode"
    self.MapEditor = m
    return NodeEditor.setRoot(self, root)
end

-- A map of sceneW x sceneH world units cut into tiles of tileW x tileH, with no obstacles.
function SceneEditor:initMap(sceneW, sceneH, tileW, tileH)
    self.Root.Map = {
        SceneWidth = sceneW, SceneHeight = sceneH, TileWidth = tileW, TileHeight = tileH,
        Columns = math.ceil(sceneW / tileW), Rows = math.ceil(sceneH / tileH), Obstacles = {},
    }
end

-- Obstacle tool ------------------------------------------------------------------------------
-- A left-button stroke marks the tiles the mouse passes over; a stroke that starts on an
-- obstacle clears them instead. Each stroke is one undoable command; Escape during a stroke
-- takes it back.

local LEFT, KEY_ESCAPE = 0x100000, 27
local ObstacleTool = core.class("ObstacleTool")

local function scene()
    local root = app.editor and app.editor.Root
    if root and root.Map then return root end
end

-- Sets the tiles of the stroke's path from view pixel (x0, y0) to (x1, y1), sampled every quarter
-- tile, recording each tile's state from before the stroke.
function ObstacleTool:paint(x0, y0, x1, y1)
    local s, stroke, camera = scene(), self._stroke, app.cameraController
    local ax, _, az = camera:screenToWorld(x0, y0)
    local bx, _, bz = camera:screenToWorld(x1, y1)
    if not (s and ax and bx) then return end
    local m = s.Map
    local steps = math.ceil(math.max(math.abs(bx - ax) / m.TileWidth, math.abs(bz - az) / m.TileHeight) * 4)
    for i = 0, steps do
        local t = steps > 0 and i / steps or 0
        local col, row = s:tileAt(ax + (bx - ax) * t, az + (bz - az) * t)
        if col then
            local key = col .. "," .. row
            if stroke.before[key] == nil then stroke.before[key] = s:isObstacle(col, row) end
            s:setObstacle(col, row, stroke.mark)
        end
    end
end

function ObstacleTool:MouseDown(button, x, y)
    local s = scene()
    if button & LEFT == 0 or not s then return end
    local wx, _, wz = app.cameraController:screenToWorld(x, y)
    local col, row = s:tileAt(wx, wz)
    if not col then return end
    self._stroke = { scene = s, mark = not s:isObstacle(col, row), before = {}, x = x, y = y }
    self:paint(x, y, x, y)
end

function ObstacleTool:MouseMove(button, x, y)
    local stroke = self._stroke
    if not stroke or scene() ~= stroke.scene then return end
    self:paint(stroke.x, stroke.y, x, y)
    stroke.x, stroke.y = x, y
end

-- Puts the stroke's tiles to state `key` ("before" or "after").
local function apply(stroke, key)
    for tile, was in pairs(stroke.before) do
        local col, row = tile:match("(%d+),(%d+)")
        local on = was
        if key == "after" then on = stroke.mark end
        stroke.scene:setObstacle(tonumber(col), tonumber(row), on)
    end
end

function ObstacleTool:MouseUp(button, x, y)
    local stroke = self._stroke
    self._stroke = nil
    if not stroke or scene() ~= stroke.scene then return end
    app.undoRedoManager:doCommand({
        execute = function() apply(stroke, "after") end,
        undo = function() apply(stroke, "before") end,
    })
end

function ObstacleTool:DialogKey(ctrl, alt, shift, keyCode)
    if keyCode == KEY_ESCAPE and self._stroke then
        apply(self._stroke, "before")
        self._stroke = nil
    end
end

-- Height field -------------------------------------------------------------------------------
-- A grid over the map, one cell per tile, placed so that point p of it (0..1 across, 0..1 down)
-- lies under the node. A cell's height is the highest world y of the node and its descendants
-- that stand in it, or 0.

local HeightField = core.class("HeightField", nil, {
    Columns = 0, Rows = 0, CellWidth = 1, CellHeight = 1, OriginX = 0, OriginZ = 0, Heights = {},
})

local HeightFieldComponent = core.class("HeightFieldComponent")
cc.HeightFieldComponent = HeightFieldComponent

local function worldPosition(node)
    local x, y, z = 0, 0, 0
    while node do
        x, y, z = x + node.TranslationX, y + node.TranslationY, z + node.TranslationZ
        node = node:getParent()
    end
    return x, y, z
end

function HeightFieldComponent:generateHeightField(node, p)
    local root = node
    while root:getParent() do root = root:getParent() end
    local m = assert(root.Map, "the scene has no map")
    local hf = core.new(HeightField)
    hf.Columns, hf.Rows, hf.CellWidth, hf.CellHeight = m.Columns, m.Rows, m.TileWidth, m.TileHeight
    local nx, _, nz = worldPosition(node)
    hf.OriginX = nx - p.x * m.Columns * m.TileWidth
    hf.OriginZ = nz - p.y * m.Rows * m.TileHeight
    local heights = {}
    node:walk(function(n)
        local x, y, z = worldPosition(n)
        local col = math.floor((x - hf.OriginX) / hf.CellWidth)
        local row = math.floor((z - hf.OriginZ) / hf.CellHeight)
        if col >= 0 and row >= 0 and col < hf.Columns and row < hf.Rows then
            local i = row * hf.Columns + col + 1
            heights[i] = math.max(heights[i] or y, y)
        end
    end)
    for i = 1, hf.Columns * hf.Rows do hf.Heights[i] = heights[i] or 0 end
    return hf
end

-- Text .hmap: a header, then one line of heights per row.
function HeightField:save(path)
    local f = assert(io.open(core.resPath(path), "wb"))
    f:write("hmap 1\n", string.format("size %d %d\ncell %s %s\norigin %s %s\n",
        self.Columns, self.Rows, self.CellWidth, self.CellHeight, self.OriginX, self.OriginZ))
    for row = 0, self.Rows - 1 do
        local line = {}
        for col = 1, self.Columns do line[col] = tostring(self.Heights[row * self.Columns + col]) end
        f:write(table.concat(line, " "), "\n")
    end
    f:close()
end
