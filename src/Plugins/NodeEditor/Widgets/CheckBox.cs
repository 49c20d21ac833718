/*
 * Exposes a cocos GUI check box, held as a dynamic Lua object, for editing in a property grid.
 * Each image property lazily builds one cached ImageFile from the Lua object plus the names of
 * that slot's loader, file-name getter and texture-type getter. The selection property passes
 * reads and writes straight to the Lua object. reloadImage blanks the five renderer sprites and
 * reloads each from the file name and type the Lua object reports.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using Editor.Plugins.UIEditor.Widgets;

namespace Editor.Plugins.NodeEditor.Widgets
{
    /// <summary>
    ///  对应于cocoGUi的CheckBox控件，复选框
    /// </summary>
    [DefaultPropertyAttribute("CheckBox")]
    public class CheckBox : Widget
    {
        public CheckBox()
        {

        }

        /// <summary>
        /// Both arguments are dynamic, so every member call made on them later is resolved only at
        /// run time. The properties and reloadImage use the stored objects, and the parameterless
        /// constructor leaves them unchanged.
        /// </summary>
        public CheckBox(dynamic lua, dynamic luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        [Category("复选框"), Description("图片文件名")]
        public ImageFile 底图资源
        {
            get
            {
                // The wrapper is built on first read and cached, so later reads return the same
                // instance. The other four image slots follow the same pattern with their own Lua
                // method names.
                if (_backgroundImage == null)
                {
                    this._backgroundImage = new ImageFile(mLuaObject, "loadTextureBackGround", "getBackGroundFileName", "getBackGroundTexType", "", "");
                }
                return this._backgroundImage;
            }
            set { }
        }

        [Category("复选框"), Description("图片文件名")]
        public ImageFile 按下底图
        {
            get
            {
                if (_BackGroundSelectedImage == null)
                {
                    this._BackGroundSelectedImage = new ImageFile(mLuaObject, "loadTextureBackGroundSelected", "getBackGroundSelectedFileName", "getBackGroundSelectedTexType", "", "");
                }
                return this._BackGroundSelectedImage;
            }
            set { }
        }

        [Category("复选框"), Description("图片文件名")]
        public ImageFile 禁用底图
        {
            get
            {
                if (_BackGroundDisabledImage == null)
                {
                    this._BackGroundDisabledImage = new ImageFile(mLuaObject, "loadTextureBackGroundDisabled", "getBackGroundDisabledFileName", "getBackGroundDisabledTexType", "", "");
                }
                return this._BackGroundDisabledImage;
            }
            set { }
        }

        [Category("复选框"), Description("图片文件名")]
        public ImageFile 标识图选中
        {
            get
            {
                if (_FrontCrossImage == null)
                {
                    this._FrontCrossImage = new ImageFile(mLuaObject, "loadTextureFrontCross", "getFrontCrossFileName", "getFrontCrossTexType", "", "");
                }
                return this._FrontCrossImage;
            }
            set { }
        }

        [Category("复选框"), Description("图片文件名")]
        public ImageFile 标识图未选中
        {
            get
            {
                if (_FrontCrossDisabledImage == null)
                {
                    this._FrontCrossDisabledImage = new ImageFile(mLuaObject, "loadTextureFrontCrossDisabled", "getFrontCrossDisabledFileName", "getFrontCrossDisabledTexType", "", "");
                }
                return this._FrontCrossDisabledImage;
            }
            set { }
        }

        [Category("测试"), Description("测试选中状态")]
        public bool 选中效果
        {
            get
            {
                // The value is read from the Lua object each time and not cached, so it shows the
                // engine's current state.
                return mLuaObject.getSelectedState();
            }
            set
            {
                mLuaObject.setSelectedState(value);
            }
        }

        /// <summary>
        /// Backing fields for the image properties; each stays null until its getter first runs.
        /// </summary>
        private ImageFile _backgroundImage;

        private ImageFile _BackGroundSelectedImage;

        private ImageFile _BackGroundDisabledImage;

        private ImageFile _FrontCrossImage;

        private ImageFile _FrontCrossDisabledImage;

        private void resetSprite(dynamic sprite)
        {
            // A null texture and a zero-size rect, rect(0, 0, 0, 0), leave the sprite empty, so
            // nothing of the previous texture remains before the next load.
            sprite.setTexture(null);
            sprite.setTextureRect(mLua.cc.rect(0, 0, 0, 0));
        }

        private void reloadImage()
        {
            // For each slot, the renderer is reset and then the loader is called with the file
            // name and type the object already holds. Resetting must come first, because resetting
            // after the load would blank the image that was just loaded.
            resetSprite(mLuaObject.getBackGroundRenderer());
            mLuaObject.loadTextureBackGround(mLuaObject.getBackGroundFileName(), mLuaObject.getBackGroundTexType());

            resetSprite(mLuaObject.getBackGroundSelectedRenderer());
            mLuaObject.loadTextureBackGroundSelected(mLuaObject.getBackGroundSelectedFileName(), mLuaObject.getBackGroundSelectedTexType());


            resetSprite(mLuaObject.getBackGroundDisabledRenderer());
            mLuaObject.loadTextureBackGroundDisabled(mLuaObject.getBackGroundDisabledFileName(), mLuaObject.getBackGroundDisabledTexType());


            resetSprite(mLuaObject.getFrontCrossRenderer());
            mLuaObject.loadTextureFrontCross(mLuaObject.getFrontCrossFileName(), mLuaObject.getFrontCrossTexType());


            resetSprite(mLuaObject.getFrontCrossDisabledRenderer());
            mLuaObject.loadTextureFrontCrossDisabled(mLuaObject.getFrontCrossDisabledFileName(), mLuaObject.getFrontCrossDisabledTexType());
        }
    }
}
