/*
 * Exposes a color-interpolation particle affector to the editor's property grid by wrapping a
 * scripting-side object held in mLuaObject. Each property getter and setter calls straight through
 * to that object, converting colors between System.Drawing.Color and the object's color type
 * through EditorGlobal helpers, so no values are cached here. mLuaObject must be set, by the
 * object constructor or by CreateLuaObject, before any property is read or written.
 */
using System.ComponentModel;
using Editor.EditorCore;
using System.Drawing.Design;


namespace Editor.Plugins.NodeEditor.Nodes
{
    /// <summary>
    /// 颜色插值影响器
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DefaultProperty("ColorInterpolatorAffector")]
    class ColorInterpolatorAffector : ParticleAffector
    {
        public ColorInterpolatorAffector()
        {

        }

        /// <summary>
        /// Wraps an affector object created elsewhere, so its existing settings show in the grid
        /// without creating a new one.
        /// </summary>
        public ColorInterpolatorAffector(object luaObject)
        {
            mLuaObject = luaObject;
        }

        ~ColorInterpolatorAffector()
        {

        }

        public override void CreateLuaObject()
        {
            // Replaces any object wrapped before with a new one; later property edits go only to
            // the new object.
            mLuaObject = EditorGlobal.Singleton.global.cc.ColorInterpolatorAffector.create();
        }


        /// <summary>
        /// Shows the color as hex text and opens CustomColorEditor for picking; Color2 and Color3
        /// follow the same pattern.
        /// </summary>
        [TypeConverter(typeof(System.Drawing.HexColorConverter))]
        [Category("ColorInterpolatorAffector")]
        [Description("颜色1")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        public System.Drawing.Color Color1
        {
            get { return EditorGlobal.Singleton.toColor(mLuaObject.getColor1()); }
            set { mLuaObject.setColor1(EditorGlobal.Singleton.toColor4F(value)); }
        }

        [TypeConverter(typeof(System.Drawing.HexColorConverter))]
        [Category("ColorInterpolatorAffector")]
        [Description("颜色2")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        public System.Drawing.Color Color2
        {
            get { return EditorGlobal.Singleton.toColor(mLuaObject.getColor2()); }
            set { mLuaObject.setColor2(EditorGlobal.Singleton.toColor4F(value)); }
        }

        [TypeConverter(typeof(System.Drawing.HexColorConverter))]
        [Category("ColorInterpolatorAffector")]
        [Description("颜色3")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        public System.Drawing.Color Color3
        {
            get { return EditorGlobal.Singleton.toColor(mLuaObject.getColor3()); }
            set { mLuaObject.setColor3(EditorGlobal.Singleton.toColor4F(value)); }
        }


        /// <summary>
        /// The value is passed through as given; this code does not enforce the 0 to 1 range in the
        /// description.
        /// </summary>
        [Category("ColorInterpolatorAffector")]
        [Description("颜色中间值所在的位置（取值范围0~1）")]
        public float Mid
        {
            get { return (float)mLuaObject.getMid(); }
            set { mLuaObject.setMid(value); }
        }


        /// <summary>
        /// Also passed through without range checks.
        /// </summary>
        [Category("ColorInterpolatorAffector")]
        [Description("插值时间占生命周期的比例（取值范围0~1）")]
        public float InterTimeRate
        {
            get { return (float)mLuaObject.getInterTimeRate(); }
            set { mLuaObject.setInterTimeRate(value); }
        }
    }
}
