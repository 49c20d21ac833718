/*
 * Exposes a dynamic sound-source object to a property grid under the SoundSource category. Each
 * property getter reads straight from the wrapped object, so nothing is cached here. Each setter
 * stops playback, applies the value, then plays again, so every edit is heard at once.
 * ExpandableObjectConverter lets the grid show an instance as an expandable node.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [TypeConverter(typeof(ExpandableObjectConverter)),DefaultProperty("SoundSource")]
    public class SoundSource
    {
        /// <summary>
        /// Both arguments are typed dynamic, so the method names called on them are resolved only
        /// at run time. A missing method throws a binder exception on first read or set.
        /// </summary>
        public SoundSource(dynamic lua, dynamic luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        private void play()
        {
            mLuaObject.play();
        }

        private void stop()
        {
            mLuaObject.stop();
        }

        [Description("音源文件"),Category("SoundSource")]
        [UIFilenameEditor.FileDialogFilter("声音文件(*.wav;*.mp3;*.ogg)|*.wav;*.mp3;*.ogg")]
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        public string AudioFile
        {
            get { return mLuaObject.getAudioFile(); }
            set
            {
                // The stop, set, play order makes a change take effect through a restart. This
                // means setting any property starts playback, even if the source was stopped
                // before.
                stop();
                mLuaObject.setAudioFile(value);
                play();
            }
        }

        [Description("音量大小，取值范围[0-1]"),Category("SoundSource")]
        public float Gain
        {
            // The explicit cast converts whatever numeric type the dynamic call returns; a result
            // that cannot convert to float throws at run time.
            get { return (float)mLuaObject.getGain(); }
            set
            {
                stop();
                mLuaObject.setGain(value);
                play();
            }
        }

        [Description(""), Category("SoundSource")]
        public float Pitch
        {
            get { return (float)mLuaObject.getPitch(); }
            set
            {
                stop();
                mLuaObject.setPitch(value);
                play();
            }
        }

        [Description("最近距离（则播放最大声）"), Category("SoundSource")]
        public float MinDistance
        {
            get { return (float)mLuaObject.getMinDistance(); }
            set
            {
                stop();
                mLuaObject.setMinDistance(value);
                play();
            }
        }

        [Description("最远距离（则不播放）"), Category("SoundSource")]
        public float MaxDistance
        {
            get { return (float)mLuaObject.getMaxDistance(); }
            set
            {
                stop();
                mLuaObject.setMaxDistance(value);
                play();
            }
        }

        [Description("音源衰减系数"), Category("SoundSource")]
        public float RolloffFactor
        {
            get { return (float)mLuaObject.getRolloffFactor(); }
            set
            {
                stop();
                mLuaObject.setRolloffFactor(value);
                play();
            }
        }

        [Description("是否是2D声音模式，常用于2D音乐播放"), Category("SoundSource")]
        public bool Mode2D
        {
            // Mode2D reads and writes the relative flag of the wrapped object.
            get { return mLuaObject.isRelative(); }
            set
            {
                stop();
                mLuaObject.setRelative(value);
                play();
            }
        }

        [Description("是否使用流式播放"), Category("SoundSource")]
        public bool StreamBuffer
        {
            get { return mLuaObject.isStreamBuffer(); }
            set
            {
                stop();
                mLuaObject.setStreamBuffer(value);
                play();
            }
        }

        [Description("当前状态"),Category("SoundSource")]
        public int State { get { return (int)mLuaObject.getState(); } }

        private dynamic mLuaObject;
        private dynamic mLua;
    }
}
