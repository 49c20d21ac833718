/*
 * Exposes a Lua-side button object to a property grid, grouped into background-image and text
 * categories. Every property reads and writes through the dynamic mLuaObject, so the values shown
 * are always fetched live rather than cached in C#. The exceptions are the three state images,
 * whose wrapper objects are created once and then reused.
 */
using System.Drawing;
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Widgets
{
    [DefaultProperty("Button")]
    public class Button : Widget
    {
        /// <summary>
        /// Each image wrapper is built lazily on first read and kept afterwards. Their setters
        /// ignore assignments, so the grid edits the wrapper in place.
        /// </summary>
        UIEditor.Widgets.ImageFile _normalImage = null;
        UIEditor.Widgets.ImageFile _pressedImage = null;
        UIEditor.Widgets.ImageFile _disabledImage = null;

        public Button() : base()
        {

        }

        /// <summary>
        /// Binds to an existing Lua state and object. mLuaObject must be set before any property is
        /// read, since every accessor dereferences it.
        /// </summary>
        public Button(dynamic lua, dynamic luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        [Description(""),Category("背景图")]
        public bool 启用九宫格
        {
            get
            {
                return mLuaObject.isScale9Enabled();
            }

            set
            {
                mLuaObject.setScale9Enabled(value);
            }
        }

        [Description(""), Category("背景图")]
        public Rectangle 九宫格参数
        {
            get
            {
                // Reads the insets from the normal-state renderer only, while the setter applies
                // one rectangle through setCapInsets.
                return EditorGlobal.Singleton.toRect(mLuaObject.getCapInsetsNormalRenderer());
            }

            set
            {
                mLuaObject.setCapInsets(EditorGlobal.Singleton.toCCRect(value));
            }
        }

        [Description("图片文件名"), Category("背景图")]
        public UIEditor.Widgets.ImageFile 正常状态
        {
            get
            {
                if(_normalImage == null)
                {
                    // The wrapper receives the Lua object plus the names of the loader, file-name
                    // getter and texture-type getter for this state.
                    _normalImage = new UIEditor.Widgets.ImageFile(mLuaObject, "loadTextureNormal", "getNormalFileName", "getNormalTexType");
                }

                return _normalImage;
            }

            set { }
        }

        [Description("图片文件名"), Category("背景图")]
        public UIEditor.Widgets.ImageFile 按下状态
        {
            get
            {
                if (_pressedImage == null)
                {
                    _pressedImage = new UIEditor.Widgets.ImageFile(mLuaObject, "loadTexturePressed", "getPressedFileName", "getPressedTexType");
                }

                return _pressedImage;
            }

            set { }
        }

        [Description("图片文件名"), Category("背景图")]
        public UIEditor.Widgets.ImageFile 禁用状态
        {
            get
            {
                if (_disabledImage == null)
                {
                    _disabledImage = new UIEditor.Widgets.ImageFile(mLuaObject, "loadTextureDisabled", "getDisabledFileName", "getDisabledTexType");
                }
                return _disabledImage;
            }

            set { }
        }

        [Description(""), Category("文本")]
        public UIEditor.Widgets.FontConfig 字体设置
        {
            get
            {
                // A new wrapper is made on every read around the current Lua font config. The
                // setter pushes the wrapper's Lua object back.
                return new UIEditor.Widgets.FontConfig(mLua, mLuaObject.getFontConfig(), mLuaObject);
            }

            set
            {
                mLuaObject.setFontConfig(value.getLuaObject());
            }
        }

        [System.ComponentModel.Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("") , Category("文本")]
        public string 文本
        {
            get
            {

                return mLuaObject.getTitleText();
            }

            set
            {
                mLuaObject.setTitleText(value);
            }
        }

        [Description(""),Category("文本")]
        public UIEditor.Widgets.PressedEffect 按下效果设置
        {
            get
            {
                // A fresh wrapper is built on every read, and the setter discards assigned values.
                return new UIEditor.Widgets.PressedEffect(mLua , mLuaObject);
            }

            set
            {

            }
        }
    }
}
