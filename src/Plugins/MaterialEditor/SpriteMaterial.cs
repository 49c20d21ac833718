/*
 * Wraps a script-side material object so an editor property grid can show and change its sprite
 * settings. The constructor stores the object and builds nine effect wrappers, each handed that
 * same object. Every wrapper is then exposed as a grid property with a category and a description,
 * and is kept in a backing field.
 */
using System.ComponentModel;
using System.Drawing.Design;


namespace Editor.Plugins.MaterialEditor
{
  /// <summary>
  /// ExpandableObjectConverter lets a property grid show this material as an expandable node. The
  /// Category and Description attributes on each property set its group and help text in the grid.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  [DefaultProperty("SpriteMaterial")]
  public class SpriteMaterial : Material
  {
    public SpriteMaterial(object material)
    {
      // This must be assigned first, because every wrapper below receives this field; otherwise
      // they would get whatever it held before.
      mLuaMaterial = material;
      // The sampler is bound by the name "u_texture", and its third argument is passed empty.
      mDiffuseTexture = new TextureSampler(mLuaMaterial, "u_texture", "");
      mAlphaRejector = new AlphaRejector(mLuaMaterial);
      mDepthOffset = new DepthOffset(mLuaMaterial);
      mModulateColor = new ModulateColor(mLuaMaterial);
      mAdditiveColor = new AdditiveColor(mLuaMaterial);
      mBlendColor = new BlendColor(mLuaMaterial);
      mTransparentEffect = new TransparentEffect(mLuaMaterial);
      mTexCoordScale = new TexCoordScale(mLuaMaterial);
      mTexCoordScroll = new TexCoordScroll(mLuaMaterial);
    }

    #region 所有编辑属性
    
    /// <summary>
    /// Each setter below stores the given wrapper with no check, so a null or a wrapper built on
    /// another material object is kept as given.
    /// </summary>
    [Description("diffuseTexture:漫反射纹理的相关设置")]
    [Category("Material")]
    public TextureSampler DiffuseTexture
    {
      get
      {
        return mDiffuseTexture;
      }
      set
      {
        mDiffuseTexture = value;
      }
    }

    [Category("SpriteMaterial")]
    [Description("模型alpha测试")]
    public AlphaRejector AlphaReject
    {
      get
      {
        return mAlphaRejector;
      }
      set
      {
        mAlphaRejector = value;
      }
    }

    [Description("颜色变暗效果")]
    [Category("SpriteMaterial")]
    public ModulateColor ModulateColor
    {
      get
      {
        return mModulateColor;
      }
      set
      {
        mModulateColor = value;
      }
    }

    [Category("SpriteMaterial")]
    [Description("颜色变亮效果")]
    public AdditiveColor AdditiveColor
    {
      get
      {
        return mAdditiveColor;
      }
      set
      {
        mAdditiveColor = value;
      }
    }

    [Category("ModelMaterial")]
    [Description("颜色混合效果")]
    public BlendColor BlendColor
    {
      get
      {
        return mBlendColor;
      }
      set
      {
        mBlendColor = value;
      }
    }

    [Category("SpriteMaterial")]
    [Description("模型的深度偏移")]
    public DepthOffset ZDepthOffset
    {
      get
      {
        return mDepthOffset;
      }
      set
      {
        mDepthOffset = value;
      }
    }

    [Category("Material")]
    [Description("TransparentEffect:半透明效果,此效果需要在alpha混合模式下才有效")]
    public TransparentEffect Transparent
    {
      get
      {
        return mTransparentEffect;
      }
      set
      {
        mTransparentEffect = value;
      }
    }

    [Description("纹理坐标缩放效果")]
    [Category("Material")]
    public TexCoordScale UVScale
    {
      get
      {
        return mTexCoordScale;
      }
      set
      {
        mTexCoordScale = value;
      }
    }

    [Description("纹理坐标滚动效果")]
    [Category("Material")]
    public TexCoordScroll UVScroll
    {
      get
      {
        return mTexCoordScroll;
      }
      set
      {
        mTexCoordScroll = value;
      }
    }
    #endregion

    #region 所有的数据成员

    /// <summary>
    /// The protected fields can be reached directly by subclasses. The private ones can be changed
    /// only through the properties above.
    /// </summary>
    protected TextureSampler mDiffuseTexture;
    private AlphaRejector mAlphaRejector;
    private DepthOffset mDepthOffset;
    private ModulateColor mModulateColor;
    private AdditiveColor mAdditiveColor;
    private BlendColor mBlendColor;
    protected TransparentEffect mTransparentEffect;
    protected TexCoordScale mTexCoordScale;
    protected TexCoordScroll mTexCoordScroll;

    #endregion
  }
}
