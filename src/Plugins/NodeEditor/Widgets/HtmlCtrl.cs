/*
 * Exposes a script object's rich-text settings as property-grid entries under one category. Each
 * property forwards reads and writes to the script object given to the two-argument constructor,
 * casting results to bool or int. The parameterless constructor leaves that object unset. The
 * dialogue effect wrapper is built once from the same object and kept for the widget's lifetime.
 */
using System;

using System.ComponentModel;
using System.Drawing.Design;


namespace Editor.Plugins.NodeEditor.Widgets
{
    [DefaultProperty("HtmlCtrl")]
    public class HtmlCtrl : Widget
    {
        private UIEditor.Widgets.TextDialogueEffect mTextDialogueEffect;

        public HtmlCtrl()
        { }
        public HtmlCtrl(Object lua, Object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
            // Built after the assignment above so it wraps the same script object.
            mTextDialogueEffect = new UIEditor.Widgets.TextDialogueEffect(mLuaObject);
        }
        [Category("HtmlCtrl")]
        [Description("是否要把一行文本拆分成多行")]
        public bool AutoBreak
        {
            // The cast throws if the script returns a value of another type.
            get { return (bool)mLuaObject.getAutoBreak(); }
            set { mLuaObject.setAutoBreak(value); }
        }
        [Category("HtmlCtrl")]
        [Description("布局宽度，仅当AutoSize=true时才有用")]
        public int LayoutWidth
        {
            get { return (int)mLuaObject.getLayoutWidth(); }
            set { mLuaObject.setLayoutWidth(value); }
        }
        [Category("HtmlCtrl")]
        [Description("")]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(UITypeEditor))]
        public String HTML文本
        {
            get { return mLuaObject.getText(); }
            set { mLuaObject.setText(value); }
        }
        [Category("HtmlCtrl")]
        [Description("")]
        public UIEditor.Widgets.TextDialogueEffect 对白效果
        {
            get { return mTextDialogueEffect; }
            // Assignments are ignored, so the grid edits the wrapper's properties in place.
            set { }
        }
    }
}
