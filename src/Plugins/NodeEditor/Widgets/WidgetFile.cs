/*
 * Shows the file path of a Lua object as a property grid entry. It is edited through a file dialog
 * filtered to .ui files, with an all-files option.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Widgets
{
    /// <summary>
    /// 文件
    /// </summary>
    [DefaultProperty("WidgetFile")]
    public class WidgetFile : Widget
    {
        public WidgetFile()
        {

        }
        /// <summary>
        /// Stores the references that the property below depends on. Without them, the accessors
        /// have no object to call.
        /// </summary>
        public WidgetFile(Object lua, Object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        #region File

        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [Description("")]
        [UIFilenameEditor.FileDialogFilter("UI文件(*.ui)|*.ui|*.*|*.*")]
        [Category("WidgetFile")]
        public string UI文件
        {
            // No copy of the path is kept here, so the grid always shows the value the Lua object
            // currently returns.
            get { return mLuaObject.getFilePath(); }
            set { mLuaObject.setFilePath(value); }
        }
        #endregion
    }
}
