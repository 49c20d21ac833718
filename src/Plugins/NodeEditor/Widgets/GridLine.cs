/*
 * Wraps a Lua layout object and adds nothing to Layout except a constructor that stores the Lua
 * state and object.
 */
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Widgets
{
    [DefaultProperty("GridLine")]
    public class GridLine : Layout
    {
        public GridLine() : base()
        {

        }

        public GridLine(dynamic lua , dynamic luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }
    }
}
