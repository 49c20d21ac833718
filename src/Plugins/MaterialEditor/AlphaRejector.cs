/*
 * Shows a material's alpha-discard setting as values that can be edited in a property grid,
 * reading and writing a dynamic material object through MaterialCore. Active switches the
 * TEXTURE_DISCARD_ALPHA define on or off and adds or removes the u_alphaReject parameter.
 * AlphaReject keeps the threshold on a 0–255 scale, stored in the material as a 0–1 float.
 */
using System.ComponentModel;

namespace Editor.Plugins.MaterialEditor
{
    [DefaultProperty("AlphaRejector")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public class AlphaRejector : MaterialEffect
	{
		public dynamic mLuaMaterial;

		public AlphaRejector(dynamic material)
        {
            mLuaMaterial = material;
        }

		[Browsable(false)]
		public dynamic LuaMaterial
		{
			get { return mLuaMaterial; }
		}

		[Description("是否启用alphareject功能，即小于指定alpha值的颜色不被渲染")]
		[Category("AlphaRejector")]
		public bool Active
		{
			get
			{
				return MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial, "TEXTURE_DISCARD_ALPHA");
			}
			set
			{
				if (value)
				{
					MaterialCore.Singleton.setDefineInMaterial("TEXTURE_DISCARD_ALPHA", "", mLuaMaterial);

                    // The cached threshold is scaled to 0–1, so 128 becomes about 0.502.
                    float alpha = this.mAlphaReject/255.0f;
                    mLuaMaterial.getParameter("u_alphaReject").setFloat(alpha);
                }
				else
				{
					MaterialCore.Singleton.removeDefineInMaterial("TEXTURE_DISCARD_ALPHA", mLuaMaterial);
					mLuaMaterial.removeParameter("u_alphaReject");
				}
				MaterialCore.Singleton.refreshAnimationEditor();
			}
		}

		private int mAlphaReject;
		[Description("alpha测试，当值大于0值启用alpha测试（alpha值小于这个值时就不需要渲染），否则不启用")]
		[Category("AlphaRejector")]
		[MaterialParameterName("u_alphaReject", MaterialParameterType.FLOAT)]
		public int AlphaReject
		{
			get
			{
                if (MaterialCore.Singleton.hasDefineInMaterial(mLuaMaterial, "TEXTURE_DISCARD_ALPHA"))
                {
                    if(mLuaMaterial.hasParameter("u_alphaReject"))
                        mAlphaReject = (int)(mLuaMaterial.getParameter("u_alphaReject").getFloat() * 255);
                    else
                    {
                        // When the define is present but the parameter is absent, a default of 0.5
                        // is written and cached as 128.
                        mLuaMaterial.getParameter("u_alphaReject").setFloat(0.5f);
                        mAlphaReject = 128;
                    }
                }
                else
                    mLuaMaterial.removeParameter("u_alphaReject");

                return mAlphaReject;
			}
			set
			{
				mAlphaReject = value;
				// Until the parameter exists, only the cached field changes; Active pushes it
				// later.
				if (mLuaMaterial.hasParameter("u_alphaReject"))
				{
					float alpha = this.mAlphaReject / 255.0f;
					mLuaMaterial.getParameter("u_alphaReject").setFloat(alpha);
				}
			}
		}
	}
}
