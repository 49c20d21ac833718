/*
 * Exposes a static effect track's settings for editing in a property grid, where each property
 * keeps no state of its own and reads or writes straight through to the wrapped Lua object.
 * Category and Description attributes group and label the properties, and Editor attributes attach
 * custom pickers for bone names and the effect file.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    class StaticEffectTrack : BaseTrack
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public StaticEffectTrack(object luaObject)
        {
            // Every property below forwards to this object, so it has to be set here before any
            // property is read; a null object would make each accessor throw.
            mLuaObject = luaObject;
        }

        #region [属性]
        /// <summary>
        /// 绑定的骨头
        /// </summary>
        [Description("绑定到源模型的哪个骨头")]
        [Category("BaseTrack")]
        [Editor(typeof(CommonBoneNameSelectorEditor), typeof(UITypeEditor))]
        public string SourceBone
        {
            get { return mLuaObject.getSourceBoneName(); }
            set { mLuaObject.setSourceBoneName(value); }
        }

        /// <summary>
        /// 朝向
        /// </summary>
        [Description("朝向这个目标")]
        [Category("朝向")]
        public DirectionBinder Direction
        {
            // The Lua object passes the direction as an integer, so the getter casts it to
            // DirectionBinder and the setter casts it back.
            get { return (DirectionBinder)(mLuaObject.getDirection()); }
            set { mLuaObject.setDirection((int)value); }
        }

        /// <summary>
        /// 朝向的骨头
        /// </summary>
        [Description("朝向这个目标的骨头名字")]
        [Category("朝向")]
        [Editor(typeof(CommonBoneNameSelectorEditor), typeof(UITypeEditor))]
        public string DirectionBone
        {
            get { return mLuaObject.getDirectionBoneName(); }
            set { mLuaObject.setDirectionBoneName(value); }
        }
        
        /// <summary>
        /// 反转朝向
        /// </summary>
        [Description("反向朝向")]
        [Category("朝向")]
        public bool InverseDirection
        {
            get { return mLuaObject.getInverseDirection(); }
            set { mLuaObject.setInverseDirection(value); }
        }
        
        /// <summary>
        /// 更新方向
        /// </summary>
        [Description("每帧都持续地更新方向")]
        [Category("朝向")]
        public bool UpdateDirection
        {
            get { return mLuaObject.getUpdateDirection(); }
            set { mLuaObject.setUpdateDirection( value ); }
        }

        /// <summary>
        /// 光效文件
        /// </summary>
        [Description("光效文件名")]
        [Category("StaticEffectTrack")]
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [UIFilenameEditor.FileDialogFilter("光效文件(*.effect)|*.effect")]
        public string EffectFile
        {
            // The dialog filter only steers the file picker toward .effect files; the setter
            // passes any string through unchanged.
            get { return mLuaObject.getEffectFile(); }
            set { mLuaObject.setEffectFile(value); }
        }
        #endregion
    }
}
