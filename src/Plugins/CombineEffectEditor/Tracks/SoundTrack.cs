/*
 * Presents a sound track's file name and loop flag in the property grid, forwarding both to the
 * wrapped script object. The loop flag is read and written as a member of that object, not through
 * getter and setter calls as the file name's setter is.
 */
using System.Text;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing.Design;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    class SoundTrack : Track
    {
        /// <summary>
        /// Win32 MCI entry point: it sends a command string and writes any reply into the supplied
        /// buffer.
        /// </summary>
        [DllImport("winmm.dll")]
        public static extern int mciSendString(string m_strCmd,
            StringBuilder m_strReceive, int m_v1, int m_v2);

        [DllImport("Kernel32", CharSet = CharSet.Auto)]
        private extern static int GetShortPathName(string path,
            StringBuilder shortPath, int shortPathLength);

        public SoundTrack(object luaObject)
        {
            mLuaObject = luaObject;
        }

        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor)),UIFilenameEditor.FileDialogFilter("声音文件(*.wav)|*.wav|*.*|*.*"),Category("NodeSoundTrack"),Description("声音文件")]
        public string FileName
        {
            get { return mLuaObject.FileName; }
            set { mLuaObject.setFileName(value); }

        }

        [Description("是否循环播放"), Category("NodeSoundTrack")]
        public bool Loop
        {
            get { return mLuaObject.Loop; }
            set { mLuaObject.Loop = value; }
        }
    }
}
