/*
 * Exposes a rotation particle affector that lives on the Lua side as editable properties, which a
 * property grid shows under the RotationAffector category. Each property forwards straight to a
 * getter or setter on mLuaObject, so nothing is cached here and edits reach the Lua object at
 * once. mLuaObject is assigned either by the wrapping constructor or by CreateLuaObject.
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
    [DefaultProperty("RotationAffector")]
    class RotationAffector : ParticleAffector
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public RotationAffector()
            :base()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="luaObject"></param>
        public RotationAffector(Object luaObject)
            : base()
        {
            // Wraps an existing Lua affector instead of creating one, so later property edits act
            // on that same object.
            mLuaObject = luaObject;
        }

        ~RotationAffector()
        {
        }

        /// <summary>
        /// 创建Lua对象
        /// </summary>
        public override void CreateLuaObject()
        {
            // Overwrites any object held before with a new one from the Lua factory reached
            // through the editor's global singleton.
            mLuaObject = EditorGlobal.Singleton.global.cc.RotationAffector.create();
        }

        /// <summary>
        /// 旋转速度范围起始
        /// </summary>
        [Description("RotationSpeedRangeStart")]
        [Category("RotationAffector")]
        public int RotationSpeedRangeStart
        {
            // The getter's result is cast to int, so if it comes back as a double such as 2.7, the
            // cast truncates it to 2.
            get { return (int)mLuaObject.getRotationSpeedRangeStart(); }
            set { mLuaObject.setRotationSpeedRangeStart(value); }
        }
        /// <summary>
        /// 旋转速度范围终止
        /// </summary>
        [Description("RotationSpeedRangeEnd")]
        [Category("RotationAffector")]
        public int RotationSpeedRangeEnd
        {
            get { return (int)mLuaObject.getRotationSpeedRangeEnd(); }
            set { mLuaObject.setRotationSpeedRangeEnd(value); }
        }
        /// <summary>
        /// 旋转范围起始
        /// </summary>
        [Description("RotationRangeStart")]
        [Category("RotationAffector")]
        public int RotationRangeStart
        {
            get { return (int)mLuaObject.getRotationRangeStart(); }
            set { mLuaObject.setRotationRangeStart(value); }
        }
        /// <summary>
        /// 旋转范围终止
        /// </summary>
        [Description("RotationRangeEnd")]
        [Category("RotationAffector")]
        public int RotationRangeEnd
        {
            get { return (int)mLuaObject.getRotationRangeEnd(); }
            set { mLuaObject.setRotationRangeEnd(value); }
        }
    }
}
