using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("SoundSourceNode")]
    public class SoundSourceNode
        : EffectNode
    {
        /// <summary>
        /// Stores the Lua state and this node's Lua object; both property getters call into them,
        /// so mLuaObject must be set before Source or PlaySetting is read.
        /// </summary>
        public SoundSourceNode(dynamic lua, dynamic luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        [Description("音源设置")]
        [Category("SoundSource")]
        public SoundSource Source
        {
            get 
            { 
                // Each read builds a new SoundSource wrapper around whatever getAudioSource
                // returns at that moment, so two reads yield different instances.
                return new SoundSource(mLua,
                    mLuaObject.getAudioSource());
            }
            set
            {
            }
        }

        [Description("播放设置")]
        [Category("SoundSource")]
        public RandomPlayer PlaySetting
        {
            get
            {
                // Same pattern as Source: every read wraps getRandomPlayer's current result in a
                // new RandomPlayer.
                return new RandomPlayer(mLua,
                    mLuaObject.getRandomPlayer());
            }
            set
            {
            }
        }
    }
}
