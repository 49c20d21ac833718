/*
 * Wraps a Lua video object so that a property grid can show and set its file path. Editing goes
 * through a file dialog that lists .avi and .mp4 files first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Widgets
{
    /// <summary>
    /// 视频
    /// </summary>
    [DefaultProperty("VideoView")]
    public class VideoView : Widget
    {
        public VideoView()
        {

        }
        /// <summary>
        /// Keeps both references in the inherited fields. The parameterless constructor leaves them
        /// unassigned.
        /// </summary>
        public VideoView(Object lua, Object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        #region VideoView

        [Description("")]
        [Category("VideoView")]
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [UIFilenameEditor.FileDialogFilter("视频文件(*.avi;*.mp4)|*.avi;*.mp4|*.*|*.*")]
        public string 视频文件
        {
            // The getter reads a FilePath member, but the setter calls setFilePath, so reads and
            // writes reach the Lua object through different members.
            get { return mLuaObject.FilePath; }
            set { mLuaObject.setFilePath(value); }
        }

        #endregion
    }
}
