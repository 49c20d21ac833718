-- Stand-in for the native engine's Lua side: the node editors (app:activateEditor, the document
-- with its root node, files, selection and the undoable node commands), the global Commands,
-- app.undoRedoManager and the MoveTool. Every change tells the C# tree through the app.cs
-- callbacks. Later editors (SceneEditor, UIEditor, ...) derive from NodeEditor:
--   local E = core.class("SceneEditor", "NodeEditor"); E.rootClass = "Scene"

local core = require "core"
require "app"
require "node"

-- Calls the C# callback app.cs[name] when one is registered.
local cs = core.cs

-- Undo / redo. A command is a table with execute() and undo().
local undoRedo = { done = {}, undone = {} }
app.undoRedoManager = undoRedo

function undoRedo:doCommand(cmd)
    cmd.execute()
    table.insert(self.done, cmd)
    self.undone = {}
end

function undoRedo:undo()
    local cmd = table.remove(self.done)
    if cmd then cmd.undo(); table.insert(self.undone, cmd) end
end

function undoRedo:redo()
    local cmd = table.remove(self.undone)
    if cmd then cmd.execute(); table.insert(self.done, cmd) end
end

function undoRedo:clear() self.done, self.undone = {}, {} end

-- Commands. cs.addNode's second argument is the node to select: the added node itself.
Commands = {}

function Commands:addNode(node, parent)
    local index
    return {
        execute = function()
            index = parent:insertChild(node, index)
            cs("addNode", node, node, index - 1)
        end,
        undo = function()
            node:removeFromParent()
            cs("deleteNode", node)
        end,
    }
end

function Commands:deleteNodes(nodes)
    local places = {}
    return {
        execute = function()
            for i, n in ipairs(nodes) do
                places[i] = { n:removeFromParent() }
                cs("deleteNode", n)
            end
        end,
        undo = function()
            for i = #nodes, 1, -1 do
                local parent, index = places[i][1], places[i][2]
                parent:insertChild(nodes[i], index)
                cs("addNode", nodes[i], nodes[i], index - 1)
            end
        end,
    }
end

function Commands:moveNode(node, newParent)
    local oldParent, oldIndex
    return {
        execute = function()
            oldParent, oldIndex = node:removeFromParent()
            newParent:insertChild(node)
            cs("modifyNode", node, newParent)
        end,
        undo = function()
            node:removeFromParent()
            oldParent:insertChild(node, oldIndex)
            -- C# puts a moved entry last; elsewhere the tree is rebuilt.
            if oldIndex == #oldParent.Children then cs("modifyNode", node, oldParent) else cs("updateTree", node) end
        end,
    }
end

-- moves: list of {node, from = {x, y, z}, to = {x, y, z}} translations.
function Commands:translateNodes(moves)
    local function apply(key)
        for _, m in ipairs(moves) do m[1]:setTranslation(table.unpack(m[key])) end
        if moves[1] then cs("setPropertyObject", moves[1][1]) end
        for _, m in ipairs(moves) do cs("setKeyFrame", m[1], "位置") end
    end
    return { execute = function() apply("to") end, undo = function() apply("from") end }
end

-- Node editors ------------------------------------------------------------------------------

local NodeEditor = core.class("NodeEditor", nil, { Root = core.NIL, Selection = {}, Playing = false })
NodeEditor.rootClass = "Node"

core.class("EffectEditor", NodeEditor).rootClass = "EffectNode"
core.class("ModelEditor", NodeEditor).rootClass = "ModelNode"
core.class("SoundEditor", NodeEditor).rootClass = "SoundSourceNode"

-- Keeps the editor of that class active; a new one replaces any other.
function app:activateEditor(className)
    if not (self.editor and self.editor.ClassName == className) then
        self.editor = core.new(className)
    end
end

function app:unactivateEditor(className)
    if self.editor and self.editor.ClassName == className then self.editor = nil end
end

-- A new document starts with no selection and no history.
function NodeEditor:setRoot(root)
    self.Root, self.Selection, self.Playing = root, {}, false
    undoRedo:clear()
    return root
end

function NodeEditor:newNode()
    local root = core.new(self.rootClass)
    root.Name = "root"
    return self:setRoot(root)
end

function NodeEditor:loadNode(path)
    local f = assert(io.open(core.osPath(path), "rb"))
    local text = f:read("a")
    f:close()
    return self:setRoot(core.deserialize(text))
end

function NodeEditor:save(path)
    local f = assert(io.open(core.osPath(path), "wb"))
    f:write("-- ", self.ClassName, " document\n", core.serialize(self.Root))
    f:close()
end

function NodeEditor:closeNode() self:setRoot(nil) end

-- Names used in the document, leaving out `except`.
function NodeEditor:usedNames(except)
    local used = {}
    if self.Root then
        self.Root:walk(function(n) if n ~= except then used[n.Name] = true end end)
    end
    return used
end

-- base without trailing digits, followed by the lowest number not in `used`.
local function freshName(base, used)
    base = base:gsub("%d+$", "")
    local i = 1
    while used[base .. i] do i = i + 1 end
    return base .. i
end

function NodeEditor:createNode(className)
    local node = core.new(className)
    node.Name = freshName(className, self:usedNames())
    return node
end

