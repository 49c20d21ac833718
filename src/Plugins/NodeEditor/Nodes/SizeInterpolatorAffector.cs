/*
 * Exposes a Lua-side size interpolator affector as an editable node in a property grid without
 * keeping any values itself. Every property getter and setter forwards to the Lua object held in
 * mLuaObject. Points are converted between PointF and the Lua point form through
 * EditorGlobal.Singleton. An instance either wraps an existing Lua object passed to its
 * constructor or gets a new one from CreateLuaObject, and one of these must happen before any
 * property is read or written.
 */
using System.ComponentModel;
using System.Drawing;
namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("SizeInterpolatorAffector")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    class SizeInterpolatorAffector : ParticleAffector
    {
        public SizeInterpolatorAffector() : base() {}
        /// <summary>
        /// Runs the parameterless constructor first, then adopts the given Lua object instead of
        /// creating a new one.
        /// </summary>
        public SizeInterpolatorAffector(object luaObject) : this ()
        {
            mLuaObject = luaObject;
        }

        ~SizeInterpolatorAffector()
        {

        }
        public override void CreateLuaObject()
        {
            // Replaces any Lua object already held, so later property reads and writes reach the
            // new affector.
            mLuaObject = EditorGlobal.Singleton.global.cc.SizeInterpolatorAffector.create();
        }
        [TypeConverter(typeof(PointFConverter))]
        [Category("SizeInterpolatorAffector"), Description("大小1")]
        public PointF Size_1
        {
            // Each get reads the Lua object afresh, so the grid shows the current Lua state rather
            // than a cached copy.
            get { return EditorGlobal.Singleton.toPointF(mLuaObject.getSize1()); }
            set { mLuaObject.setSize1(EditorGlobal.Singleton.toCCPointF(value)); }
        }
        [TypeConverter(typeof(PointFConverter))]
        [Category("SizeInterpolatorAffector"), Description("大小2")]
        public PointF Size_2
        {
            get { return EditorGlobal.Singleton.toPointF(mLuaObject.getSize2()); }
            set { mLuaObject.setSize2(EditorGlobal.Singleton.toCCPointF(value)); }
        }
        [TypeConverter(typeof(PointFConverter))]
        [Category("SizeInterpolatorAffector"), Description("大小3")]
        public PointF Size_3
        {
            get { return EditorGlobal.Singleton.toPointF(mLuaObject.getSize3()); }
            set { mLuaObject.setSize3(EditorGlobal.Singleton.toCCPointF(value)); }
        }
        [Category("SizeInterpolatorAffector"), Description("Size_2所在的时间位置（取值范围0~1）")]
        public float Mid
        {
            // The cast narrows whatever numeric value the Lua getter returns to float for the
            // grid.
            get { return (float)mLuaObject.getMid(); }
            set { mLuaObject.setMid(value); }
        }
        [Category("SizeInterpolatorAffector"), Description("插值时间与粒子生命周期的比例（取值范围0~1）")]
        public float InterTimeRate
        {
            get { return (float)mLuaObject.getInterTimeRate(); }
            set { mLuaObject.setInterTimeRate(value); }
        }
        [Category("SizeInterpolatorAffector"), Description("大小是否随机：如果随机则粒子的大小从Size_1和Size_1之间随机取值")]
        public bool UseRandSize
        {
            get { return mLuaObject.isRandSizeFlag(); }
            set { mLuaObject.setRandSizeFlag(value); }
        }
        
    }
}
