/*
 * Lets a property grid edit a script-side texture animation affector. Each property reads from or
 * writes straight through to the held dynamic object, so no value is cached on this side. That
 * object is set either by the constructor that takes one or by CreateLuaObject, and the properties
 * need one of them to have run first.
 */
using System;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.ComponentModel.DefaultProperty("TextureAnimationAffector")]
    class TextureAnimationAffector : ParticleAffector
    {
        #region 方法
        public TextureAnimationAffector()
        {
        }

        /// <summary>
        /// Wraps an existing script object rather than creating a new one.
        /// </summary>
        public TextureAnimationAffector(dynamic luaObject)
        {
            mLuaObject = luaObject;
        }

        ~TextureAnimationAffector()
        {
        }

        public override void CreateLuaObject()
        {
            // Replaces any object already held with a newly created script-side instance.
            mLuaObject = EditorGlobal.Singleton.global.cc.TextureAnimationAffector.create();
        }
        #endregion

        #region 属性接口
        /// <summary>
        /// 纹理切分格子数量
        /// </summary>
        [System.ComponentModel.Category("TextureAnimationAffector")]
        [System.ComponentModel.Description("纹理切分格子数量")]
        public System.Drawing.Size GridCount
        {
            // Width maps to the U count and Height to the V count; the setter passes both in one
            // call.
            get { return new System.Drawing.Size((int)mLuaObject.getGridCountU(), (int)mLuaObject.getGridCountV()); }
            set { mLuaObject.setGridCount(value.Width, value.Height); }
        }

        /// <summary>
        /// 播放一次动画所需的时间
        /// </summary>
        [System.ComponentModel.Category("TextureAnimationAffector")]
        [System.ComponentModel.Description("播放一次动画所需的时间")]
        public System.Single LifeTime
        {
            get { return (float)mLuaObject.getLifeTime(); }
            set { mLuaObject.setLifeTime(value); }
        }

        /// <summary>
        /// 静态纹理的索引，从1开始
        /// </summary>
        [System.ComponentModel.Category("TextureAnimationAffector")]
        [System.ComponentModel.Description("静态纹理的索引，从1开始")]
        public System.Int32 GridIndex
        {
            // The script side counts from zero, so the getter adds one and the setter subtracts
            // one; a shown index of 3 is stored as 2.
            get { return (int)mLuaObject.getGridIndex() + 1; }
            set { mLuaObject.setGridIndex(value - 1); }
        }

        /// <summary>
        /// 动画类型
        /// </summary>
        [System.ComponentModel.Category("TextureAnimationAffector")]
        [System.ComponentModel.Description("动画类型")]
        public EnumTextureAnimationType TextureAnimationType
        {
            // Converts through int, so the enum values must match the script side's integer codes.
            get { return (EnumTextureAnimationType)mLuaObject.getTextureAnimationType(); }
            set { mLuaObject.setTextureAnimationType((int)value); }
        }
        #endregion

    }
}
