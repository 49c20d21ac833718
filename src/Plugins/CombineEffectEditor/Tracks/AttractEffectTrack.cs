/*
 * Exposes an attract-effect track's settings to a property grid by forwarding every get and set
 * straight to the wrapped script object, so nothing is cached here and edits reach that object at
 * once. Attributes sort the properties into categories and attach bone-name and file-picker
 * editors.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    class AttractEffectTrack : BaseTrack
    {
        /// <summary>
        /// No check is made here; a null object only fails when a property is first read or
        /// written.
        /// </summary>
        public AttractEffectTrack(Object luaObject)
        {
            mLuaObject = luaObject;
        }

        [Editor(typeof(CommonBoneNameSelectorEditor), typeof(UITypeEditor))]
        [Category("BaseTrack")]
        [Description("绑定到源模型的哪个骨头")]
        public System.String SourceBone
        {
            get
            {
                return mLuaObject.getSourceBoneName();
            }
            set
            {
                mLuaObject.setSourceBoneName(value);
            }
        }

        [Category("BaseTrack")]
        [Description("绑定目标信息类型")]
        public Binder BindTarget
        {
            get
            {
                // The bind target travels as a number: it is cast to Binder on read and back to
                // int on write, so both sides share Binder's numeric values.
                return (Binder)mLuaObject.getBindTarget();
            }
            set
            {
                mLuaObject.setBindTarget((int)value);
            }
        }

        [Category("BaseTrack")]
        [Editor(typeof(CommonBoneNameSelectorEditor), typeof(UITypeEditor))]
        [Description("绑定到目标模型的哪个骨头")]
        public System.String TargetBone
        {
            get
            {
                return mLuaObject.getTargetBoneName();
            }
            set
            {
                mLuaObject.setTargetBoneName(value);
            }
        }

        [UIFilenameEditor.FileDialogFilter("光效文件(*.effect)|*.effect")]
        [Description("光效文件名")]
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [Category("AttractEffectTrack")]
        public System.String EffectFile
        {
            get
            {
                return mLuaObject.getEffectFile();
            }
            set
            {
                mLuaObject.setEffectFile(value);
            }
        }

        [Category("AttractEffectTrack")]
        [Description("延迟飞行时间（单位秒）")]
        public Single DelayAttractTime
        {
            get
            {
                // The cast turns whatever numeric type the dynamic call returns into a Single; the
                // value is in seconds.
                return (Single)mLuaObject.getDelayAttractTime();
            }
            set
            {
                mLuaObject.setDelayAttractTime(value);
            }
        }
    }
}