-- Gives the node a name of its own when its name is empty or taken.
function NodeEditor:autoSetNodeName(node)
    local used = self:usedNames(node)
    if node.Name == "" or used[node.Name] then
        node.Name = freshName(node.Name ~= "" and node.Name or node.ClassName, used)
        cs("updateTree", node)
    end
end

-- p: view pixels. The node goes to the world point there (its parents' translations taken off).
function NodeEditor:placeNode(className, parent, p)
    local node = self:createNode(className)
    local x, y, z = app.cameraController:screenToWorld(p.x, p.y)
    if x then
        local a = parent
        while a do
            x, y, z = x - a.TranslationX, y - a.TranslationY, z - a.TranslationZ
            a = a:getParent()
        end
        node:setTranslation(x, y, z)
    end
    undoRedo:doCommand(Commands:addNode(node, parent))
    cs("setPropertyObject", node)
end

function NodeEditor:clearSelect() self.Selection = {} end

function NodeEditor:selectNode(node)
    for _, n in ipairs(self.Selection) do if n == node then return end end
    table.insert(self.Selection, node)
end

-- The given nodes that have a parent and no ancestor among them (the root covers nothing).
local function topNodes(nodes)
    local set, out = {}, {}
    for _, n in ipairs(nodes) do set[n] = n:getParent() ~= nil end
    for _, n in ipairs(nodes) do
        local a, covered = n:getParent(), false
        while a do
            if set[a] then covered = true end
            a = a:getParent()
        end
        if n:getParent() and not covered then table.insert(out, n) end
    end
    return out
end

function NodeEditor:commandDeleteNodes(nodes)
    nodes = topNodes(nodes)
    if #nodes == 0 then return end
    local gone = {}
    for _, n in ipairs(nodes) do n:walk(function(c) gone[c] = true end) end
    local kept = {}
    for _, n in ipairs(self.Selection) do if not gone[n] then table.insert(kept, n) end end
    self.Selection = kept
    undoRedo:doCommand(Commands:deleteNodes(nodes))
end

function NodeEditor:commandDeleteSelectNodes() self:commandDeleteNodes(self.Selection) end

function NodeEditor:commandDeleteNode(node) self:commandDeleteNodes({ node }) end

-- Reparents node under newParent (as its last child); the root, and moves into the node's own
-- subtree, are refused.
function NodeEditor:commandModityNode(node, newParent)
    local a = newParent
    while a do
        if a == node then return end
        a = a:getParent()
    end
    if node:getParent() then undoRedo:doCommand(Commands:moveNode(node, newParent)) end
end

-- Paste: newNode (fresh from cc.StreamObject) goes under parent, renamed where names are taken.
function NodeEditor:commandCopyNode(newNode, parent)
    local used = self:usedNames()
    newNode:walk(function(n)
        if n.Name == "" or used[n.Name] then n.Name = freshName(n.Name ~= "" and n.Name or n.ClassName, used) end
        used[n.Name] = true
    end)
    undoRedo:doCommand(Commands:addNode(newNode, parent))
    cs("setPropertyObject", newNode)
end

-- MoveTool: a left-button drag moves the editor's selected nodes by the mouse's world delta;
-- arrow keys nudge them by 1 (10 with Shift). Each move is one undoable command.
local LEFT = 0x100000
local ARROWS = { [37] = { -1, 0 }, [38] = { 0, 1 }, [39] = { 1, 0 }, [40] = { 0, -1 } }
local MoveTool = core.class("MoveTool")

local function selectedTops()
    return app.editor and app.editor.Selection and topNodes(app.editor.Selection) or {}
end

local function position(n) return { n.TranslationX, n.TranslationY, n.TranslationZ } end

function MoveTool:MouseDown(button, x, y)
    if button & LEFT == 0 then return end
    local moves = {}
    for i, n in ipairs(selectedTops()) do moves[i] = { n, from = position(n) } end
    self._drag = { x = x, y = y, moves = moves }
end

function MoveTool:MouseMove(button, x, y)
    local drag = self._drag
    if not drag then return end
    local camera = app.cameraController
    local ax, ay, az = camera:screenToWorld(drag.x, drag.y)
    local bx, by, bz = camera:screenToWorld(x, y)
    if not (ax and bx) then return end
    for _, m in ipairs(drag.moves) do
        local f = m.from
        m[1]:setTranslation(f[1] + bx - ax, f[2] + by - ay, f[3] + bz - az)
    end
end

function MoveTool:MouseUp(button, x, y)
    local drag = self._drag
    self._drag = nil
    if not drag or (drag.x == x and drag.y == y) or #drag.moves == 0 then return end
    for _, m in ipairs(drag.moves) do m.to = position(m[1]) end
    undoRedo:doCommand(Commands:translateNodes(drag.moves))
end

function MoveTool:DialogKey(ctrl, alt, shift, keyCode)
    local dir = ARROWS[keyCode]
    if not dir then return end
    local step = shift and 10 or 1
    local moves = {}
    for i, n in ipairs(selectedTops()) do
        local from = position(n)
        local to = { from[1] + dir[1] * step, from[2], from[3] }
        if app.cameraController.mode == "2D" then to[2] = to[2] + dir[2] * step else to[3] = to[3] - dir[2] * step end
        moves[i] = { n, from = from, to = to }
    end
    if #moves > 0 then undoRedo:doCommand(Commands:translateNodes(moves)) end
end
