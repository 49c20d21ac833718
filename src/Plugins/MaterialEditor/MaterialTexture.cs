/*
 * Exposes a property-grid toggle that attaches or detaches a texture sampler on a material object
 * and keeps a matching define in step through MaterialCore.Singleton. Enabling sets the sampler
 * from the inherited texture name, mip, wrap and linear fields, then adds the define; disabling
 * removes both.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace Editor.Plugins.MaterialEditor
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DefaultProperty("EmissiveTexture")]
    public class MaterialTexture : TextureSampler
    {
        protected bool mActive = false;

        [Category("EmissiveTexture"), Description("是否启用自发光纹理效果")]
        public bool Active
        {
            get
            {
                // A sampler plus a define already present in the material forces mActive to true;
                // the getter never sets it back to false.
                if (getSampler() != null && MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial, getDefineString()))
                {
                    mActive = true;
                }

                return mActive;
            }

            set
            {
                // This must be stored first, because canCreateSampler reads mActive.
                mActive = value;
                if (value)
                {
                    // This is skipped when the texture name is empty, so nothing is attached and
                    // no define is added.
                    if (canCreateSampler())
                    {
                        var sampler = mLuaMaterial.getParameter(mSamplerName).setSamplerValue(mTextureName, mMipMap);

                        if (sampler != null)
                        {
                            sampler.setWrapMode(mWrapS, mWrapT);
                            sampler.setLinearMode(mLinear);
                        }

                        MaterialCore.Singleton.setDefineInMaterial(getDefineString(), "", mLuaMaterial);
                    }
                }
                else
                {
                    mLuaMaterial.removeParameter(mSamplerName);
                    MaterialCore.Singleton.removeDefineInMaterial(getDefineString(), mLuaMaterial);
                }
            }
        }

        public MaterialTexture(object material, string sampler, string defineString)
        {
            mLuaMaterial = material;
            mSamplerName = sampler;
            mDefineString = defineString;
        }

        protected override bool canCreateSampler()
        {
            return mActive && mTextureName.Length > 0;
        }
    }
}
