/*
 * Exposes a scripted layout object's background image, background colours, child layout, clipping
 * and background-resize settings as grouped property-grid entries. Every property reads or writes
 * through the scripting object held in mLuaObject; there is no local copy of the values except a
 * cached image wrapper. Colours, rectangles and enums are converted between .NET and engine forms
 * through EditorGlobal.Singleton or int casts. mLuaObject must be set before any property is used.
 */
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
        /// Keeps both scripting handles; all property accessors below dereference mLuaObject.
        /// </summary>
        public Layout(Object lua, Object luaObject)
        {
            this.mLua = lua;
            this.mLuaObject = luaObject;
        }
        #endregion

        #region 九宫格。
        /// <summary>
        /// Cached wrapper for the background image, built on the first read of 背景图.
        /// </summary>
        private ImageFile _normalImage = null;

        [Category("背景图")]
        [Description("")]
        public bool 启用九宫格
        {
            get
            {
                return (bool)mLuaObject.isBackGroundImageScale9Enabled();
            }

            set
            {
                mLuaObject.setBackGroundImageScale9Enabled(value);
            }
        }

        [Category("背景图")]
        [Description("")]
        public Rectangle 九宫格参数
        {
            get
            {
                // The engine's cap insets are converted to a System.Drawing Rectangle here, and
                // converted back by toCCRect in the setter.
                return (Rectangle)EditorGlobal.Singleton.toRect(mLuaObject.getBackGroundImageCapInsets());
            }

            set
            {
                mLuaObject.setBackGroundImageCapInsets(EditorGlobal.Singleton.toCCRect(value));
            }
        }
        
        [Category("背景图")]
        [Description("图片文件名")]
        public ImageFile 背景图
        {
            get
            {
                if (_normalImage == null)
                {
                    // The wrapper receives the object plus the names of its setter, getter,
                    // texture-type and preload methods, and works on the image through them.
                    _normalImage = new ImageFile(mLuaObject, "setBackGroundImage", "getBackGroundImageFileName", "getBackgroundImageTexType", "", "preloadImage");
                }
                return _normalImage;
            }
            // Assignments are discarded, so the lazily built wrapper is the only instance this
            // property ever exposes.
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
                // The engine returns the colour type as a number, which is cast straight to the
                // enum; the setter casts it back to int.
                return (LayoutBackGroundColorType)mLuaObject.getBackGroundColorType();
            }

            set
            {
                mLuaObject.setBackGroundColorType((int)value);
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
                return (Color)EditorGlobal.Singleton.toColorBy3B(mLuaObject.getBackGroundStartColor());
            }

            set
            {
                // The two-argument call sets both ends of the gradient, so the current end colour
                // is read back first and passed unchanged; changing the start from red to blue
                // keeps the end colour as it was.
                mLuaObject.setBackGroundColor(EditorGlobal.Singleton.toColor3B(value), mLuaObject.getBackGroundEndColor());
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
                return (Color)EditorGlobal.Singleton.toColorBy3B(mLuaObject.getBackGroundEndColor());
            }

            set
            {
                // Mirrors the start-colour setter: the current start colour is passed through so
                // only the end changes.
                mLuaObject.setBackGroundColor(mLuaObject.getBackGroundStartColor(), EditorGlobal.Singleton.toColor3B(value));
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
                return (Color)EditorGlobal.Singleton.toColorBy3B(mLuaObject.getBackGroundColor());
            }

            set
            {
                // The one-argument call sets the solid colour, independent of the gradient pair.
                mLuaObject.setBackGroundColor(EditorGlobal.Singleton.toColor3B(value));
            }
        }

        [Category("背景色")]
        [Description("")]
        public int 背景色透明度
        {
            get
            {
                return (int)mLuaObject.getBackGroundColorOpacity();
            }

            set
            {
                mLuaObject.setBackGroundColorOpacity(value);
            }
        }

        #endregion


        [Description("")]
        [Category("子控件布局")]
        public LayoutType 子控件布局
        {
            get
            {
                // The layout type is stored as an int on the engine side and mapped to LayoutType
                // by value.
                return (LayoutType)mLuaObject.getLayoutType();
            }

            set
            {
                mLuaObject.setLayoutType((int)value);
            }
        }

        #region 裁剪
        [Category("杂项")]
        [Description("")]
        public bool 剪裁
        {
            get
            {
                // Reads true only when clipping is on and the type is scissor, so with forced
                // no-clip active this reads false.
                return (bool)mLuaObject.isClippingEnabled() && (int)mLuaObject.getClippingType() == (int)LayoutClippingType.LAYOUT_CLIPPING_SCISSOR;
            }

            set
            {
                // Both clipping properties share one enabled flag and one type, so any write here,
                // even false, overwrites the type set by the other property.
                mLuaObject.setClippingEnabled(value);
                mLuaObject.setClippingType((int)LayoutClippingType.LAYOUT_CLIPPING_SCISSOR);
            }
        }

        [Category("杂项")]
        [Description("")]
        public bool 强制不剪裁
        {
            get
            {
                // Reads true only when clipping is on with the forced no-clip type.
                return (bool)mLuaObject.isClippingEnabled() && (int)mLuaObject.getClippingType() == (int)LayoutClippingType.LAYOUT_CLIPPING_FORCEDONTCLIPPING;
            }

            set
            {
                mLuaObject.setClippingEnabled(value);
                // Setting 强制不剪裁 to true and then 剪裁 to true leaves the type as scissor, so this
                // property then reads false.
                mLuaObject.setClippingType((int)LayoutClippingType.LAYOUT_CLIPPING_FORCEDONTCLIPPING);
            }
        }
        #endregion

        [Description("")]
        [Category("子控件布局")]
        public bool 背景跟随子元素
        {
            get
            {
                return (bool)mLuaObject.isUpdateBackgroundWithChildren();
            }

            set
            {
                mLuaObject.setUpdateBackgroundWithChildren(value);
            }
        }
    }
}
