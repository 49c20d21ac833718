/*
 * Each test gets a Lua state of its own that is wrapped by LuaInterface and exposed as the dynamic
 * G over _G. xUnit builds a new instance per test and calls Dispose after it, so every test starts
 * from the script the constructor runs. Tests read, write and call Lua values through G and check
 * how values cross the bridge: numbers come back as double, nil and no results as null, and
 * several results as object[]. Identity is checked through EqualsObject and Equals, because every
 * read of G makes a new wrapper.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using Xunit;

namespace Editor.Tests
{
    /// <summary>
    /// The Lua bridge (src/LuaInterface) on a Lua state of its own, so that the program's engine
    /// state is left alone. Values are reached through LuaTableDynamic, as the program does.
    /// </summary>
    public class LuaBridgeTests : IDisposable
    {
        // What the engine stand-in's __newuserdata does: a new userdata, no payload, metatable mt.
        static readonly KeraLua.LuaFunction NewUserData = luaState =>
        {
            KeraLua.Lua l = KeraLua.Lua.FromIntPtr(luaState);
            l.NewUserData(0);
            // PushCopy(1) puts the first argument (the metatable) on top, so the new userdata sits
            // at -2. SetMetaTable(-2) pops the table and attaches it, leaving the userdata as the
            // single result.
            l.PushCopy(1);
            l.SetMetaTable(-2);
            return 1;
        };

        /// <summary>
        /// Exposed to Lua through RegisterFunction; Take keeps its arguments in got so a test can
        /// inspect what types arrived.
        /// </summary>
        public class Receiver
        {
            public object[] got;
            public string Take(LuaUserData node, LuaTable table, double number) { got = new object[] { node, table, number }; return "done"; }
            public string First() { return "first"; }
            public string Second() { return "second"; }
            public int Fail() { throw new InvalidOperationException("failed in C#"); }
        }

        readonly KeraLua.Lua state = new KeraLua.Lua();
        readonly Lua lua;
        readonly dynamic G;

        public LuaBridgeTests()
        {
            // This must come before the script, because the script's last steps call newNode and
            // so __newuserdata.
            state.Register("__newuserdata", NewUserData);
            // The bridge wraps the same handle, so lua, state and the script share one global
            // table.
            lua = new Lua(state.Handle);
            G = new LuaTableDynamic((LuaTable)lua["_G"]);
            // The field table is weak-keyed, so a node's fields do not keep the node alive.
            // __index checks Node first, so methods win over fields of the same name. t:none
            // returns nothing while t:nothing returns an explicit nil, and t:two returns two
            // values.
            run(@"
                Node = {}
                local fields = setmetatable({}, {__mode = 'k'})
                local meta = {
                    __index = function(u, k) local m = Node[k] if m ~= nil then return m end return fields[u][k] end,
                    __newindex = function(u, k, v) fields[u][k] = v end,
                }
                function newNode(name) local u = __newuserdata(meta) fields[u] = {name = name} return u end
                function Node:getName() return self.name end
                function Node:rename(name) self.name = name end
                node = newNode('root')
                t = {a = 1, b = 'text', c = true}
                function t:f(a) return self, a end
                function t.plain(a) return a end
                function t:none() end
                function t:nothing() return nil end
                function t:two() return 1, 'x' end
                list = {10, 20, 30}
                callable = setmetatable({}, {__call = function(self, a) return a end})");
        }

        public void Dispose()
        {
            state.Close();
        }

        void run(string code)
        {
            // KeraLua's DoString returns true on failure and leaves the error message on top of
            // the stack.
            if (state.DoString(code))
                throw new Exception(state.ToString(-1, false));
        }

        [Fact]
        public void TableMembersGetAndSetAndNilIsNull()
        {
            dynamic t = G.t;
            // Lua numbers arrive as double even when written as 1.
            Assert.Equal(1.0, (double)t.a);
            Assert.Equal("text", (string)t.b);
            Assert.True((bool)t.c);
            t.d = "位置";
            t["e"] = 2;
            // Integer keys and string keys go through the same indexer.
            t[1] = 3.5;
            Assert.Equal("位置", (string)t.d);
            Assert.Equal(2.0, (double)t.e);
            Assert.Equal(3.5, (double)t[1]);
            Assert.Null((object)t.missing);
        }

        [Fact]
        public void UserDataMembersGoThroughItsMetatable()
        {
            dynamic node = G.node;
            Assert.IsType<LuaUserData>((object)node.mLuaObject);
            // The userdata has no slot of its own, so this goes through __newindex into its entry
            // in the fields table.
            node.color = 3;
            Assert.Equal(3.0, (double)node.color);
            Assert.Null((object)node.missing);
            // getName is found in Node by __index and comes back wrapped as a callable function.
            Assert.IsType<LuaFunctionDynamic>((object)node.getName);
        }

        [Fact]
        public void MemberCallPassesSelf()
        {
            dynamic node = G.node;
            // A member call on a wrapper passes the wrapped object as self, so Node:rename sets
            // the name on node.
            node.rename("renamed");
            Assert.Equal("renamed", (string)node.getName());
            object[] r = G.t.f(5);
            // r[0] is the self that t:f returned, which is a fresh wrapper, so it is compared by
            // Lua identity.
            Assert.True((bool)((dynamic)r[0]).EqualsObject(G.t));
            Assert.Equal(5.0, r[1]);
        }

        [Fact]
        public void CallAndInvokeArePlainCalls()
        {
            // Call passes no self, so t.plain receives 4 as its argument a.
            Assert.Equal(4.0, (double)G.t.plain.Call(4));
            dynamic plain = G.t.plain;
            Assert.Equal(6.0, (double)plain(6));
            // Wrapped arguments are unwrapped on the way in and results wrapped on the way out.
            Assert.True((bool)G.t.plain.Call(G.node).EqualsObject(G.node));
            // callable is a table whose __call receives the table as self and node as a, and
            // returns a.
            dynamic callable = G.callable;
            Assert.True((bool)callable(G.node).EqualsObject(G.node));
        }

        [Fact]
        public void OneResultBareSeveralAsArrayNoneAsNull()
        {
            Assert.Equal("root", (string)G.node.getName());
            Assert.Equal(new object[] { 1.0, "x" }, (object[])G.t.two());
            Assert.Null((object)G.t.none());
            Assert.Null((object)G.t.nothing());
        }

        [Fact]
        public void ForeachYieldsTheValues()
        {
            var values = new List<object>();
            foreach (object v in G.list)
                values.Add(v);
            Assert.Equal(new object[] { 10.0, 20.0, 30.0 }, values);
            // The enumerable yields the keys of list as strings, not its values.
            Assert.Equal(new[] { "1", "2", "3" }, new LuaTableEnumerable(lua, G.list));
        }

        [Fact]
        public void RegisteredMethodReceivesUserDataTableAndNumber()
        {
            var receiver = new Receiver();
            // The registered function is also stored in t.cb, and the script calls it with a dot
            // so no self is inserted.
            G.t.cb = lua.RegisterFunction("CS_take", receiver, typeof(Receiver).GetMethod("Take"));
            run("result = t.cb(node, t, 7)");
            // Equals on the raw objects compares the Lua values, not the wrapper instances.
            Assert.True(((LuaUserData)receiver.got[0]).Equals((object)G.node.mLuaObject));
            Assert.True(((LuaTable)receiver.got[1]).Equals((object)G.t.mLuaObject));
            Assert.Equal(7.0, receiver.got[2]);
            Assert.Equal("done", (string)G.result);
        }

        [Fact]
        public void ReRegisteringANameReplacesTheFunction()
        {
            var receiver = new Receiver();
            lua.RegisterFunction("CS_which", receiver, typeof(Receiver).GetMethod("First"));
            lua.RegisterFunction("CS_which", receiver, typeof(Receiver).GetMethod("Second"));
            Assert.Equal("second", (string)G.CS_which.Call());
        }

        [Fact]
        public void ErrorsOnEitherSideBecomeLuaException()
        {
            lua.RegisterFunction("CS_fail", new Receiver(), typeof(Receiver).GetMethod("Fail"));
            // An exception thrown in C# surfaces as a LuaException that carries the C# message.
            Assert.Contains("failed in C#", Assert.Throws<LuaException>(() => { G.CS_fail.Call(); }).Message);
            // Inside Lua the same failure is a normal error that pcall catches, so ok is false.
            run("ok = pcall(CS_fail)");
            Assert.False((bool)G.ok);
            // Level 0 makes Lua's error add no position, so the message is exactly the string
            // given.
            Assert.Equal("bad", Assert.Throws<LuaException>(() => { G.error.Call("bad", 0); }).Message);
        }

        [Fact]
        public void EqualsObjectComparesLuaIdentity()
        {
            dynamic a = G.node, b = G.node;
            // Each read of G.node makes a distinct wrapper object.
            Assert.NotSame((object)a.mLuaObject, (object)b.mLuaObject);
            Assert.True((bool)a.EqualsObject(b));
            Assert.Equal((int)a.mLuaObject.GetHashCode(), (int)b.mLuaObject.GetHashCode());
            // A second node with the same name is still a different userdata, so the comparison
            // goes by identity, not content.
            Assert.False((bool)a.EqualsObject(G.newNode.Call("root")));
        }
    }
}
