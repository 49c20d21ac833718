/*
 * Wraps a Lua 3D billboard object as an EffectNode, storing the given Lua state and Lua object in
 * the inherited fields.
 */
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("Billboard3DNode")]
    public class Billboard3DNode : EffectNode
    {
        public Billboard3DNode(dynamic lua, dynamic luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }
    }
}
