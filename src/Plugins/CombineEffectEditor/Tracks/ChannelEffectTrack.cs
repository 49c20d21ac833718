/*
 * Shows a channel effect track in the property grid as its source and target bones, bind target
 * kind, effect file and delay, each property passing its get and set through to the script object
 * given to the constructor.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    class ChannelEffectTrack : BaseTrack
    {
        public ChannelEffectTrack(object luaObject)
        {
            mLuaObject = luaObject;
        }

        [Editor(typeof(CommonBoneNameSelectorEditor), typeof(UITypeEditor))]
        [Category("BaseTrack")]
        [Description("绑定到源模型的哪个骨头")]
        public string SourceBone { get { return mLuaObject.getSourceBoneName(); } set { mLuaObject.setSourceBoneName(value); } }
        [Category("BaseTrack")]
        [Description("绑定目标信息类型")]
        public Binder BindTarget { get { return (Binder)mLuaObject.getBindTarget(); } set { mLuaObject.setBindTarget((int)value); } }
        [Editor(typeof(CommonBoneNameSelectorEditor), typeof(UITypeEditor))]
        [Category("BaseTrack")]
        [Description("绑定到目标模型的哪个骨头")]
        public string TargetBone { get { return mLuaObject.getTargetBoneName(); } set { mLuaObject.setTargetBoneName(value); } }
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [Category("ChannelEffectTrack")]
        [UIFilenameEditor.FileDialogFilter("光效文件(*.effect)|*.effect")]
        [Description("光效文件名")]
        public string EffectFile { get { return mLuaObject.getEffectFile(); } set { mLuaObject.setEffectFile(value); } }
        [Category("ChannelEffectTrack")]
        [Description("延迟时间（单位秒）")]
        public float DelayTime { get { return (float)mLuaObject.getDelayTime(); } set { mLuaObject.setDelayTime(value); } }
    }
}
