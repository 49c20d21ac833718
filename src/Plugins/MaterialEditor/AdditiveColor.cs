/*
 * Exposes a material's additive-color effect as an expandable property-grid object. Active
 * switches the ADDITIVE_COLOR define and the u_additiveColor parameter on or off together on the
 * wrapped dynamic material. ColorAdditive reads or writes that parameter and keeps a local copy,
 * which seeds the parameter whenever the effect is switched on.
 */
using System.ComponentModel;
using System.Drawing;
using Editor.EditorCore;

namespace Editor.Plugins.MaterialEditor
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DefaultProperty("AdditiveColor")]
    public class AdditiveColor : MaterialEffect
    {
        dynamic mLuaMaterial = null;
        /// <summary>
        /// Green is used until a color is set or read back from an existing parameter.
        /// </summary>
        Color mAdditiveColor = Color.Green;
        public AdditiveColor(object material)
        {
            mLuaMaterial = material;
        }
        [Browsable(false)]
        public object LuaMaterial
        {
            get { return mLuaMaterial; }
        }
        [Category("AdditiveColor")]
        [Description("是否启用颜色相加模式或者变亮效果")]
        public bool Active
        {
            get
            {
                // Active reports only the define, not whether the parameter exists.
                return MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial, "ADDITIVE_COLOR");
            }
            set
            {
                if (value)
                {
                    MaterialCore.Singleton.setDefineInMaterial("ADDITIVE_COLOR", "", mLuaMaterial);
                    // The cached color becomes the parameter's initial value.
                    mLuaMaterial.getParameter("u_additiveColor").setVector3(EditorGlobal.Singleton.colorToVector3(mAdditiveColor));
                }
                else
                {
                    MaterialCore.Singleton.removeDefineInMaterial("ADDITIVE_COLOR", mLuaMaterial);
                    // With the parameter gone, the ColorAdditive getter falls back to the cached
                    // color.
                    mLuaMaterial.removeParameter("u_additiveColor");
                }
                // Runs after both branches.
                MaterialCore.Singleton.refreshAnimationEditor();
            }
        }

        #region 属性

        [Category("AdditiveColor")]
        [Description("颜色值")]
        [TypeConverter(typeof(System.Drawing.HexColorConverter))]
        [Editor(typeof(Editor.EditorCore.CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [MaterialParameterName("u_additiveColor", MaterialParameterType.VECTOR3)]
        public Color ColorAdditive
        {
            get
            {
                if (mLuaMaterial.hasParameter("u_additiveColor"))
                {
                    // Reading refreshes the cache, so a later reactivation restores the material's
                    // last value.
                    mAdditiveColor = EditorGlobal.Singleton.vec3ToColor(mLuaMaterial.getParameter("u_additiveColor").getVector3());
                }
                return mAdditiveColor;
            }
            set
            {
                mAdditiveColor = value;
                // While inactive, only the cache changes and it is applied on the next activation.
                if (mLuaMaterial.hasParameter("u_additiveColor"))
                {
                    mLuaMaterial.getParameter("u_additiveColor").setVector3(EditorGlobal.Singleton.colorToVector3(mAdditiveColor));
                }
            }
        }
        #endregion

    }
}
