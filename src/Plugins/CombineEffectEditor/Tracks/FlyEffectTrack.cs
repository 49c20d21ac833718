/*
 * Exposes the settings of a fly-effect track to a property-grid editor by forwarding every
 * property read and write straight to the wrapped Lua object, so this class keeps no values of its
 * own. The Description and Category attributes group and label the entries in the grid, and the
 * Editor attributes swap in bone-name or file pickers. Enum properties cross the boundary as
 * integers, and numeric and boolean getters are cast back to their C# types.
 */
using System;
using System.ComponentModel;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    class FlyEffectTrack : BaseTrack
    {
        /// <summary>
        /// Stores the Lua-side track object, and every property below calls through it, so it must
        /// be set before any property is read or written.
        /// </summary>
        public FlyEffectTrack(Object luaObject)
        {
            mLuaObject = luaObject;
        }

        /// <summary>
        /// 绑定关键帧位置到骨头（只对模型类型有效）
        /// </summary>
        [Description("绑定到源模型的哪个骨头")]
        [Category("BaseTrack")]
        [Editor(typeof(CommonBoneNameSelectorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public String SourceBone
        {
            // The setter hands the name on unchanged, and the getter asks the Lua object again on
            // each read, so the grid always shows the current Lua-side value.
            set { mLuaObject.setSourceBoneName(value); }
            get { return mLuaObject.getSourceBoneName(); }
        }

        /// <summary>
        /// 绑定目标类型
        /// </summary>
        [Description("绑定目标信息类型")]
        [Category("BaseTrack")]
        public Binder BindTarget
        {
            // The enum goes across as its integer value, and the getter casts back without a range
            // check, so an integer with no named Binder member still comes back as a Binder.
            set { mLuaObject.setBindTarget((int)value); }
            get { return (Binder)mLuaObject.getBindTarget(); }
        }

        /// <summary>
        /// 绑定到目标模型的指定骨头
        /// </summary>
        [Description("绑定到目标模型的哪个骨头")]
        [Category("BaseTrack")]
        [Editor(typeof(CommonBoneNameSelectorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public String TargetBone
        {
            set { mLuaObject.setTargetBoneName(value); }
            get { return mLuaObject.getTargetBoneName(); }
        }


        /// <summary>
        /// The filter limits the file dialog to .effect files, but a name typed directly into the
        /// grid is still passed on as given.
        /// </summary>
        [Description("光效文件名")]
        [Category("FlyEffectTrack")]
        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [UIFilenameEditor.FileDialogFilter("光效文件(*.effect)|*.effect")]
        public String EffectFile
        {
            set { mLuaObject.setEffectFile(value); }
            get { return mLuaObject.getEffectFile(); }
        }

        /// <summary>
        /// 延迟飞行时间（秒）
        /// </summary>
        [Description("延迟飞行时间（单位秒）")]
        [Category("FlyEffectTrack")]
        public float DelayFlyTime
        {
            // The getter casts the Lua result to float, and the value is treated as seconds, as
            // the Description says.
            set { mLuaObject.setDelayFlyTime(value); }
            get { return (float)mLuaObject.getDelayFlyTime(); }
        }

        /// <summary>
        /// 飞行速度
        /// </summary>
        [Description("飞行速度，单位是多少像素每秒")]
        [Category("FlyEffectTrack")]
        public float FlySpeed
        {
            set { mLuaObject.setFlySpeed(value); }
            get { return (float)mLuaObject.getFlySpeed(); }
        }

        /// <summary>
        /// 飞行时间
        /// </summary>
        [Description("飞行时间（单位秒）")]
        [Category("FlyEffectTrack")]
        public float FlyTime
        {
            // FlyTime and FlySpeed are stored separately, and setting UseFlyTime here does not
            // change or clear either of them.
            set { mLuaObject.setFlyTime(value); }
            get { return (float)mLuaObject.getFlyTime(); }
        }

        /// <summary>
        /// 使用飞行时间来影响飞行速度
        /// </summary>
        [Description("是否使用飞行时间代替飞行速度")]
        [Category("FlyEffectTrack")]
        public bool UseFlyTime
        {
            set { mLuaObject.setUseFlyTime(value); }
            get { return (bool)mLuaObject.getUseFlyTime(); }
        }

        /// <summary>
        /// 飞行效果
        /// </summary>
        [Description("飞行效果")]
        [Category("FlyEffectTrack")]
        public EaseType EaseType
        {
            // The ease choice is stored as an integer and cast back to EaseType on read.
            set { mLuaObject.setEaseType((int)value); }
            get { return (EaseType)mLuaObject.getEaseType(); }
        }

        /// <summary>
        /// 飞行效果参数
        /// </summary>
        [Description("飞行效果参数，（对于CCEaseRateAction、CCEaseIn、CCEaseOut、CCEaseInOut表示rate）（对于CCEaseElastic系列表示period in radians）（其他效果则不需要此参数）")]
        [Category("FlyEffectTrack")]
        public float EaseParam
        {
            // The value is passed through unchanged, and its meaning depends on the chosen
            // EaseType, as the Description explains.
            set { mLuaObject.setEaseParam(value); }
            get { return (float)mLuaObject.getEaseParam(); }
        }

        /// <summary>
        /// 飞行时使用抛物线效果（必须保证飞行时间以了解）
        /// </summary>
        [Description("是否使用重力加速度模拟抛物线效果")]
        [Category("FlyEffectTrack")]
        public float Gravity
        {
            // A float is forwarded and read back with no range check.
            set { mLuaObject.setGravity(value); }
            get { return (float)mLuaObject.getGravity(); }
        }
    }
}
