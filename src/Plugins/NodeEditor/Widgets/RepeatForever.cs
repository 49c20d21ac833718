/*
 * Exposes a repeat-forever object to the editor as a plain Widget with no properties of its own;
 * the two-argument constructor keeps both arguments in mLua and mLuaObject.
 */
using System;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Widgets
{
    [System.ComponentModel.DefaultProperty("RepeatForever")]
    public class RepeatForever : Widget
    {
        public RepeatForever()
        {

        }
        public RepeatForever(Object lua, Object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }
    }
}
