-- Stand-in for the native engine's Lua side: the application object (view size, settings,
-- 2D/3D camera and the camera controller driven by the view's mouse and keys, tool creation),
-- the cc value constructors, ccc3, cc.Director, cc.AnimationUtils and the per-frame app_update().
-- Nothing is drawn; the camera is plain state used to turn view pixels into world positions.

local core = require "core"

cc = cc or {}

function cc.p(x, y) return { x = x, y = y } end
function cc.size(w, h) return { width = w, height = h } end
function cc.rect(x, y, w, h) return { x = x, y = y, width = w, height = h } end
function cc.vec3(x, y, z) return { x = x, y = y, z = z } end
function cc.vec4(x, y, z, w) return { x = x, y = y, z = z, w = w } end
function cc.c3b(r, g, b) return { r = r, g = g, b = b } end
function cc.c4b(r, g, b, a) return { r = r, g = g, b = b, a = a } end
function cc.c4f(r, g, b, a) return { r = r, g = g, b = b, a = a } end
function cc.margin(l, t, r, b) return { left = l, top = t, right = r, bottom = b } end
ccc3 = cc.c3b

-- Director: only the speed, which app_update applies to the clock.
local Director = core.class("Director", nil, { Speed = 1 })
local director

function Director:getInstance()
    director = director or core.new(Director)
    return director
end

cc.Director = Director

cc.AnimationUtils = {}

function cc.AnimationUtils:getDefaultAnimationName() return "default" end

-- Mouse buttons as C# sends them ((int)MouseButtons).
local LEFT, RIGHT, MIDDLE = 0x100000, 0x200000, 0x400000
local KEY_HOME = 36

app.viewWidth, app.viewHeight = 0, 0
app.frame, app.time = 0, 0      -- frames run and clock time in seconds

function app:resize(w, h) self.viewWidth, self.viewHeight = w, h end

-- Applies app.setting: the zoom is ScreenScale, kept within ScreenScaleMin..ScreenScaleMax.
function app:refreshSetting()
    local s = self.setting
    local zoom = s.ScreenScale or 1
    if s.ScreenScaleMin then zoom = math.max(zoom, s.ScreenScaleMin) end
    if s.ScreenScaleMax then zoom = math.min(zoom, s.ScreenScaleMax) end
    self.cameraController.zoom = zoom
end

-- Camera: in 2D, (x, y) is the world point at the view centre and one world unit is `zoom`
-- pixels. In 3D, a perspective camera looks at (tx, 0, tz) on the ground plane from `distance /
-- zoom` away, turned by yaw and pitch.
local camera = {
    mode = "2D", zoom = 1,
    x = 0, y = 0,
    tx = 0, tz = 0, yaw = math.rad(45), pitch = math.rad(30), distance = 20, fov = math.rad(60),
}
app.cameraController = camera

function app:activate2DCamera() camera.mode = "2D" end

function app:activate3DCamera() camera.mode = "3D" end

-- World position under view pixel (x, y): three numbers, or nil when (in 3D) the pixel does not
-- look onto the ground plane.
function camera:screenToWorld(x, y)
    local w, h = app.viewWidth, app.viewHeight
    if self.mode == "2D" then
        return self.x + (x - w / 2) / self.zoom, self.y + (h / 2 - y) / self.zoom, 0
    end
    if w <= 0 or h <= 0 then return nil end
    local d, cp = self.distance / self.zoom, math.cos(self.pitch)
    local ex, ey, ez = self.tx + d * cp * math.sin(self.yaw), d * math.sin(self.pitch), self.tz + d * cp * math.cos(self.yaw)
    local fx, fy, fz = (self.tx - ex) / d, -ey / d, (self.tz - ez) / d      -- forward
    local rx, rz = -fz / cp, fx / cp                                          -- right
    local ux, uy, uz = -rz * fy, rz * fx - rx * fz, rx * fy                   -- up
    local t = math.tan(self.fov / 2)
    local nx, ny = (2 * x / w - 1) * t * w / h, (1 - 2 * y / h) * t
    local dx, dy, dz = fx + rx * nx + ux * ny, fy + uy * ny, fz + rz * nx + uz * ny
    if dy >= 0 then return nil end
    local k = -ey / dy
    return ex + k * dx, 0, ez + k * dz
end

-- Pans so that the world point under (fromX, fromY) comes under (toX, toY).
function camera:pan(fromX, fromY, toX, toY)
    local ax, ay, az = self:screenToWorld(fromX, fromY)
    local bx, by, bz = self:screenToWorld(toX, toY)
    if not (ax and bx) then return end
    if self.mode == "2D" then
        self.x, self.y = self.x + ax - bx, self.y + ay - by
    else
        self.tx, self.tz = self.tx + ax - bx, self.tz + az - bz
    end
end

-- Middle or right button drags pan the camera.
function camera:MoveDown(button, x, y)
    if button & (RIGHT | MIDDLE) ~= 0 then self.dragX, self.dragY = x, y end
end

function camera:MoveUp(button, x, y)
    self.dragX, self.dragY = nil, nil
end

-- Returns the world position under the mouse as status-bar text.
function camera:MouseMove(button, x, y)
    if self.dragX then
        self:pan(self.dragX, self.dragY, x, y)
        self.dragX, self.dragY = x, y
    end
    local wx, wy, wz = self:screenToWorld(x, y)
    if not wx then return "" end
    if self.mode == "2D" then return string.format("%.1f, %.1f", wx, wy) end
    return string.format("%.2f, %.2f, %.2f", wx, wy, wz)
end

-- Home brings the camera back to the origin.
function camera:KeyDown(ctrl, alt, shift, keyCode)
    if keyCode == KEY_HOME then
        if self.mode == "2D" then self.x, self.y = 0, 0 else self.tx, self.tz = 0, 0 end
    end
end

-- Editing tools (MoveTool, ObstacleTool, ...) are classes of that name.
function app:createObject(name) return core.new(name) end

-- Once per frame (the editor's timer ticks every 30 ms).
function app_update()
    app.frame = app.frame + 1
    app.time = app.time + 0.03 * Director:getInstance():getSpeed()
end
