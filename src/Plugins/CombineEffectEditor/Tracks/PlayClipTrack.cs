/*
 * Wraps a script-side clip-playing object, exposing the clip name and the name of the node holding
 * it as editable string properties that read and write through its getters and setters.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.CSharp.RuntimeBinder;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    class PlayClipTrack : BaseTrack
    {
        /// <summary>
        /// Sets the object that every property below, including the inherited binding property,
        /// reads and writes.
        /// </summary>
        public PlayClipTrack(object luaObject)
        {
            mLuaObject = luaObject;
        }
        [Category("PlayClipTrack"), Description("动画名称")]
        public string ClipName
        {
            get
            {

                return (string)mLuaObject.getClipName();
            }
            set
            {

                mLuaObject.setClipName(value);
                
            }
        }

        [Category("PlayClipTrack"), Description("需要播放的动画所在的节点名称")]
        public string NodeName
        {
            get
            {

                return (string)mLuaObject.getNodeName();
            }
            set
            {

                mLuaObject.setNodeName(value);
                
            }
        }

      

    }
}
