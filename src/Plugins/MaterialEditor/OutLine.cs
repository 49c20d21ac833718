/*
 * Manages an outline effect on a material by keeping one extra render pass with the id
 * "outLinePass" in the material's current technique. Property getters read that pass back into the
 * cached fields, and setters write to it when it exists. The constructor adopts an existing pass
 * that enables an outline define and moves the size and color parameters onto it. Active adds or
 * removes the pass, and OutLineType rebuilds it. The cached fields hold the values used when no
 * pass exists, and createOutLinePass starts a new pass from them.
 */
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using Editor.EditorCore;
using Editor;

namespace Editor.Plugins.MaterialEditor
{
	/// <summary>
	/// 模型外描边的Effect
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[DefaultProperty("OutLine")]
	public class OutLine: MaterialEffect
	{
		private bool mActive = false;
		private string mVertexShader = "res/shaders/textured.vert";
		private string mFragmentShader = "res/shaders/outline.frag";
		public object mLuaMaterial;
		private float mOutLineSize = 0.003f;
		private Color mOutLineColor = Color.Black;
		private OutLineMode mOutLineMode = OutLineMode.OUTLINE_WITH_Z;

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="luaMaterial">材质对象</param>
		public OutLine(object luaMaterial)
		{
			mLuaMaterial = luaMaterial;
			dynamic material = luaMaterial;
			if (material == null) {
				return;
			}
			// If a pass with this id already exists, it is kept as it is, and the search and
			// parameter move below are skipped.
			dynamic element = material.getTechnique().getPass("outLinePass");
			if (element == null) {
				//仅支持单pass
				element = getPassByDefineInMaterial(material, "OUTLINE_WITH_Z");
				if (element != null) {
					element.setId("outLinePass");
				} else {
					element = getPassByDefineInMaterial(material, "OUTLINE");
					if (element != null) {
						element.setId("outLinePass");
					}
				}
				if (element != null) {
					dynamic outlineColor = element.getParameter("u_outlineColor");
					outlineColor.setVector4(material.getParameter("u_outlineColor").getVector4());
					dynamic outlineSize = element.getParameter("u_outlineSize");
					outlineSize.setFloat(material.getParameter("u_outlineSize").getFloat());
					
					element.setParameterAutoBinding("u_projectionMatrix", "PROJECTION_MATRIX");
					material.removeParameter("u_outlineSize");
					material.removeParameter("u_outlineColor");
					material.setParameterAutoBinding("u_projectionMatrix", "");
				}
			}
		}

		/// <summary>
		/// 获取绑定的材质
		/// </summary>
		[Browsable(false)]
		public object LuaMaterial {
			get { return mLuaMaterial; }
		}

		/// <summary>
		/// 转换描边类型枚举为字符串
		/// </summary>
		/// <param name="mode">枚举值</param>
		/// <returns>字符串</returns>
		protected string defineToString(OutLineMode mode)
		{
			// Any mode not matched by the switch keeps this default, so the result is never empty.
			string define = "OUTLINE_WITH_Z";
			switch(mode)
			{
				case OutLineMode.OUTLINE:
				{
					define = "OUTLINE";
				}
				break;
				case OutLineMode.OUTLINE_WITH_Z:
				{
					define = "OUTLINE_WITH_Z";
				}
				break;
			}
			return define;
		}
		
		/// <summary>
		/// 转换描边类型字符串为枚举
		/// </summary>
		/// <param name="mode">字符串</param>
		/// <returns>枚举值</returns>
		protected OutLineMode defineToEnum(string mode)
		{
			if (mode == "OUTLINE")
			{
				return OutLineMode.OUTLINE;
			} else if (mode == "OUTLINE_WITH_Z")
			{
				return OutLineMode.OUTLINE_WITH_Z;
			}
			// Any other string, including null, maps to OUTLINE_WITH_Z, matching the default in
			// defineToString.
			return OutLineMode.OUTLINE_WITH_Z;
		}

