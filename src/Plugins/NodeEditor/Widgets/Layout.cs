using System;
using System.Drawing;
using System.ComponentModel;
using Editor.Plugins.UIEditor.Widgets;
using Editor.EditorCore;

namespace Editor.Plugins.NodeEditor.Widgets
{
    [DefaultProperty("Layout")]
    public class Layout : Widget
    {
        #region Construction
        public Layout() : base() { }
        /// <summary>
        /// Both engine handles are kept as given; every property reads and writes through
        /// mLuaObject with no null check.
        /// </summary>
        public Layout(Object lua, Object luaObject)
        {
            this.mLua = lua;
            this.mLuaObject = luaObject;
        }
        #endregion

        #region 九宫格。
        private ImageFile _normalImage = null;

        [Category("背景图")]
        [Description("")]
        public bool 启用九宫格
        {
            get
            {
                dynamic luaObject = mLuaObject;
                return (bool)luaObject.isBackGroundImageScale9Enabled();
            }

            set
            {
                dynamic luaObject = mLuaObject;
                luaObject.setBackGroundImageScale9Enabled(value);
            }
        }

        [Category("背景图")]
        [Description("")]
        public Rectangle 九宫格参数
        {
            get
            {
                dynamic luaObject = mLuaObject;
                // Cap insets arrive as an engine rectangle and are converted to a
                // System.Drawing.Rectangle for the grid; the setter converts back the same way.
                return (Rectangle)EditorGlobal.Singleton.toRect(luaObject.getBackGroundImageCapInsets());
            }

            set
            {
                dynamic luaObject = mLuaObject;
                luaObject.setBackGroundImageCapInsets(EditorGlobal.Singleton.toCCRect(value));
            }
        }
        
        [Category("背景图")]
        [Description("图片文件名")]
        public ImageFile 背景图
        {
            get
            {
                // The wrapper is built once and cached, because it only holds the engine object
                // and the names of the engine methods it calls to set, read and preload the image.
                if (_normalImage == null)
                {
                    var nl = this;
                    nl._normalImage = new ImageFile(mLuaObject, "setBackGroundImage", "getBackGroundImageFileName", "getBackgroundImageTexType", "", "preloadImage");
                }
                return _normalImage;
            }
            // Empty on purpose: the image is changed through the ImageFile wrapper, so assigning a
            // new one from the grid is ignored.
            set { }
        }
        #endregion

        #region 背景子元素颜色
        [Category("背景色")]
        [Description("")]
        public LayoutBackGroundColorType 颜色类型
        {
            get
            {
                dynamic luaObject = mLuaObject;
                // The engine stores the colour type as an integer; the cast assumes its values
                // match LayoutBackGroundColorType.
                return (LayoutBackGroundColorType)luaObject.getBackGroundColorType();
            }

            set
            {
                dynamic luaObject = mLuaObject;
                luaObject.setBackGroundColorType((int)value);
            }
        }

        [Category("背景色")]
        [Description("")]
        [Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(HexColorConverter))]
        public Color 开始色
        {
            get
            {
                dynamic luaObject = mLuaObject;
                return (Color)EditorGlobal.Singleton.toColorBy3B(luaObject.getBackGroundStartColor());
            }

            set
            {
                dynamic luaObject = mLuaObject;
                // The engine takes start and end together, so the current end colour is read back
                // and passed unchanged to alter only the start.
                luaObject.setBackGroundColor(EditorGlobal.Singleton.toColor3B(value), luaObject.getBackGroundEndColor());
            }
        }

        [Category("背景色")]
        [Description("")]
        [Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(HexColorConverter))]
        public Color 结束色
        {
            get
            {
                dynamic luaObject = mLuaObject;
                return (Color)EditorGlobal.Singleton.toColorBy3B(luaObject.getBackGroundEndColor());
            }

            set
            {
                dynamic luaObject = mLuaObject;
                // Mirror of the start colour setter: the current start colour is re-read so only
                // the end colour changes.
                luaObject.setBackGroundColor(luaObject.getBackGroundStartColor(), EditorGlobal.Singleton.toColor3B(value));
            }
        }


        [Category("背景色")]
        [Description("")]
        [Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(HexColorConverter))]
        public Color 单色
        {
            get
            {
                dynamic luaObject = mLuaObject;
                return (Color)EditorGlobal.Singleton.toColorBy3B(luaObject.getBackGroundColor());
            }

            set
            {
                dynamic luaObject = mLuaObject;
                // Single-argument overload sets the solid colour; the gradient start and end
                // colours are left to the engine.
                luaObject.setBackGroundColor(EditorGlobal.Singleton.toColor3B(value));
            }
        }

        [Category("背景色")]
        [Description("")]
        public int 背景色透明度
        {
            get
            {
                dynamic luaObject = mLuaObject;
                return (int)luaObject.getBackGroundColorOpacity();
            }

            set
            {
                dynamic luaObject = mLuaObject;
                // The value goes to the engine unclamped, so any range limit is whatever the
                // engine applies.
                luaObject.setBackGroundColorOpacity(value);
            }
        }

        #endregion


        [Description("")]
        [Category("子控件布局")]
        public LayoutType 子控件布局
        {
            get
            {
                dynamic luaObject = mLuaObject;
                // Layout type is an integer on the engine side and is cast straight to LayoutType,
                // so both enumerations must stay in step.
                return (LayoutType)luaObject.getLayoutType();
            }

            set
            {
                dynamic luaObject = mLuaObject;
                luaObject.setLayoutType((int)value);
            }
        }

        #region 裁剪
        [Category("杂项")]
        [Description("")]
        public bool 剪裁
        {
            get
            {
                dynamic luaObject = mLuaObject;
                // Reads true only when clipping is on and the clipping type is 1, so a layout
                // clipped with type 2 shows false here and true under 强制不剪裁.
                return (bool)luaObject.isClippingEnabled() && (int)luaObject.getClippingType() == (int)LayoutClippingType.LAYOUT_CLIPPING_SCISSOR;
            }

            set
            {
                dynamic luaObject = mLuaObject;
                // Enabling and type are written together, so setting either property to false
                // still forces the type to 1; turning this off after 强制不剪裁 leaves type 1 behind.
                luaObject.setClippingEnabled(value);
                luaObject.setClippingType((int)LayoutClippingType.LAYOUT_CLIPPING_SCISSOR);
            }
        }

        [Category("杂项")]
        [Description("")]
        public bool 强制不剪裁
        {
            get
            {
                dynamic luaObject = mLuaObject;
                return (bool)luaObject.isClippingEnabled() && (int)luaObject.getClippingType() == (int)LayoutClippingType.LAYOUT_CLIPPING_FORCEDONTCLIPPING;
            }

            set
            {
                dynamic luaObject = mLuaObject;
                // Writes type 2 even when value is false, so clearing this property overwrites the
                // type chosen by 剪裁.
                luaObject.setClippingEnabled(value);
                luaObject.setClippingType((int)LayoutClippingType.LAYOUT_CLIPPING_FORCEDONTCLIPPING);
            }
        }
        #endregion

        [Description("")]
        [Category("子控件布局")]
        public bool 背景跟随子元素
        {
            get
            {
                dynamic luaObject = mLuaObject;
                return (bool)luaObject.isUpdateBackgroundWithChildren();
            }

            set
            {
                dynamic luaObject = mLuaObject;
                luaObject.setUpdateBackgroundWithChildren(value);
            }
        }
    }
}
