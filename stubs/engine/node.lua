-- Stand-in for the native engine's Lua side: scene nodes (the base Node with its tree, name,
-- visibility and transform, and the node types of the effect, model and sound editors) and
-- cc.StreamObject, which rebuilds a node copied with saveToBinaryString.
-- Later parts add their node types with core.class("Type", "Base", {fields}).

local core = require "core"
require "app"

local Node = core.class("Node", nil, {
    Name = "",
    Visible = true,
    LocalZOrder = 0,
    RenderOffset = 0,
    TranslationX = 0, TranslationY = 0, TranslationZ = 0,
    ScaleX = 1, ScaleY = 1, ScaleZ = 1,
    EulerRotation = { x = 0, y = 0, z = 0 },
    Children = {},          -- ordered child nodes; _Parent is the transient link back
})

function Node:getParent() return self._Parent end

function Node:getChildren() return self.Children end

function Node:setTranslation(x, y, z) self.TranslationX, self.TranslationY, self.TranslationZ = x, y, z end

function Node:setScale(x, y, z) self.ScaleX, self.ScaleY, self.ScaleZ = x, y, z end

function Node:setEulerRotation(x, y, z) self.EulerRotation = { x = x, y = y, z = z } end

-- No node has animations yet, nor makes one (the timeline's clock asks on every frame).
function Node:getAnimation(name) return nil end

function Node:createAnimation(name) return nil end

-- Inserts child at index (1-based; default: last) and returns that index.
function Node:insertChild(child, index)
    index = index or #self.Children + 1
    table.insert(self.Children, index, child)
    child._Parent = self
    return index
end

-- Detaches the node; returns its former parent and index.
function Node:removeFromParent()
    local parent = self._Parent
    for i, c in ipairs(parent.Children) do
        if c == self then
            table.remove(parent.Children, i)
            self._Parent = nil
            return parent, i
        end
    end
end

-- Calls f(node) for the node and every node below it, parents first.
function Node:walk(f)
    f(self)
    for _, c in ipairs(self.Children) do c:walk(f) end
end

function Node:onLoad()
    for _, c in ipairs(self.Children) do c._Parent = self end
end

-- Node types (the editors' registered ClassNames), following the C# wrappers' hierarchy.
core.class("Node2D", Node)
core.class("Billboard2DNode", "Node2D")
core.class("EffectNode", Node, { StartTime = 0, TimeToPlay = 0, AutoPlayCurve = false, AutoPlay = true, Actions = {} })
core.class("ModelNode", "EffectNode")
core.class("AIModelNode", "ModelNode")
for _, name in ipairs({ "RibbonNode", "EffectFileNode", "ParticleSystemNode", "Billboard3DNode",
                        "SoundSourceNode", "SphericalCameraNode" }) do
    core.class(name, "EffectNode")
end

cc.StreamObject = {}

function cc.StreamObject:createFromBinaryString(s) return core.deserialize(s) end
