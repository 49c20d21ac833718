/*
 * Exposes one sampler parameter of a Lua-side material as editable property-grid properties. Each
 * getter asks the material for the sampler named by mSamplerName and, if one exists, refreshes the
 * cached field from it; otherwise it returns the cached field. Each setter stores the cached field
 * first and then pushes the value to the sampler if it exists. Wrap, filter and mipmap choices
 * made before a texture is assigned are therefore kept locally and applied when the Texture setter
 * creates the sampler.
 */
using System.ComponentModel;

namespace Editor.Plugins.MaterialEditor
{
    // 寻址模式枚举
    public enum TextureWrap
    {
        /// <summary>
        /// Values cross to the sampler as integers, so their order matters: REPEAT is 0 and
        /// MIRRORED_NEAREST is 5.
        /// </summary>
        REPEAT,
        CLAMP,
        MIRRORED_REPEAT,
        REPEAT_NEAREST,
        CLAMP_NEAREST,
        MIRRORED_NEAREST,
    };

    /// <summary>
    /// Lets a property grid expand this object to show its own properties.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DefaultPropertyAttribute("MaterialTexture")]
    public class TextureSampler : MaterialEffect
    {
        // Lua 共享指针
        public dynamic mLuaMaterial;
        // 纹理采样器名
        protected string mSamplerName;
        // 采样器定义名：用于标识使用该采样器的语法
        protected string mDefineString;
        // 纹理资源名
        protected string mTextureName = "";
        // 是否使用MipMap
        protected bool mMipMap;
        // 水平寻址方式
        protected TextureWrap mWrapS = TextureWrap.REPEAT;
        // 垂直寻址方式
        protected TextureWrap mWrapT = TextureWrap.REPEAT;
        // 纹理放大缩小时是否使用线性插值
        protected bool mLinear = true;


        /// <summary>
        /// Leaves the material, sampler name and define unset; the sampler-backed properties rely
        /// on the values set by the other constructor.
        /// </summary>
        public TextureSampler()
        {

        }
        // 构造函数
        public TextureSampler(dynamic material, string samplerName, string defineName)
        {
            mLuaMaterial = material;
            mSamplerName = samplerName;
            mDefineString = defineName;
        }

        /// <summary>
        /// Hidden from the property grid, so only the texture settings are shown for editing.
        /// </summary>
        [Browsable(false)]
        public dynamic LuaMaterial
        {
            get { 
                return mLuaMaterial;
            }
        }

        // 可否创建纹理采样器对象
        protected virtual bool canCreateSampler()
        {
            // The default texture name is "", so no sampler is created until a non-empty name is
            // set; derived classes may override this.
            return mTextureName.Length > 0;
        }

        // 返回关联该采样器的宏的字符串
        protected string getDefineString()
        {
            return mDefineString;
        }

        // 纹理采样器管理类
        protected dynamic getSampler()
        {
            // A null result means no sampler exists yet, and callers then fall back to their
            // cached fields.
            if (mLuaMaterial.hasParameter(mSamplerName))
                return mLuaMaterial.getParameter(mSamplerName).getSampler();
            else
                return null;
        }

        // 是否使用MipMap
        [DescriptionAttribute("纹理资源路径"), CategoryAttribute("MaterialTexture")]
        public bool MipMap
        {
            get 
            {
                // Reads the live sampler so the grid shows the material's current state rather
                // than a stale cache.
                dynamic sampler = getSampler();
                if (sampler != null)
                    mMipMap = sampler.getMipmap();
                return mMipMap;
            }
            set 
            { 
                // Stored first because, without a sampler, this value is only used later when
                // Texture creates one.
                mMipMap = value;
                dynamic sampler = getSampler();
                if(sampler != null)
                    sampler.setMipmap(mMipMap);
            }
        }

        // 纹理资源路径
        [DescriptionAttribute("纹理资源路径")]
        [EditorAttribute(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [UIFilenameEditor.FileDialogFilterAttribute("图片文件(*.png;*.jpg)|*.png;*.jpg|*.*|*.*")]
        [CategoryAttribute("MaterialTexture")]
        public string Texture
        {
            get {
                dynamic sampler = getSampler();
                if (sampler != null)
                    mTextureName = sampler.getTextureName();
                return mTextureName; 
            }
            set { 
                // Cached even when no sampler can be created, so canCreateSampler sees the new
                // name.
                mTextureName = value;
                dynamic sampler = getSampler();

                // 纹理采样器已创建，则更新采样器纹理，否则创建采样器对象
                if(sampler != null)
                    sampler.setTextureName(value);
                else if(canCreateSampler())
                {
                    // For example, after MipMap = true and then Texture = "a.png", the sampler is
                    // created here with mipmapping already on.
                    sampler = mLuaMaterial.getParameter(mSamplerName).setSamplerValue(mTextureName, mMipMap);
                    if(sampler != null)
                    {
                        // Applies the wrap and filter choices cached before the sampler existed.
                        sampler.setWrapMode(mWrapS, mWrapT);
                        sampler.setLinearMode(mLinear);
                    }
                    // Sets this sampler's define with an empty value on the material, only when
                    // the sampler is first created.
                    MaterialCore.Singleton.setDefineInMaterial(getDefineString(), "", mLuaMaterial);
                }
            }
        }

        // 纹理水平寻址方式
        [DescriptionAttribute("纹理水平寻址方式"), CategoryAttribute("MaterialTexture")]
        public TextureWrap WrapS
        {
            get {
                dynamic sampler = getSampler();
                if (sampler != null)
                    mWrapS = (TextureWrap)sampler.getWrapSMode();
                return mWrapS; 
            }
            set { 
                mWrapS = value;

                dynamic sampler = getSampler();
                if(sampler != null)
                    sampler.setWrapSMode((int)mWrapS);
            }
        }

        // 纹理垂直寻址方式
        [DescriptionAttribute("纹理垂直寻址方式"), CategoryAttribute("MaterialTexture")]
        public TextureWrap WrapT
        {
            get {
                dynamic sampler = getSampler();
                if (sampler != null)
                    mWrapT = (TextureWrap)sampler.getWrapTMode();
                return mWrapT;
            }
            set { 
                mWrapT = value;
                dynamic sampler = getSampler();
                if(sampler != null)
                    sampler.setWrapTMode((int)mWrapT);
            }
        }

        // 纹理放大缩小时是否使用线性插值过滤方式
        [DescriptionAttribute("纹理放大缩小时是否使用线性插值过滤方式"), CategoryAttribute("MaterialTexture")]
        public bool Linear
        {
            get {
                dynamic sampler = getSampler();
                if (sampler != null)
                    mLinear = sampler.isLinearMode();
                return mLinear; 
            }
            set 
            { 
                // As with the other setters, the cache keeps this for later sampler creation.
                mLinear = value;
                dynamic sampler = getSampler();
                if(sampler != null)
                    sampler.setLinearMode(mLinear);
            }
        }

    }
}
