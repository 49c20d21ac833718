/*
 * Exposes a track's CE file path as a property-grid field, reading and writing it straight through
 * the script object held in mLuaObject.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    class CEFileTrack : Track
    {
        public CEFileTrack(object luaObject)
        {
            mLuaObject = luaObject;
        }

        /// <summary>
        /// The file picker lists .ce files first, with an all-files option as fallback.
        /// </summary>
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [Category("CEFileTrack")]
        [UIFilenameEditor.FileDialogFilter("技能效果文件(*.ce)|*.ce|*.*|*.*")]
        [Description("需要播放的CE文件")]
        public string CEFile { get { return mLuaObject.getCEFile(); } set { mLuaObject.setCEFile(value); } }
    }
}
