/*
 * Exposes a Lua-side image object to a property grid, grouped into image and border categories.
 * Each property forwards to a call on mLuaObject, so reads reflect the live object and writes
 * apply at once. mLua is used only to build border margins. The image file is handled by a lazily
 * created ImageFile wrapper rather than a plain value.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using Editor.Plugins.UIEditor.Widgets;

namespace Editor.Plugins.NodeEditor.Widgets
{
    [DefaultProperty("ImageView")]
    public class ImageView : Widget
    {
        public ImageView()
        {
        }
        /// <summary>
        /// Stores the Lua state, used to construct engine values, and the wrapped object that the
        /// properties read and write.
        /// </summary>
        public ImageView(object lua, object luaObject)
            : base()
        {
            mLua = lua;
            mLuaObject = luaObject;
        }
        private void reloadImage()
        {
            bool enabled = mLuaObject.isScale9Enabled();
            mLuaObject.setScale9Enabled(!enabled);
            mLuaObject.setScale9Enabled(enabled);
        }

        #region 图片
        [Category("图片"), Description("")]
        public bool 启用九宫格
        {
            get { return mLuaObject.isScale9Enabled(); }
            set { mLuaObject.setScale9Enabled(value); }
        }
        [Category("图片"), Description("")]
        public System.Drawing.Rectangle 九宫格参数
        {
            // Cap insets are converted between the grid's Rectangle and the engine's rect type
            // through the EditorGlobal converters, in both directions.
            get { return EditorGlobal.Singleton.toRect(mLuaObject.getCapInsets()); }
            set { mLuaObject.setCapInsets(EditorGlobal.Singleton.toCCRect(value)); }
        }
        #endregion

        #region 边框
        [Category("边框"), Description("")]
        public bool 启用边框
        {
            get { return mLuaObject.isBorderEnabled(); }
            set { mLuaObject.setBorderEnabled(value); }
        }
        [Category("边框"), Description("")]
        public float 边框左厚度
        {
            get { return (float)mLuaObject.getBorder().left; }
            set
            {
                // The border can only be replaced as a whole, so the current margin is read and
                // rebuilt with one side changed. For a border of 1,2,3,4 and a new left value of
                // 5, the call is margin(5,2,3,4). The other three border setters follow the same
                // pattern.
                dynamic border = mLuaObject.getBorder();
                mLuaObject.setBorder(mLua.cc.margin.Call(value, border.top, border.right, border.bottom));
            }
        }
        [Category("边框"), Description("")]
        public float 边框上厚度
        {
            get { return (float)mLuaObject.getBorder().top; }
            set
            {
                dynamic border = mLuaObject.getBorder();
                mLuaObject.setBorder(mLua.cc.margin.Call(border.left, value, border.right, border.bottom));
            }
        }
        [Category("边框"), Description("")]
        public float 边框右厚度
        {
            get { return (float)mLuaObject.getBorder().right; }
            set
            {
                dynamic border = mLuaObject.getBorder();
                mLuaObject.setBorder(mLua.cc.margin.Call(border.left, border.top, value, border.bottom));
            }
        }
        [Category("边框"), Description("")]
        public float 边框下厚度
        {
            get { return (float)mLuaObject.getBorder().bottom; }
            set
            {
                dynamic border = mLuaObject.getBorder();
                mLuaObject.setBorder(mLua.cc.margin.Call(border.left, border.top, border.right, value));
            }
        }
        #endregion

        [Description("图片文件名"), Category("图片")]
        public ImageFile 图片文件
        {
            get
            {
                // Created on first read and reused afterwards. The strings name the Lua methods
                // ImageFile calls to load the texture and to query its file and texture type.
                if (_normalImage == null)
                    _normalImage = new ImageFile(mLuaObject, "loadTexture", "getTextureFile", "getImageTexType");
                return _normalImage;
            }
            set {  }
        }

        #region data

        private ImageFile _normalImage;

        #endregion
    }
}
