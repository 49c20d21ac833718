/*
 * Exposes a Lua object's dialogue effect as an expandable group with an active flag and an
 * interval. A local interval copy is sent to Lua whenever Active is set. It is refreshed from Lua
 * only while the effect is active.
 */
using System;
using System.ComponentModel;

namespace Editor.Plugins.UIEditor.Widgets
{
    [DefaultProperty("TextDialogueEffect")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TextDialogueEffect                                 
    {
        private dynamic mLuaObject;
        public Object getLuaObject()
        {
            return mLuaObject;
        }
        /// <summary>
        /// Cached interval, starting at 1.0. It is reported while the effect is inactive.
        /// </summary>
        private float mInterval = 1.0f;
        public TextDialogueEffect(Object luaObject)
        {
            mLuaObject = luaObject;
        }
        [Description("是否激活")]
        [Category("对白效果")]
        public bool Active
        {
            get { return mLuaObject.isDialogueEffectActive(); }
            set 
            {
                mLuaObject.setDialogueEffectActive(value);
                // Sends the cached interval again on every toggle. For example, if Interval is set
                // to 0.5 while inactive, enabling the effect makes Lua use 0.5.
                mLuaObject.setDialogueEffectInterval(mInterval);
            }
        }
        [Category("对白效果")]
        [Description("对白时间间隔")]
        public float Interval
        {
            get
            {
                // While inactive, Lua is not read, so the getter returns the last value set here
                // or the 1.0 default.
                if (mLuaObject.isDialogueEffectActive())
                    mInterval = (float)mLuaObject.getDialogueEffectInterval();
                return mInterval;
            }
            set
            {
                mInterval = value;
                mLuaObject.setDialogueEffectInterval(value);
            }
        }
    }

}
