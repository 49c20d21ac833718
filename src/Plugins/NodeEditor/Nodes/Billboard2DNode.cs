/*
 * Wraps a Lua 2D billboard object as a Node2D, storing the given Lua state and Lua object in the
 * inherited fields.
 */
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("Billboard2DNode")]
    public class Billboard2DNode : Node2D
    {
        public Billboard2DNode(dynamic lua, dynamic luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }
    }
}
