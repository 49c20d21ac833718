-- Stand-in for the native engine's Lua side: the object model every engine object of the
-- stand-in is built on (classes, objects with a per-object field store, generic accessors) and
-- the text serializer used for documents, copy/paste and undo.
--
-- Objects are full userdata made with the host's __newuserdata(mt), so each keeps its identity
-- and can be handed to C# callbacks that take a LuaUserData. For an object o of class C:
--   o.X / o.X = v   read / write field X of o's field store (ClassName is a field too);
--   o:m(...)        method m of C or of one of its bases;
--   o:getX(), o:isX()  read field X when o has it or C declares it (otherwise they are nil, so
--                   C# probes such as `getProtectedChildren != null` see nothing);
--   o:setX(v)       writes field X, on any object.
-- A real method of the same name always wins over these accessors.
--
-- Declaring a class: local C = core.class("Name", Base, {Field = default, ...}), then
-- `function C:method(...) end`. Calling core.class again with an existing name adds the given
-- field defaults to that class. Defaults are copied into every new object (plain tables deeply);
-- core.NIL declares a field that starts without a value. Classes are also usable as cc.X:
-- C:create() makes a new object.
--
-- Serialization (core.serialize / core.deserialize, Object:saveToBinaryString) writes an object
-- with everything reachable through its fields: numbers, strings, booleans, plain tables and
-- records, other objects (by reference, so shared objects stay shared). Fields whose name starts
-- with "_" are transient (parent links, caches) and are not written; a class may define
-- onLoad() to rebuild them after loading. Functions and foreign values are not written.

local core = {}

core.NIL = setmetatable({}, { __tostring = function() return "core.NIL" end })
core.classes = {}

local store = setmetatable({}, { __mode = "k" })   -- object -> its field table

local function copy(v)
    if type(v) ~= "table" or store[v] then return v end
    local t = {}
    for k, x in pairs(v) do t[k] = copy(x) end
    return t
end

local function declared(cls, X)
    while cls do
        if cls.__fields[X] ~= nil then return true end
        cls = cls.__base
    end
    return false
end

-- Generic accessor functions, one per field name.
local getters = setmetatable({}, { __index = function(t, X)
    local f = function(self) return store[self][X] end
    t[X] = f
    return f
end })
local setters = setmetatable({}, { __index = function(t, X)
    local f = function(self, v) store[self][X] = v end
    t[X] = f
    return f
end })

local function makeMetatable(cls)
    return {
        __name = cls.__name,
        __class = cls,
        __index = function(o, k)
            local v = store[o][k]
            if v ~= nil then return v end
            v = cls[k]
            if v ~= nil then return v end
            if type(k) ~= "string" then return nil end
            local kind, X = k:match("^(%l+)(%u.*)$")
            if kind == "set" then return setters[X] end
            if (kind == "get" or kind == "is") and (store[o][X] ~= nil or declared(cls, X)) then
                return getters[X]
            end
            return nil
        end,
        __newindex = function(o, k, v) store[o][k] = v end,
        __tostring = function(o) return cls.__name .. ": " .. tostring(store[o].Name) end,
    }
end

function core.class(name, base, fields)
    if type(base) == "string" then base = assert(core.classes[base], base) end
    local cls = core.classes[name]
    if cls then
        for k, v in pairs(fields or {}) do cls.__fields[k] = v end
        return cls
    end
    base = base or core.Object
    cls = setmetatable({ __name = name, __base = base, __fields = fields or {} }, { __index = base })
    cls.__mt = makeMetatable(cls)
    core.classes[name] = cls
    return cls
end

function core.new(cls)
    if type(cls) == "string" then cls = core.classes[cls] or error("unknown class " .. cls, 2) end
    local o = __newuserdata(cls.__mt)
    local f = { ClassName = cls.__name }
    store[o] = f
    local c = cls
    while c do
        for k, v in pairs(c.__fields) do
            if f[k] == nil and v ~= core.NIL then f[k] = copy(v) end
        end
        c = c.__base
    end
    return o
end

function core.isObject(v) return store[v] ~= nil end

-- A deep copy of a plain table (objects inside stay shared).
core.copy = copy

-- Calls the C# callback app.cs[name] when C# has registered it.
function core.cs(name, ...)
    local f = app.cs[name]
    if f then f(...) end
end

-- A path as C# gives it, for Lua's io: on this side '\' separates nothing, so it becomes '/'.
function core.osPath(path)
    if package.config:sub(1, 1) == "/" then path = path:gsub("\\", "/") end
    return path
end

-- A resource path: a relative one starts at the program's folder, which package.path gives as
-- "<folder>/?.lua".
local folder = package.path:match("^(.-)%?%.lua") or ""
function core.resPath(path)
    path = core.osPath(path)
    if path:match("^/") or path:match("^%a:") then return path end
    return folder .. path
end

-- The root class.
core.Object = core.class("Object")

function core.Object:create() return core.new(self) end

function core.Object:saveToBinaryString() return core.serialize(self) end

-- Serializer ---------------------------------------------------------------------------------

local function number(n)
    if n ~= n then return "0/0" end
    if n == math.huge then return "1/0" elseif n == -math.huge then return "-1/0" end
    if math.type(n) == "integer" then return tostring(n) end
    local s = string.format("%.15g", n)
    if tonumber(s) ~= n then s = string.format("%.17g", n) end
    if not s:find("[%.e]") then s = s .. ".0" end
    return s
end

local function sortedKeys(t, transient)
    local keys = {}
    for k in pairs(t) do
        local tk = type(k)
        if (tk == "string" and not (transient and k:sub(1, 1) == "_")) or tk == "number" or tk == "boolean" then
            keys[#keys + 1] = k
        end
    end
    table.sort(keys, function(a, b)
        local ta, tb = type(a), type(b)
        if ta ~= tb then return ta < tb end
        if ta == "boolean" then return (not a) and b end
        return a < b
    end)
    return keys
end

-- Returns Lua-literal text: `return { {"Class", {fields}}, ... }`, the first entry being obj.
-- Objects are referred to as {__ref = i}.
function core.serialize(obj)
    local list, index = {}, {}
    local function visit(v, transient)
        if type(v) ~= "table" and not store[v] then return end
        if store[v] then
            if index[v] then return end
            list[#list + 1] = v
            index[v] = #list
            v = store[v]
            transient = true
        end
        for _, k in ipairs(sortedKeys(v, transient)) do visit(v[k]) end
    end
    visit(obj)

    local write
    local function key(k)
        if type(k) == "string" and k:match("^[%a_][%w_]*$") then return k end
        return "[" .. write(k) .. "]"
    end
    local function fields(t, transient)
        local out, n = {}, #t
        if transient then n = 0 end
        for i = 1, n do out[#out + 1] = write(t[i]) or "nil" end
        for _, k in ipairs(sortedKeys(t, transient)) do
            if not (math.type(k) == "integer" and k >= 1 and k <= n) then
                local s = write(t[k])
                if s then out[#out + 1] = key(k) .. " = " .. s end
            end
        end
        return "{" .. table.concat(out, ", ") .. "}"
    end
    write = function(v)
        local tv = type(v)
        if tv == "number" then return number(v)
        elseif tv == "string" then return string.format("%q", v)
        elseif tv == "boolean" then return tostring(v)
        elseif store[v] then return "{__ref = " .. index[v] .. "}"
        elseif tv == "table" then return fields(v)
        end
        return nil
    end

    local out = { "return {" }
    for i, o in ipairs(list) do
        out[#out + 1] = "{" .. string.format("%q", getmetatable(o).__class.__name) .. ", "
            .. fields(store[o], true) .. "},"
    end
    out[#out + 1] = "}\n"
    return table.concat(out, "\n")
end

-- Rebuilds fresh objects from core.serialize's text and returns the first one.
function core.deserialize(text)
    local data = assert(load(text, "=document", "t", {}))()
    local objects = {}
    for i, rec in ipairs(data) do objects[i] = core.new(rec[1]) end
    local function resolve(v)
        if type(v) ~= "table" then return v end
        if v.__ref then return objects[v.__ref] end
        for k, x in pairs(v) do v[k] = resolve(x) end
        return v
    end
    for i, rec in ipairs(data) do
        local f = store[objects[i]]
        for k, v in pairs(rec[2]) do f[k] = resolve(v) end
    end
    for _, o in ipairs(objects) do
        if o.onLoad then o:onLoad() end
    end
    return objects[1]
end

return core
