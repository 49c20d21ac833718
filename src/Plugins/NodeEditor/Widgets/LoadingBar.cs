/*
 * Exposes a progress-bar object to the editor's property grid. The two-argument constructor stores
 * both arguments in mLua and mLuaObject. Each property then forwards its reads and writes to
 * methods on mLuaObject, and only the image wrapper is kept locally.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using Editor.Plugins.UIEditor.Widgets;

namespace Editor.Plugins.NodeEditor.Widgets
{
    [System.ComponentModel.DefaultProperty("LoadingBar")]
    public class LoadingBar : Widget
    {
        /// <summary>
        /// Created on the first read of the image property and reused afterwards.
        /// </summary>
        private ImageFile _normalImage;
        public LoadingBar()
        {

        }
        public LoadingBar(Object lua, Object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        /// <summary>
        /// Sets the nine-slice flag to its opposite and then back, so it ends with its original
        /// value.
        /// </summary>
        private void reloadImage()
        {
            bool enabled = mLuaObject.isScale9Enabled();
            mLuaObject.setScale9Enabled(!enabled);
            mLuaObject.setScale9Enabled(enabled);
        }

        [Description(""),Category("进度条特性")]
        public bool 启用九宫格 {
            get { return mLuaObject.isScale9Enabled(); }
            set { mLuaObject.setScale9Enabled(value); }
        }
        [Category("进度条特性"), Description("")]
        public Rectangle 九宫格参数 {
            // Converts between the object's inset rectangle and a System.Drawing Rectangle through
            // EditorGlobal.Singleton.
            get { return EditorGlobal.Singleton.toRect(mLuaObject.getCapInsets()); }
            set { mLuaObject.setCapInsets(EditorGlobal.Singleton.toCCRect(value)); }
        }
        [Category("进度条特性")]
        [Description("图片文件名")]
        public ImageFile 图片文件
        {

            get
            {
                if (_normalImage == null)
                {
                    // Bound by method-name strings to the object's texture accessors.
                    _normalImage = new ImageFile(mLuaObject, "loadTexture", "getTextureFile", "getRenderBarTexType");
                }
                return _normalImage;
            }
            // Assigned values are discarded, so the getter keeps returning the cached wrapper.
            set
            {
            }
        }

        [Category("进度条特性")]
        [Description("")]
        public LoadingBarType 类型
        {
            get
            {
                // The cast to the enum is unchecked, so an unlisted integer passes through
                // unchanged.
                return (LoadingBarType)mLuaObject.getDirection();
            }
            set
            {
                mLuaObject.setDirection((int)value);
            }
        }

        [Category("进度条特性")]
        [Description("")]
        public int 进度
        {
            // If the percent is fractional, the cast drops the fraction, e.g. 42.9 becomes 42.
            get { return (int)mLuaObject.getPercent(); }
            set { mLuaObject.setPercent(value); }
        }

    }
}
