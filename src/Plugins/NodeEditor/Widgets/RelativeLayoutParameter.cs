/*
 * Layout parameter whose Align property reads and writes the alignment on its Lua object as an
 * integer, so the RelativeAlign numbering is what passes to and from Lua: NONE is 0, 上左 is 1.
 */
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Widgets
{
    [DefaultProperty("LinearLayoutParameter")]
    public class RelativeLayoutParameter : LayoutParameter
    {
        public RelativeLayoutParameter()
        {
        }

        public RelativeLayoutParameter(object lua, dynamic luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        [Category("RelativeLayoutParameter")]
        [Description("")]
        public RelativeAlign Align
        {
            // An integer from getAlign with no matching member still casts, and the grid then
            // shows the bare number.
            get { return (RelativeAlign)mLuaObject.getAlign(); }
            set { mLuaObject.setAlign((int)value); }
        }
    }
}