		/// <summary>
		/// 根据宏开启情况获取Pass
		/// </summary>
		/// <param name="material">材质对象</param>
		/// <param name="define">宏</param>
		/// <returns>Pass对象</returns>
		private dynamic getPassByDefineInMaterial(dynamic material, string define)
		{
			if (material == null)
			{
				return null;
			}
			// Scans every technique, not just the current one, in technique order and then pass
			// order, and returns the first pass whose define list contains the given define.
			int techCount = (int)material.getTechniqueCount();
			for (int i = 0; i < techCount; i++)
			{
				dynamic tech = material.getTechniqueByIndex(i);
				if (tech != null)
				{
					int passCount = (int)tech.getPassCount();
					for (int k = 0; k < passCount; k++)
					{
						dynamic pass = tech.getPassByIndex(k);
						if (pass != null)
						{
							if (pass.hasDefine(define))
							{
								//获取材质中第一个开启该宏的pass
								return pass;
							}
						}
					}		
				}
			}
			return null;
		}

		/// <summary>
		/// 开启模板测试
		/// </summary>
		protected void openPassStencil()
		{
			dynamic material = mLuaMaterial;
			dynamic technique = material.getTechnique();
			if (technique == null) {
				return;
			}
			//Pass的数量
			int passCount = technique.getPassCount();
			for (int i = 0; i < passCount; i++)
			{
				dynamic pass = technique.getPassByIndex(i);
				// Skips the outline pass itself, so only the model's own passes get the stencil
				// state below.
				if (pass != null && pass.getId() != "outLinePass")
				{
					dynamic stateBlock = pass.getStateBlock();
					stateBlock.setStencilTest(true);
					stateBlock.setStencilFunction((int)StencilFunction.STENCIL_ALWAYS, 1, 65535);
					stateBlock.setStencilOperation((int)StencilOperation.STENCIL_OP_KEEP, (int)StencilOperation.STENCIL_OP_KEEP, (int)StencilOperation.STENCIL_OP_REPLACE);
				}
			}
		}

		/// <summary>
		/// 创建描边Pass
		/// </summary>
		/// <returns>描边Pass</returns>
		protected dynamic createOutLinePass()
		{
			dynamic material = mLuaMaterial;
			string define = MaterialCore.Singleton.getDefineInMaterial(material);
			// Appends the mode define to the material's existing defines. For example, "A;B"
			// becomes "A;B;OUTLINE_WITH_Z", and an empty string becomes just "OUTLINE".
			if (define.Length > 0)
			{
				define = define + ";" + defineToString(mOutLineMode);
			} else {
				define = define + defineToString(mOutLineMode);
			}
			dynamic pass = EditorGlobal.Singleton.global.cc.Pass.create("outLinePass");
			pass.initialize(mVertexShader, mFragmentShader, define);
			// Depth writes are off and depth testing is on, so the outline is hidden behind nearer
			// geometry without changing the depth buffer.
			pass.getStateBlock().setDepthWrite(false);
			pass.getStateBlock().setDepthTest(true);
			pass.getStateBlock().setCullFace(true);
			pass.getStateBlock().setCullFaceSide(1028);
			// The new pass takes the cached size and color, so values set while no pass existed
			// are applied here.
			pass.getParameter("u_outlineSize").setFloat(mOutLineSize);
			pass.getParameter("u_outlineColor").setVector4(EditorGlobal.Singleton.colorToVector4(mOutLineColor));
			pass.setParameterAutoBinding("u_projectionMatrix", "PROJECTION_MATRIX");
			return pass;
		}

		/// <summary>
		/// 移除描边Pass
		/// </summary>
		/// <returns>移除结果</returns>
		protected bool removeOutLinePass()
		{
			// Returns false when there is no technique or no outline pass, so callers can call it
			// when nothing needs removing.
			dynamic material = mLuaMaterial;
			dynamic technique = material.getTechnique();
			if (technique == null)
			{
				return false;
			}
			dynamic pass = technique.getPass("outLinePass");
			if (pass == null)
			{
				return false;
			}
			technique.removePass(pass);
			return true;
		}

