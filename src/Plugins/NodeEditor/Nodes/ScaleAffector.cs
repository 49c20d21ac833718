/*
 * Exposes a scale particle affector on the Lua side as one editable Scale property in the
 * ScaleAffector category. Reads and writes go straight to mLuaObject, which the wrapping
 * constructor or CreateLuaObject assigns.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Nodes
{
    /// <summary>
    /// 粒子作用器
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DefaultProperty("ScaleAffector")]
    class ScaleAffector : ParticleAffector
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ScaleAffector()
            :base()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="luaObject"></param>
        public ScaleAffector(Object luaObject)
            : base()
        {
            mLuaObject = luaObject;
        }

        ~ScaleAffector()
        {
        }

        /// <summary>
        /// 创建Lua对象
        /// </summary>
        public override void CreateLuaObject()
        {
            // Replaces the held object with a fresh one from the Lua ScaleAffector factory.
            mLuaObject = EditorGlobal.Singleton.global.cc.ScaleAffector.create();
        }

        /// <summary>
        /// 缩放参数
        /// </summary>
        [Description("缩放参数")]
        [Category("ScaleAffector")]
        public float Scale
        {
            // Scale is stored on the Lua object through its adjust accessors, and the getter's
            // result is cast to float.
            get { return (float)mLuaObject.getAdjust(); }
            set { mLuaObject.setAdjust(value); }
        }
    }
}
