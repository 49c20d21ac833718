/**
 *  颜色相乘处理模块
 */
using Editor.EditorCore;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
namespace Editor.Plugins.MaterialEditor
{
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)), DefaultProperty("ModulateColor")]
    public class ModulateColor : MaterialEffect
    {
        /** lua材质对象 */
        private dynamic mLuaMaterial;
        /** 相乘颜色值 */
        private System.Drawing.Color mModulateColor = System.Drawing.Color.Green;
        /**
         * 构造函数
         */
        public ModulateColor(object material)
        {
            // Keeps the material handle for the life of this object; every property below reads
            // and writes through it rather than storing its own copy of the state.
            mLuaMaterial = material;
        }

        [Browsable(false)]
        /**
         * 返回lua材质对象
         */
        public object LuaMaterial
        {
            get
            {
                return mLuaMaterial;
            }
        }

        [Category("ModulateColor")]
        [Description("是否启用颜色相乘模式或者变暗效果")]
        /**
         * 是否启用颜色相乘效果
         */
        public bool Active
        {
            get
            {
                // Enabled state is not cached: it is true exactly when the MODULATE_COLOR define
                // is present on the material.
                return MaterialCore.Singleton.hasDefineInMaterial( mLuaMaterial , "MODULATE_COLOR");
            }
            set
            {
                if (value)
                {//启用效果
                    MaterialCore.Singleton.setDefineInMaterial( "MODULATE_COLOR" , "" , mLuaMaterial);
                    // Pushes the cached color into u_modulateColor, so a color picked while the
                    // effect was off takes effect on enabling.
                    mLuaMaterial.setVector3( mLuaMaterial.getParameter("u_modulateColor") , EditorGlobal.Singleton.colorToVector3(mModulateColor));
                }
                else
                {//停用效果
                    MaterialCore.Singleton.removeDefineInMaterial("MODULATE_COLOR" , mLuaMaterial);
                    // Disabling drops both the define and the parameter; from then on
                    // ColorModulate only works on the cached field.
                    mLuaMaterial.removeParameter("u_modulateColor");
                }
                // Runs after either branch, whether the effect was turned on or off.
                MaterialCore.Singleton.refreshAnimationEditor();
            }
        }

        [Category("ModulateColor")]
        [Description("颜色值")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(System.Drawing.HexColorConverter))]
        [MaterialParameterName("u_modulateColor", MaterialParameterType.VECTOR3)]
        /**
         * 相乘颜色
         */
        public System.Drawing.Color ColorModulate
        {
            get
            {
                // When the parameter exists, the material's value wins and also refreshes the
                // cache; otherwise the last set value (initially green) is returned.
                if (mLuaMaterial.hasParameter("u_modulateColor"))
                {
                    mModulateColor = EditorGlobal.Singleton.vec3ToColor(mLuaMaterial.getVector3(mLuaMaterial.getParameter("u_modulateColor")));
                    return mModulateColor;
                }
                return mModulateColor;
            }
            set
            {
                mModulateColor = value;
                // The cache is always updated, but the material is written only while the
                // parameter exists, i.e. while the effect is active.
                if (mLuaMaterial.hasParameter("u_modulateColor"))
                {
                    mLuaMaterial.setVector3( mLuaMaterial.getParameter("u_modulateColor") , EditorGlobal.Singleton.colorToVector3(mModulateColor));
                }
            }
        }
    }
}
