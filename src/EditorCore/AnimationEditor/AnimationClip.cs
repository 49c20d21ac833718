/*
 * Wraps a dynamically typed Lua clip object so a property grid can edit it, forwarding each
 * property get and set to the object's matching getter and setter. Start and Duration are shown in
 * frames but stored in milliseconds, converted both ways through the shared clock.
 */
using System.Windows.Forms;
using TimeBeam.Timing;
using System.ComponentModel;

namespace Editor.EditorCore.AnimationEditor
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DefaultProperty("Name")]
    class AnimationClip
    {
        IClock _clock;
        dynamic mLuaObject;
        /// <summary>
        /// Hidden from the grid so the raw object is not shown as an editable entry; it has no
        /// setter, so the wrapped object stays fixed after construction.
        /// </summary>
        [Browsable(false)]
        public dynamic LuaObject
        {
            get { return mLuaObject; }
        }


        public AnimationClip(IClock clock, object clip)
        {
            _clock = clock;
            mLuaObject = clip;
        }

        [Category("AnimationClip"), Description("动画剪切的名字")]
        public string Name
        {
            get { return mLuaObject.getId(); }
            set { mLuaObject.setId(value); }
        }
        [Description("开始时间"), Category("AnimationClip")]
        public int Start
        {
            // A fractional millisecond value is truncated by the int cast before it becomes a
            // frame number.
            get { return _clock.MillisecondsToFrame((int)mLuaObject.getStartTime()); }
            set { mLuaObject.setStartTime(_clock.FrameToMilliseconds(value)); }
        }

        [Description("长度"), Category("AnimationClip")]
        public int Duration
        {
            get { return _clock.MillisecondsToFrame((int)mLuaObject.getDuration()); }
            set { mLuaObject.setDuration(_clock.FrameToMilliseconds(value)); }
        }

        [Category("AnimationClip"), Description("播放次数")]
        public int RepeatCount
        {
            get { return (int)mLuaObject.getRepeatCount(); }
            set { mLuaObject.setRepeatCount(value); }
        }
        [Description("播放速度"), Category("AnimationClip")]
        public float Speed
        {
            get { return (float)mLuaObject.getSpeed(); }
            set { mLuaObject.setSpeed(value); }
        }
    }
}
