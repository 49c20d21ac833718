/*
 * Exposes two numeric settings of a script-side animation-speed object as editable, categorised
 * properties. Each getter casts the object's returned value to float, and each setter passes the
 * value straight through.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.CSharp.RuntimeBinder;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    class AnimationSpeedTrack : BaseTrack
    {
        public AnimationSpeedTrack(object luaObject)
        {
            mLuaObject = luaObject;
        }
        [Category("AnimationSpeedTrack"), Description("改变多久，单位是秒，-1表示无限")]
        public float TimeToSpeed
        {
            get
            {

                return (float)mLuaObject.getTimeToSpeed();
            }
            set
            {

                // No range check is done here, so -1 and other values reach the script object
                // unchanged.
                mLuaObject.setTimeToSpeed(value);
                
            }
        }

        [Category("AnimationSpeedTrack"), Description("修改的速度值")]
        public float SpeedValue
        {
            get
            {

                return (float)mLuaObject.getCurSpeed();
            }
            set
            {

                mLuaObject.setCurSpeed(value);
                
            }
        }

    }
}