		/// <summary>
		/// 是否启动外描边功能
		/// </summary>
		[Category("OutLine")]
		[Description("是否启用描边功能")]
		public bool Active
		{
			get {
				dynamic material = mLuaMaterial;
				// Rebuilds mActive and mOutLineMode from whether the pass exists. A pass without
				// OUTLINE_WITH_Z counts as OUTLINE mode.
				mActive = false;
				dynamic pass = material.getTechnique().getPass("outLinePass");
				if (pass != null) {
					if (pass.hasDefine("OUTLINE_WITH_Z"))
					{
						mActive = true;
						mOutLineMode = OutLineMode.OUTLINE_WITH_Z;
					} else {
						mActive = true;
						mOutLineMode = OutLineMode.OUTLINE;
					}
				}
				return mActive;
			}
			set {
				mActive = value;
				dynamic material = mLuaMaterial;
				if (mActive) {
					dynamic pass = material.getTechnique().getPass("outLinePass");
					// Creates a pass only when none exists, so setting true twice never adds a
					// duplicate.
					if (pass == null) {
						pass = createOutLinePass();
						material.getTechnique().addPass(pass);
					}
				} else {
					removeOutLinePass();
				}
				// Runs for both enabling and disabling.
				MaterialCore.Singleton.refreshAnimationEditor();
			}
		}
		/// <summary>
		/// 获取外描边的类型
		/// </summary>
		[Category("OutLine")]
		[Description("外描边的类型")]
		public OutLineMode OutLineType
		{
			get {
				dynamic material = mLuaMaterial;
				dynamic pass = material.getTechnique().getPass("outLinePass");
				if (pass != null) {
					if (pass.hasDefine("OUTLINE_WITH_Z"))
					{
						mOutLineMode = OutLineMode.OUTLINE_WITH_Z;
					} else {
						mOutLineMode = OutLineMode.OUTLINE;
					}
				}
				return mOutLineMode;
			}
			set {
				// Uses the cached mActive, which reflects the last get or set of Active. When it
				// is false, only the field changes, and the new mode applies at the next
				// createOutLinePass.
				if (mActive)
				{
					removeOutLinePass();
					// The mode must be assigned before createOutLinePass, because that method
					// reads mOutLineMode to build its define string.
					mOutLineMode = value;
					dynamic pass = createOutLinePass();
					dynamic material = mLuaMaterial;
					material.getTechnique().addPass(pass);
				}
				mOutLineMode = value;
			}
		}
		/// <summary>
		/// 获取外描边的大小
		/// </summary>
		[MaterialParameterName("u_outlineSize", MaterialParameterType.FLOAT)]
		[Category("OutLine")]
		[Description("描边的厚度")]
		public float OutLineSize {
			get {
				dynamic material = mLuaMaterial;
				dynamic pass = material.getTechnique().getPass("outLinePass");
				if (pass != null) {
					// The pass value takes priority over the cache, so edits made directly on the
					// pass show up here.
					mOutLineSize = (float)pass.getParameter("u_outlineSize").getFloat();
				}
				return mOutLineSize;
			}
			set {
				// The value is cached even when no pass exists, so a pass created later starts
				// with this size.
				mOutLineSize = value;
				dynamic material = mLuaMaterial;
				dynamic pass = material.getTechnique().getPass("outLinePass");
				if (pass != null) {
					pass.getParameter("u_outlineSize").setFloat(mOutLineSize);
				}
			}
		}
		/// <summary>
		/// 获取外描边的颜色
		/// </summary>
		[MaterialParameterName("u_outlineColor", MaterialParameterType.VECTOR4)]
		[Category("OutLine")]
		[Description("描边的颜色")]
		[Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(HexColorConverter))]
		public Color OutLineColor {
			get {
				dynamic material = mLuaMaterial;
				dynamic pass = material.getTechnique().getPass("outLinePass");
				if (pass != null) {
					// The pass stores the color as a four-component vector, which is converted
					// back to a Color here. The setter converts it the other way.
					mOutLineColor = EditorGlobal.Singleton.vec4ToColor(pass.getParameter("u_outlineColor").getVector4());
				}
				return mOutLineColor;
			}
			set {
				mOutLineColor = value;
				dynamic material = mLuaMaterial;
				dynamic pass = material.getTechnique().getPass("outLinePass");
				if (pass != null) {
					pass.getParameter("u_outlineColor").setVector4(EditorGlobal.Singleton.colorToVector4(mOutLineColor));
				}
			}
		}
	}
}
