/*
 * Exposes one scripted material's blend settings to a property grid: the constructor wraps the
 * same dynamic material in four effect editors, and BlendMode reads and writes the material's
 * state block directly.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Editor.Plugins.MaterialEditor
{    
    /// <summary>
    /// ExpandableObjectConverter lets the grid unfold this object and its effect properties in
    /// place.
    /// </summary>
    [DefaultProperty("BlendMaterial"),TypeConverter(typeof(ExpandableObjectConverter))]
    public class BlendMaterial
    {   
        public dynamic mLuaMaterial;
        // Constructor
        public BlendMaterial(object material)
        {
            // The material is stored first, and all four wrappers receive this same object, so
            // edits through any of them change one material.
            mLuaMaterial = material;
            mModulateColor = new ModulateColor(mLuaMaterial);
            mAdditiveColor = new AdditiveColor(mLuaMaterial);
            mBlendColor = new BlendColor(mLuaMaterial);
            mTransparentEffect = new TransparentEffect(mLuaMaterial);
        }

        [Category("BlendMaterial"),                
        Description("颜色变暗效果")]
        public ModulateColor ModulateColor
        {
            get { return mModulateColor; }
            set { mModulateColor = value; }
        }

        [Category("BlendMaterial"),
        Description("颜色变亮效果")]
        public AdditiveColor AdditiveColor
        {
            get { return mAdditiveColor; }
            set { mAdditiveColor = value; }
        }

        [Category("ModelMaterial"),
        Description("颜色混合效果")]
        public BlendColor BlendColor
        {
            get { return mBlendColor; }
            set { mBlendColor = value; }
        }

        [Category("Material"),
        Description("TransparentEffect:半透明效果,此效果需要在alpha混合模式下才有效")]
        public TransparentEffect Transparent
        {
            get { return mTransparentEffect; }
            set { mTransparentEffect = value; }
        }

        [Category("Material"),
        Description("和场景的混合方式，必须把OverrideBlendMode选项打开才有效")]
        public BlendMode BlendMode
        {
            get {
                // Nothing is cached: each read fetches the integer mode from the state block and
                // casts it to the enum.
                return (BlendMode) mLuaMaterial.getStateBlock().getBlendMode();
            }
            set
            {
                // Writes go straight back as the enum's integer value.
                mLuaMaterial.getStateBlock().setBlendMode((int)value);
            }
        }

        private ModulateColor mModulateColor;
        private AdditiveColor mAdditiveColor;
        private BlendColor mBlendColor;
        protected TransparentEffect mTransparentEffect;
    }
}
