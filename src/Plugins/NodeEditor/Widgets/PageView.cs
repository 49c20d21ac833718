/*
 * Exposes a page-view object to the editor as a Layout with no properties of its own, storing the
 * passed objects in mLua and mLuaObject.
 */
using System;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Widgets
{
    [System.ComponentModel.DefaultProperty("PageView")]
    public class PageView : Layout
    {
        public PageView()
        {

        }
        public PageView(Object lua, Object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }
    }
}
