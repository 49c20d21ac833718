/*
 * Exposes a text-input widget to the property grid by forwarding each property's get and set
 * straight to a Lua-side object, so no value is cached here and every read reflects the object's
 * current state. Properties are grouped by category attributes into input, length, password and
 * touch-area sections, and each section pairs an enable flag with the value it governs.
 */
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Widgets
{
    [DefaultProperty("TextField")]
    public class TextField : Widget
    {
        public TextField()
        { }

        /// <summary>
        /// Stores the Lua state and the widget's Lua object, which every property accessor below
        /// calls into; the parameterless constructor assigns neither.
        /// </summary>
        public TextField(object lua, object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        #region 输入框

        /// <summary>
        /// 指示在没有文本输入的情况下显示的占位文本
        /// </summary>
        [Category("输入框特性")]
        [Description("")]
        public string 占位文本
        {
            get { return mLuaObject.getPlaceHolder(); }
            set { mLuaObject.setPlaceHolder(value); }
        }

        /// <summary>
        /// 用于设置和获取 TextField 的文本内容
        /// </summary>
        [Category("输入框特性")]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(UITypeEditor))]
        [Description("")]
        public string 文本
        {
            get { return mLuaObject.getText(); }
            // The attribute above gives this property a multiline string editor, so the text may
            // contain line breaks.
            set { mLuaObject.setText(value); }
        }

        /// <summary>
        /// 设置/获取TextField的字体
        /// </summary>
        [Category("输入框特性")]
        [Description("")]
        public Editor.Plugins.UIEditor.Widgets.FontConfig 字体设置
        {
            // Each read builds a fresh wrapper around the current font config, also handing it the
            // widget's Lua object; the setter passes only the wrapper's underlying Lua object
            // back.
            get { return new Editor.Plugins.UIEditor.Widgets.FontConfig(mLua, mLuaObject.getFontConfig(), mLuaObject); }
            set { mLuaObject.setFontConfig(value.getLuaObject()); }
        }

        #endregion

        #region 长度
        /// <summary>
        /// 启用或禁用最大长度
        /// </summary>
        [Category("长度")]
        [Description("")]
        public bool 长度限制
        {
            // The Lua return value is cast here, so the grid shows a typed checkbox rather than an
            // object.
            get { return (bool)mLuaObject.isMaxLengthEnabled(); }
            set { mLuaObject.setMaxLengthEnabled(value); }
        }

        /// <summary>
        /// 设置和获取最大允许字符数
        /// </summary>
        [Category("长度")]
        [Description("")]
        public int 长度
        {
            get { return (int)mLuaObject.getMaxLength(); }
            set { mLuaObject.setMaxLength(value); }
        }

        #endregion

        #region 密码
        /// <summary>
        /// 启用或禁用密码显示
        /// </summary>
        [Category("密码")]
        [Description("")]
        public bool 开启密码
        {
            get { return (bool)mLuaObject.isPasswordEnabled(); }
            set { mLuaObject.setPasswordEnabled(value); }
        }

        /// <summary>
        /// 设置用于显示密码文本的文本
        /// </summary>
        [Category("密码")]
        [Description("")]
        public string 密码字符
        {
            get { return mLuaObject.getPasswordStyleText(); }
            set { mLuaObject.setPasswordStyleText(value); }
        }

        #endregion

        #region 区域
        /// <summary>
        /// 启用或禁用自定义触摸区域
        /// </summary>
        [Category("触摸区域")]
        [Description("")]
        public bool 使用自定义触摸区域
        {
            get { return (bool)mLuaObject.isTouchAreaEnabled(); }
            set { mLuaObject.setTouchAreaEnabled(value); }
        }

        [Category("触摸区域")]
        [Description("")]
        public Rectangle 自定义触摸区域
        {
            // Converts between the grid's System.Drawing Rectangle and the engine's rect form
            // through the editor's global helper, in both directions.
            get { return EditorGlobal.Singleton.toRect(mLuaObject.getTouchArea()); }
            set { mLuaObject.setTouchArea(EditorGlobal.Singleton.toCCRect(value)); }
        }
        #endregion
    }
}
