/*
 * Presents a button with an attached light effect as editable properties in a property grid. Each
 * property reads from or writes to the dynamic Lua object held in mLuaObject, so the Lua side
 * holds the button's state. The property attributes choose the editors: a file picker for the
 * effect file, a clip selector for each animation, and a multiline editor for the text.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

using Editor.Plugins.UIEditor.Widgets;

namespace Editor.Plugins.NodeEditor.Widgets
{
    /// <summary>
    /// 含有光效的按钮
    /// </summary>
    [DefaultProperty("Button")]
    public class EffectButton : Widget
    {
        #region 构造函数
        /// <summary>
        /// Assigns neither Lua handle, yet every property below calls through mLuaObject, so it
        /// must be set before the grid reads this instance.
        /// </summary>
        public EffectButton() : base() { }
        /// <summary>
        /// Keeps both handles; mLua is used only to build FontConfig wrappers, while mLuaObject
        /// backs every property.
        /// </summary>
        public EffectButton(dynamic lua, dynamic luaObject) : base() { mLua = lua; mLuaObject = luaObject; }
        #endregion

        #region 属性编辑

        #region 光效部分

		/// <summary>
		/// 光效文件
		/// </summary>
		[DescriptionAttribute("链接的光效文件")]
		[CategoryAttribute("光效")]
		[EditorAttribute(typeof(UIFilenameEditor), typeof(UITypeEditor))]
		[UIFilenameEditor.FileDialogFilter("光效文件(*.effect)|*.effect|*.*|*.*")]
		public string EffectFile
		{
			get { return (string)mLuaObject.getEffectFile(); }
			// After the file changes, a node that is already playing calls play() on its effect
			// instance so the preview keeps running; a stopped node stays stopped.
			set { mLuaObject.setEffectFile(value); if (mLuaObject.getEffectNode().isPlaying()) mLuaObject.getEffectNode().getEffectInstance().play(); }
		}

		/// <summary>
		/// 正常状态下对应的动画的Clip
		/// </summary>
		[DescriptionAttribute("")]
		[CategoryAttribute("光效")]
		[EditorAttribute(typeof(AnimationClipSelectorEditor), typeof(UITypeEditor))]
		public string 正常状态动画
		{
			// Each clip getter casts the dynamic result to string, and each setter passes the name
			// through unchecked, so empty or unknown names reach Lua as they are.
			get { return (string)mLuaObject.getNormalClip(); }
			set { mLuaObject.setNormalClip(value); }
		}

		/// <summary>
		/// 按下按键时播放的动画
		/// </summary>
		[DescriptionAttribute("")]
		[CategoryAttribute("光效")]
		[EditorAttribute(typeof(AnimationClipSelectorEditor), typeof(UITypeEditor))]
		public string 按下播放动画
		{
			get { return (string)mLuaObject.getMouseDownClip(); }
			set { mLuaObject.setMouseDownClip(value); }
		}

		/// <summary>
		/// 释放按键时播放的动画
		/// </summary>
		[DescriptionAttribute("")]
		[CategoryAttribute("光效")]
		[EditorAttribute(typeof(AnimationClipSelectorEditor), typeof(UITypeEditor))]
		public string 弹起播放动画
		{
			get { return (string)mLuaObject.getMouseUpClip(); }
			set { mLuaObject.setMouseUpClip(value); }
		}

		/// <summary>
		/// 禁止状态下对应的动画的Clip
		/// </summary>
		[DescriptionAttribute("")]
		[CategoryAttribute("光效")]
		[EditorAttribute(typeof(AnimationClipSelectorEditor), typeof(UITypeEditor))]
		public string 禁用状态动画
		{
			get { return (string)mLuaObject.getDisabledClip(); }
			set { mLuaObject.setDisabledClip(value); }
		}

		/// <summary>
		/// 显示时播放的动画
		/// </summary>
		[DescriptionAttribute("")]
		[CategoryAttribute("光效")]
		[EditorAttribute(typeof(AnimationClipSelectorEditor), typeof(UITypeEditor))]
		public string 淡入动画
		{
			get { return (string)mLuaObject.getFadeInClip(); }
			set { mLuaObject.setFadeInClip(value); }
		}

		/// <summary>
		/// 隐藏时播放的动画
		/// </summary>
		[DescriptionAttribute("")]
		[CategoryAttribute("光效")]
		[EditorAttribute(typeof(AnimationClipSelectorEditor), typeof(UITypeEditor))]
		public string 淡出动画
		{
			get { return (string)mLuaObject.getFadeOutClip(); }
			set { mLuaObject.setFadeOutClip(value); }
		}
        #endregion

        #region 文本设置

        /// <summary>
        /// 字体设置
        /// </summary>
        [DescriptionAttribute("")]
        [CategoryAttribute("文本")]
		public FontConfig 字体设置
		{
			// Every read builds a new FontConfig around the current Lua font config and the owning
			// button; no wrapper is kept on this side.
			get  {	return new FontConfig(mLua, mLuaObject.getFontConfig(), mLuaObject); }
			// Hands the assigned wrapper's Lua object back, so a null value throws here before Lua
			// is reached.
			set { mLuaObject.setFontConfig(value.getLuaObject()); }
		}

        /// <summary>
        /// 按钮文本
        /// </summary>
        [DescriptionAttribute("")]
        [EditorAttribute(typeof(MultilineStringEditor), typeof(UITypeEditor))]
        [CategoryAttribute("文本")]
        public string 文本
        {
            // The button's text is its Lua title text; the multiline editor allows line breaks in
            // it.
            get { return (string)mLuaObject.getTitleText(); }
            set { mLuaObject.setTitleText(value); }
        }
        #endregion

        #endregion
    }
}
