/*
 * Exposes a material's blend-color option as an expandable property-grid object that works on a
 * dynamic material handle. Active reads and toggles the BLEND_COLOR define through MaterialCore,
 * writes u_blendColor from the cached color or removes that parameter, then refreshes the
 * animation editor. ColorBlend keeps a cached color and writes it to the material only while
 * u_blendColor exists, so a color set while inactive takes effect the next time Active is set
 * true.
 */
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

using Editor.EditorCore;

namespace Editor.Plugins.MaterialEditor
{
    [DefaultProperty("BlendColor")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BlendColor : MaterialEffect
    {
        /// <summary>
        /// Cached color, green until the getter reads the material's value or the setter assigns
        /// one.
        /// </summary>
        private Color mBlendColor = Color.Green;
        
        private dynamic mLuaMaterial;

        public BlendColor(object material)
        {
            mLuaMaterial = material;
        }

        [Browsable(false)]
        public object LuaMaterial
        {
            get { return mLuaMaterial; }
        }

        [Category("BlendColor")]
        [Description("是否启用颜色混合模式")]
        public bool Active
        {
            get
            {
                return MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial, "BLEND_COLOR");
            }
            set
            {
                if (value)
                {
                    MaterialCore.Singleton.setDefineInMaterial("BLEND_COLOR", "", mLuaMaterial);
                    mLuaMaterial.setVector4(mLuaMaterial.getParameter("u_blendColor"), EditorGlobal.Singleton.colorToVector4(mBlendColor));
                }
                else
                {
                    MaterialCore.Singleton.removeDefineInMaterial("BLEND_COLOR", mLuaMaterial);
                    // Once the parameter is gone, ColorBlend returns the last cached color instead
                    // of reading the material.
                    mLuaMaterial.removeParameter("u_blendColor");
                }

                MaterialCore.Singleton.refreshAnimationEditor();
            }
        }

        [Description("颜色值")]
        [TypeConverter(typeof(HexColorConverter))]
        [Category("BlendColor")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        [MaterialParameterName("u_blendColor", MaterialParameterType.VECTOR4)]
        public Color ColorBlend
        {
            get 
            {
                if (mLuaMaterial.hasParameter("u_blendColor"))
                {
                    // Reading refreshes the cache from the material, so later writes and
                    // re-activation start from the material's current value.
                    mBlendColor = EditorGlobal.Singleton.vec4ToColor(mLuaMaterial.getParameter("u_blendColor").getVector4());
                }
                return mBlendColor;
            }
            set
            {
                // The cache is updated even when the parameter is absent, so the value is kept for
                // Active to apply later.
                mBlendColor = value;
                if (mLuaMaterial.hasParameter("u_blendColor"))
                {
                    mLuaMaterial.setVector4(mLuaMaterial.getParameter("u_blendColor"), EditorGlobal.Singleton.colorToVector4(mBlendColor));
                }
            }
        }
    }
}
