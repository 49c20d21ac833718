/*
 * Shows a Lua object's fit type as an editable property grid entry. It casts between the FitType
 * enum and the integer that the Lua calls use.
 */
using System;
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Widgets
{
    [DefaultProperty("Scaler")]
    public class Scaler : Widget
    {
        public Scaler()
        {

        }
        public Scaler(Object lua, Object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }
        [Category("Scaler")]
        [Description("")]
        public FitType 缩放方式
        {
            // An integer that matches no FitType member still casts without error and appears as a
            // bare number.
            get { return (FitType)mLuaObject.getFitType(); }
            set { mLuaObject.setFitType((int)value); }
        }
    }
}
