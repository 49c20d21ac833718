/*
 * Exposes a slider's properties to a property editor by forwarding each read and write to the
 * script object held in mLuaObject. Simple values such as the nine-slice flag, the cap insets and
 * the percent pass straight through, with the insets converted between Rectangle and the engine
 * rectangle by EditorGlobal. Each texture slot is an ImageFile that is built on first read from
 * the script object plus the names of its load, file and type methods, then reused.
 */
using System.Drawing;

using Editor.Plugins.NodeEditor;
using Editor.Plugins.UIEditor.Widgets;

namespace Editor.Plugins.NodeEditor.Widgets
{
    /// <summary>
    /// 滑动条
    /// </summary>
    [System.ComponentModel.DefaultProperty("Slider")]
    public class Slider : Widget
    {
        /// <summary>
        /// Assigns nothing, so mLuaObject must be set some other way before any property is read.
        /// </summary>
        public Slider ()
        {}

        /// <summary>
        /// Stores both objects; every property below talks only to luaObject.
        /// </summary>
        public Slider (object lua, object luaObject)
        {
            mLua = lua; 
            mLuaObject = luaObject; 
        }

        /// <summary>
        /// 九宫格是否启用
        /// </summary>
        [System.ComponentModel.Description ("")]
        [System.ComponentModel.Category ("滑动条特性")]
        public bool 启用九宫格
        {
            get { return mLuaObject.isScale9Enabled (); }
            set { mLuaObject.setScale9Enabled (value); }
        }


        /// <summary>
        /// 九宫格数值
        /// </summary>
        [System.ComponentModel.Category ("滑动条特性")]
        [System.ComponentModel.Description ("")]
        public Rectangle 九宫格参数
        {
            get 
            { 
                // Reads the bar renderer's cap insets and converts them to a Rectangle for
                // display.
                return EditorGlobal.Singleton.toRect (mLuaObject.getCapInsetsBarRenderer ()); 
            }
            set 
            { 
                // Converts the edited Rectangle back to an engine rectangle and applies it through
                // setCapInsets.
                mLuaObject.setCapInsets (EditorGlobal.Singleton.toCCRect (value)); 
            }
        }


        /// <summary>
        /// Cached wrapper for the bar background; it stays null until the property is first read.
        /// </summary>
        ImageFile _bgImage;
        /// <summary>
        /// 底图资源
        /// </summary>
        [System.ComponentModel.Category ("滑动条特性")]
        [System.ComponentModel.Description ("图片文件名")]
        public ImageFile 底图资源 {
            get {
                if (_bgImage == null) {
                    // Passes the method names the wrapper uses to load the texture, read its file
                    // name and read its texture type.
                    _bgImage = new ImageFile (mLuaObject, "loadBarTexture", "getTextureFile", "getBarTexType");
                }
                return _bgImage;
            }
            // The setter discards the value, so the cached wrapper is never replaced by
            // assignment.
            set {
            }
        }

        ImageFile _SlidBallNormalImage;
        /// <summary>
        /// 滑动节点正常图
        /// </summary>
        [System.ComponentModel.Category ("滑动条特性")]
        [System.ComponentModel.Description ("图片文件名")]
        public ImageFile 节点正常状态 {
            get {
                if (_SlidBallNormalImage == null) {
                    // Built lazily like the background, so every read returns this same wrapper.
                    _SlidBallNormalImage = new ImageFile (mLuaObject, "loadSlidBallTextureNormal", "getSlidBallNormalTextureFile", "getBallNTexType");
                }
                return _SlidBallNormalImage;
            }
            set {
            }
        }

        ImageFile _SlidBallTexturePressedImage;
        /// <summary>
        /// 滑动节点按下图
        /// </summary>
        [System.ComponentModel.Description ("图片文件名")]
        [System.ComponentModel.Category ("滑动条特性")]
        public ImageFile 节点按下状态 {
            get {
                if (_SlidBallTexturePressedImage == null) {
                    _SlidBallTexturePressedImage = new ImageFile (mLuaObject, "loadSlidBallTexturePressed", "getSlidBallPressedTextureFile", "getBallNTexType");
                }
                return _SlidBallTexturePressedImage;
            }
            set {
            }
        }

        ImageFile _SlidBallTextureDisabledImage;
        /// <summary>
        /// 滑动节点禁用图
        /// </summary>
        [System.ComponentModel.Category ("滑动条特性")]
        [System.ComponentModel.Description ("图片文件名")]
        public ImageFile 节点禁用状态 {
            get {
                if (_SlidBallTextureDisabledImage == null) {
                    _SlidBallTextureDisabledImage = new ImageFile (mLuaObject, "loadSlidBallTextureDisabled", "getSlidBallDisabledTextureFile", "getBallNTexType");
                }
                return _SlidBallTextureDisabledImage;
            }
            set {
            }
        }

        ImageFile _ProgressBarTextureImage;
        /// <summary>
        /// 内部进度条
        /// </summary>
        [System.ComponentModel.Category ("滑动条特性")]
        [System.ComponentModel.Description ("图片文件名")]
        public ImageFile 内部进度条 {
            get {
                if (_ProgressBarTextureImage == null) {
                    // Uses the progress bar's own load, file and type method names.
                    _ProgressBarTextureImage = new ImageFile (mLuaObject, "loadProgressBarTexture", "getProgressBarTextureFile", "getProgressBarTexType");
                }
                return _ProgressBarTextureImage;
            }
            set {
            }
        }

        /// <summary>
        /// 进度数值
        /// </summary>
        [System.ComponentModel.Category ("滑动条特性")]
        [System.ComponentModel.Description ("")]
        public int 滑动进度
        {
            // If the percent comes back fractional, the int cast truncates it, so 42.7 shows as
            // 42.
            get { return (int)mLuaObject.getPercent (); }
            set { mLuaObject.setPercent (value); }
        }

    }
}
