/*
 * Exposes a material's alpha-modulation setting as expandable property-grid entries, working on a
 * dynamically typed material object. Active adds or removes the "MODULATE_ALPHA" define through
 * MaterialCore.Singleton together with the u_modulateAlpha float parameter. Transparent holds a
 * 0–255 value that is stored on the material as a 0–1 float. mTransparent caches that value while
 * the parameter is absent, so a value chosen while inactive is applied when Active is next set
 * true.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;


namespace Editor.Plugins.MaterialEditor
{
    /// <summary>
    /// 半透明效果
    /// </summary>
    [DefaultProperty("TransparentEffect")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TransparentEffect : MaterialEffect
    {
        private dynamic mLuaMaterial;
        /// <summary>
        /// Cached 0–255 value, read back only while the material has no u_modulateAlpha parameter.
        /// </summary>
        private int mTransparent = 128;

        public TransparentEffect(object material)
        {
            this.mLuaMaterial = material;
        }

        [Browsable(false)]
        public object LuaMaterial
        {
            get
            {
                return mLuaMaterial;
            }
        }

        /// <summary>
        /// 是否启用半透明效果， 此效果需要在alpha混合模式下才有效
        /// </summary>
        [Description("是否启用半透明效果，此效果需要在alpha混合模式下才有效")]
        [Category("TransparentEffect")]
        public bool Active
        {
            set 
            { 
                if(value)
                {
                    MaterialCore.Singleton.setDefineInMaterial("MODULATE_ALPHA", "", mLuaMaterial);

                    // Float division maps 0–255 onto 0–1, for example 128 / 255f ≈ 0.502.
                    float alpha = mTransparent / 255f;
                    mLuaMaterial.getParameter("u_modulateAlpha").setFloat(alpha);
                }
                else
                {
                    MaterialCore.Singleton.removeDefineInMaterial("MODULATE_ALPHA", mLuaMaterial);
                    // Once the parameter is removed, the Transparent getter falls back to the
                    // cached mTransparent.
                    mLuaMaterial.removeParameter("u_modulateAlpha");
                }

                // Runs after both enabling and disabling.
                MaterialCore.Singleton.refreshAnimationEditor();
            }

            get
            {
                // Active state is read from the material's define, not from any stored flag.
                return MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial, "MODULATE_ALPHA");
            }
        }

        /// <summary>
        /// transparent值,范围[0, 255]
        /// </summary>
        [MaterialParameterName("u_modulateAlpha", MaterialParameterType.FLOAT)]
        [Description("透明度的值，此效果需要在alpha混合模式下才有效")]
        [Category("TransparentEffect")]
        public int Transparent
        {
            get 
            {
                if(mLuaMaterial.hasParameter("u_modulateAlpha"))
                {
                    // Rounded, so the value set reads back as set (128 is stored as about 0.502);
                    // the parameter, when present, always overrides the cached field.
                    mTransparent = (int)System.Math.Round(mLuaMaterial.getParameter("u_modulateAlpha").getFloat() * 255);
                }

                return mTransparent; 
            }

            set 
            { 
                mTransparent = value;

                // The parameter is only updated here, never created, so while inactive only the
                // cache changes.
                if(mLuaMaterial.hasParameter("u_modulateAlpha"))
                {
                    float alpha = mTransparent / 255f;
                    mLuaMaterial.getParameter("u_modulateAlpha").setFloat(alpha);
                }
            }
        }
    }
}
