/*
 * Exposes a Lua-side animation-change track as editable properties. Each getter and setter
 * forwards straight to the matching get/set call on the wrapped object, so nothing is cached here
 * and every edit lands on that object at once.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    class AnimationChangeTrack : BaseTrack
    {
        public AnimationChangeTrack(Object luaObject)
        {
            mLuaObject = luaObject;
        }

        [DescriptionAttribute("播放动作的状态名"), CategoryAttribute("AnimationChangeTrack")]
        public String StateName
        {
            get { return mLuaObject.getStateName(); }
            set { mLuaObject.setStateName(value); }
        }

        [DescriptionAttribute("播放动作的状态值,一个动作状态名下面可能有几个动作，一般按序号从1开始到n，数字不一样动作也不一样"), CategoryAttribute("AnimationChangeTrack")]
        public int StateValue
        {
            // The Lua value is cast to int, so a fractional number such as 2.7 becomes 2.
            get { return (int)mLuaObject.getStateValue(); }
            set { mLuaObject.setStateValue(value); }
        }

        [DescriptionAttribute("结束时的动作状态值"), CategoryAttribute("AnimationChangeTrack")]
        public int FinishStateValue
        {
            get { return (int)mLuaObject.getFinishStateValue(); }
            set { mLuaObject.setFinishStateValue(value); }
        }
    }
}
