/*
 * Wraps one Lua-side material object for editing in a property grid. The constructor hands that
 * same object to a set of wrappers, one per texture or effect. Each public property exposes one
 * wrapper under the ModelMaterial or Material category, with a description shown to the user. The
 * type converter lets an instance expand in the grid.
 */
using System;
using System.ComponentModel;
using Microsoft.CSharp.RuntimeBinder;


namespace Editor.Plugins.MaterialEditor
{
	/// <summary>
	/// ExpandableObjectConverter makes the grid show an instance as an expandable node when it
	/// appears as a property value.
	/// </summary>
	[DefaultProperty("ModelMaterial")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ModelMaterial : Material
	{
		/// <summary>
		/// The material is stored first because every wrapper below is built from it. The three
		/// MaterialTexture wrappers differ only in their two strings, so another texture slot takes
		/// one more line of that form plus a property.
		/// </summary>
		public ModelMaterial(Object material) 
		{
			mLuaMaterial = material;
			mOutLine = new OutLine(mLuaMaterial);
			// Diffuse uses TextureSampler rather than MaterialTexture, and it is the only entry
			// listed under the Material category.
			mDiffuseTexture = new TextureSampler(mLuaMaterial, "u_diffuseTexture", "");
			mEmissiveTexture = new MaterialTexture(mLuaMaterial, "u_emissiveTexture", "EMISSIVEMAP");
			mLightmapTexture = new MaterialTexture(mLuaMaterial, "u_lightmapTexture", "LIGHTMAP");
			mSpecularTexture = new MaterialTexture(mLuaMaterial, "u_specularTexture", "SPECULARMAP");
			mAlphaRejector = new AlphaRejector(mLuaMaterial);
			mDepthOffset = new DepthOffset(mLuaMaterial);
			mModulateColor = new ModulateColor(mLuaMaterial);
			mAdditiveColor = new AdditiveColor(mLuaMaterial);
			mBlendColor = new BlendColor(mLuaMaterial);
			mTransparentEffect = new TransparentEffect(mLuaMaterial);
			mTexCoordScale = new TexCoordScale(mLuaMaterial);
			mTexCoordScroll = new TexCoordScroll(mLuaMaterial);
			mTextureSplatting = new TextureSplatting(mLuaMaterial);
		}

		
		/// <summary>
		/// Field initializers run before the constructor body, so this null, like the one on
		/// mTexCoordScroll, is always overwritten by the constructor.
		/// </summary>
		private OutLine mOutLine = null;
		
		/// <summary>
		/// Description text appears in the grid's help pane, and Category groups the entries.
		/// </summary>
		[Description("diffuseTexture:漫反射纹理的相关设置")]
		[Category("Material")]
		public TextureSampler DiffuseTexture
		{
			get { return mDiffuseTexture; }
			// Setters only swap the reference and do not check that a replacement was built from
			// the same material.
			set { mDiffuseTexture = value; }
		}
		protected TextureSampler mDiffuseTexture;
		
		[Category("ModelMaterial")]
		[Description("模型的外描边效果")]
		public OutLine OutLineEffect
		{
			get { return mOutLine; }
			set { mOutLine = value; }
		}

		[Description("模型自发光纹理设置")]
		[Category("ModelMaterial")]
		public MaterialTexture EmissiveTexture
		{
			get { return mEmissiveTexture; }
			set { mEmissiveTexture = value; }
		}
		private MaterialTexture mEmissiveTexture;
		
		[Category("ModelMaterial")]
		[Description("模型光照纹理设置")]
		public MaterialTexture LightmapTexture
		{
			get { return mLightmapTexture; }
			set { mLightmapTexture = value; }
		}
		private MaterialTexture mLightmapTexture;
		
		[Category("ModelMaterial")]
		[Description("模型高光纹理设置")]
		public MaterialTexture SpecularTexture
		{
			get { return mSpecularTexture; }
			set { mSpecularTexture = value; }
		}
		private MaterialTexture mSpecularTexture;
		
		[Description("模型alpha测试")]
		[Category("ModelMaterial")]
		public AlphaRejector AlphaReject
		{
			get { return mAlphaRejector; }
			set { mAlphaRejector = value; }
		}
		private AlphaRejector mAlphaRejector;
		
		[Description("颜色变暗效果")]
		[Category("ModelMaterial")]
		public ModulateColor ModulateColor
		{
			get { return mModulateColor; }
			set { mModulateColor = value; }
		}
		private ModulateColor mModulateColor;
		
		[Category("ModelMaterial")]
		[Description("颜色变亮效果")]
		public AdditiveColor AdditiveColor
		{
			get { return mAdditiveColor; }
			set { mAdditiveColor = value; }
		}
		private AdditiveColor mAdditiveColor;
		
		[Category("ModelMaterial")]
		[Description("颜色混合效果")]
		public BlendColor BlendColor
		{
			get { return mBlendColor; }
			set { mBlendColor = value; }
		}
		private BlendColor mBlendColor;
		
		[Category("ModelMaterial")]
		[Description("模型的深度偏移")]
		public DepthOffset ZDepthOffset
		{
			get { return mDepthOffset; }
			set { mDepthOffset = value; }
		}
		private DepthOffset mDepthOffset;
		
		/// <summary>
		/// The alpha blend requirement stated in the description is not checked here.
		/// </summary>
		[Description("TransparentEffect:半透明效果,此效果需要在alpha混合模式下才有效")]
		[Category("ModelMaterial")]
		public TransparentEffect Transparent
		{
			get { return mTransparentEffect; }
			set { mTransparentEffect = value; }
		}
		protected TransparentEffect mTransparentEffect;
		

		[Category("ModelMaterial")]
		[Description("纹理坐标缩放效果")]
		public TexCoordScale UVScale
		{
			get { return mTexCoordScale; }
			set { mTexCoordScale = value; }
		}
		protected TexCoordScale mTexCoordScale;
		
		[Category("ModelMaterial")]
		[Description("纹理坐标滚动效果")]
		public TexCoordScroll UVScroll
		{
			get { return mTexCoordScroll; }
			set { mTexCoordScroll = value; }
		}
		protected TexCoordScroll mTexCoordScroll = null;

		[Category("ModelMaterial")]
		[Description("地形纹理")]
		public TextureSplatting TextureSplatting
		{
			get { return mTextureSplatting; }
			set { mTextureSplatting = value; }
		}
		protected TextureSplatting mTextureSplatting;
	}
}
