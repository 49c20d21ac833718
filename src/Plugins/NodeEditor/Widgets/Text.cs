using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;
using Editor.Plugins.UIEditor.Widgets;

namespace Editor.Plugins.NodeEditor.Widgets
{
    /// <summary>
    /// A text label control
    /// </summary>
    [DefaultProperty("Text")]
    public class Text : Widget
    {
        private TextDialogueEffect mTextDialogueEffect;

        /// <summary>
        /// Initializes a new instance
        /// </summary>
        public Text()
        {

        }

        public Text(dynamic lua, dynamic luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;

            // The effect wrapper is created once per label around this label's script object, so
            // the 对白效果 property always returns the same instance.
            mTextDialogueEffect = new TextDialogueEffect(this.mLuaObject);
        }

        /// <summary>
        /// Gets or sets a value indicting whether the widget should participate
        ///  in scale action when being touched
        /// </summary>
        [Category("文本")]
        [Description("")]
        public bool 按下放大
        {
            get
            {
                // Read live from the script object on every access; nothing is cached here.
                return mLuaObject.isTouchScaleChangeEnabled();
            }

            set
            {
                mLuaObject.setTouchScaleChangeEnabled(value);
            }
        }

        /// <summary>
        /// Gets or sets the area size of the label control.
        /// </summary>
        [Description("")]
        [Category("文本")]
        public System.Drawing.Size AreaSize
        {
            get
            {
                // The engine call returns a dynamic value, so the converted result is cast back to
                // a Size for the grid.
                return (System.Drawing.Size)(EditorGlobal.Singleton.toSize(mLuaObject.getTextAreaSize()));
            }
            set
            {
                mLuaObject.setTextAreaSize(EditorGlobal.Singleton.toCCSize(value));
            }
        }


        /// <summary>
        /// Gets or sets the displaying text of the label control.
        /// </summary>
        [Category("文本")]
        [Editor(typeof(MultilineStringEditor), typeof(UITypeEditor))]
        [Description("")]
        public string 文本
        {
            get
            {
                return (string)(mLuaObject.getText());
            }

            set
            {
                mLuaObject.setText(value);
            }
        }

        /// <summary>
        /// Gets or sets the horizontal aligment of the label text.
        /// </summary>
        [Description("")]
        [Category("文本")]
        public TextHAlignment 水平对齐
        {
            get
            {
                return (TextHAlignment)mLuaObject.getTextHorizontalAlignment();
            }

            set
            {
                // The engine takes alignment as an integer, so TextHAlignment values must match
                // the engine's numbering.
                mLuaObject.setTextHorizontalAlignment((int)value);
            }
        }

        /// <summary>
        /// Gets or sets the vertical aligment of the label text.
        /// </summary>
        [Description("")]
        [Category("文本")]
        public TextVAlignment 垂直对齐
        {
            get
            {
                return (TextVAlignment)mLuaObject.getTextVerticalAlignment();
            }

            set
            {
                // The engine takes alignment as an integer, so TextVAlignment values must match
                // the engine's numbering.
                mLuaObject.setTextVerticalAlignment((int)value);
            }
        }

        /// <summary>
        /// Gets or sets the current font config of the label.
        /// </summary>
        [Description("")]
        [Category("文本")]
        public FontConfig 字体设置
        {
            set
            {
                // Only the wrapped script object is handed to the engine, so the value must be a
                // FontConfig built around one.
                mLuaObject.setFontConfig(value.getLuaObject());
            }
            get
            {
                // A new FontConfig is built on every read around the engine's current font config,
                // with the label object passed along, so the grid never shows a stale copy.
                return new FontConfig(mLua, mLuaObject.getFontConfig(), mLuaObject);
            }
        }

        /// <summary>
        /// 文本的对白效果
        /// </summary>
        [Category("文本")]
        [Description("")]
        public TextDialogueEffect 对白效果
        {
            get { return mTextDialogueEffect; }
            set { }
        }

    }
}
