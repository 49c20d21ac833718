/*
 * Exposes a billboard particle renderer's settings as editable properties by forwarding every get
 * and set to a Lua-side object held as a dynamic reference. Enum values cross the boundary as
 * integers, and vectors pass through conversion helpers on the EditorGlobal singleton. Reads
 * always query the Lua object, so the editor shows its current state rather than a cached copy.
 */
using System.ComponentModel;
using Editor.EditorCore;
using Editor.Plugins.MaterialEditor;

namespace Editor.Plugins.NodeEditor.Nodes
{
    /// <summary>
    /// ExpandableObjectConverter makes a property grid show this renderer as a nested entry whose
    /// properties can be expanded and edited.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    class BillboardParticleRenderer:ParticleRenderer
    {
        /// <summary>
        /// Because the field is dynamic, method names are resolved at runtime, so a method the Lua
        /// object lacks fails only when that property is read or written.
        /// </summary>
        private dynamic mLuaObject = null;
        /// <summary>
        /// The base class receives the same object, while this class keeps its own dynamic
        /// reference for the calls below.
        /// </summary>
        public BillboardParticleRenderer(object luaObject) : base(luaObject)
        {
            mLuaObject = luaObject;
        }
        /// <summary>
        /// 获取当前绑定的lua对象
        /// </summary>
        public object getLuaObject()
        {
            return mLuaObject;
        }
        [Category("BillboardParticleRenderer")]
        [Description("这实际上是'公告板'粒子渲染器（默认）的一个属性，同时也是通过在系统声明中直接声明的方法给粒子渲染器传递属性的一个示例。使用默认渲染器的粒子被用公告板进行渲染，即由2个旋转到面向指定方向的三角形组成的矩形构成的平面。但是，定向一个公告板有不止一种方法。传统方法是公告板直接面对摄像机：这也是默认的方法。但是，这种安排只是对于表现像光晕一样的模糊的球状物看上去还算可以。对于更多的诸如激光射线这样的线性效果，事实上你想要粒子有其自己的方向")]
        public BillboardType BillboardType
        {
            get
            {
                // The Lua side returns an integer; an integer with no matching enum member still
                // casts without error and appears as a bare number.
                return (BillboardType)mLuaObject.getBillboardType();
            }
            set
            {
                mLuaObject.setBillboardType((int)value);
            }
        }
        [Category("BillboardParticleRenderer")]
        [Description("指定所有公告板粒子的起始点，控制公告板粒子的出现位置")]
        public BillboardOrigin BillboardOrigin
        {
            set
            {
                mLuaObject.setBillboardOrigin((int)value);
            }
            get
            {
                return (BillboardOrigin)mLuaObject.getBillboardOrigin();
            }
        }
        [Category("BillboardParticleRenderer")]
        [Description("材质信息")]
        public SpriteMaterial Material
        {
            set
            {

            }
            get
            {
                // Each read builds a new wrapper around the Lua material, so two reads give
                // distinct wrapper instances.
                return new SpriteMaterial(mLuaObject.getMaterial());
            }
        }
        [Category("BillboardParticleRenderer")]
        [Description("如果billboard_type被设置为oriented_common或者perpendicular_common才起效，这个向量是用于定位系统中所有粒子的共用向量")]
        public Vector3 CommonDirection
        {
            set
            {
                // The editor's Vector3 is converted to the engine's vector type before the call,
                // and the getter converts back the other way.
                mLuaObject.setCommonDirection(EditorGlobal.Singleton.toCCVector3(value));
            }
            get
            {
                return EditorGlobal.Singleton.toVector3(mLuaObject.getCommonDirection());
            }
        }
        [Category("BillboardParticleRenderer")]
        [Description("如果billboard_type被设置为perpendicular_self或者perpendicular_common才起效，这个向量是用于定位系统中所有粒子的共用向上向量")]
        public Vector3 CommonUpVector
        {
            set
            {
                mLuaObject.setCommonUpVector(EditorGlobal.Singleton.toCCVector3(value));
            }
            get
            {
                return EditorGlobal.Singleton.toVector3(mLuaObject.getCommonUpVector());
            }
        }
        [Category("BillboardParticleRenderer")]
        [Description("设置与否关系到公告板区域将使用一个有些慢但更精确的计算使公告板面向摄像机。默认使用摄像机方向，这样更快，但同时意味着，当你旋转摄像机时，公告板不会保持相同的方向。'accurate_facing true'选项基于从每一个公告板到摄像机的向量进行计算，即意味着即使摄像机旋转方向也是一致的")]
        public bool AccurateFacing
        {
            set
            {
                mLuaObject.setUseAccurateFacing(value);
            }
            get
            {
                // The dynamic result is converted to bool at runtime, so a non-boolean return
                // throws when this property is read.
                return mLuaObject.getUseAccurateFacing();
            }
        }
        [Category("BillboardParticleRenderer")]
        [Description("粒子旋转类型：旋转纹理或者旋转顶点")]
        public RotationType BillboardRotationType
        {
            set
            {
                mLuaObject.setBillboardRotationType((int)value);
            }
            get
            {
                return (RotationType)mLuaObject.getBillboardRotationType();
            }
        }
    }
}
