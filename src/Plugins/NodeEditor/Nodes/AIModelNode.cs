/*
 * Exposes an AI file path and a loop flag as editable property-grid entries, each forwarding reads
 * and writes straight to the Lua object passed to the constructor, so the values are not stored in
 * this class.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using static Editor.UIFilenameEditor;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("AIModelNode")]
    public class AIModelNode : ModelNode
    {
        public AIModelNode(Object lua, Object luaObject)
        {
            mLua = lua;
            // Both properties go through this object on every get and set.
            mLuaObject = luaObject;
        }
        //AI文件
        [Description("AI文件")]
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [Category("AIModelNode")]
        [UIFilenameEditor.FileDialogFilter("AI文件(*.ce)|*.ce|*.*|*.*")]
        public string AIFile
        {
            get { return mLuaObject.getAIFile(); }
            set { mLuaObject.setAIFile(value); }
        }
        //技能文件是否重复播放
        [Description("技能文件是否重复播放")]
        [Category("AIModelNode")]
        public Boolean Loop
        {
            get { return mLuaObject.getAILoop(); }
            set { mLuaObject.setAILoop(value); }
        }
    }
}
