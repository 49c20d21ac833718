/*
 * Wraps a Lua-side object as an expandable property-grid entry, so the editor can view and change
 * its texture. Each read and write goes through Lua functions whose names are given to the
 * constructor: one loads a texture with a TextureType, one returns the current name, and one
 * returns the current type. The type query decides which of 图片文件 and PList图片 shows a name; the
 * other reads as "". Setters run the optional preload hook, then the load call, then the postload
 * hook. 图片集 keeps only a local path and registers its frames with the shared SpriteFrameCache.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Windows.Forms;
namespace Editor.Plugins.UIEditor.Widgets
{
    [DefaultProperty("ImageFile")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ImageFile
    {
        /// <summary>
        /// Held as dynamic so Lua functions can be looked up by name with an indexer and called
        /// with the object as first argument.
        /// </summary>
        private dynamic mLuaObject;
        private string _loadTextureFunction;
        private string _getTextureFunction;
        private string _getTextureTypeFunction;
        private string _preloadImageFunction;
        private string _postloadImageFunction;
        /// <summary>
        /// 返回这个对象在lua中对应的对象
        /// </summary>
        /// <returns>lua对象</returns>
        public object getLuaObject()
        {
            return mLuaObject;
        }
        /// <summary>
        /// Only set by the constructor from a cached frame or by the 图片集 setter; it is never read
        /// from the Lua object.
        /// </summary>
        private string _plistFile = "";
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="luaObject">lua对象</param>
        /// <param name="loadTextureFunction">加载纹理函数</param>
        /// <param name="getTextureFunction">获得纹理函数</param>
        /// <param name="getTextureTypeFunction">获得纹理类型函数</param>
        public ImageFile(object luaObject,string loadTextureFunction,string getTextureFunction,string getTextureTypeFunction, string postloadImageFunction = "postloadImage", string preloadImageFunction="")
        {
            mLuaObject = luaObject;
            _loadTextureFunction = loadTextureFunction;
            _getTextureFunction = getTextureFunction;
            _getTextureTypeFunction = getTextureTypeFunction;
            _preloadImageFunction = preloadImageFunction;
            _postloadImageFunction = postloadImageFunction;
            // When the object already shows a frame from an image set, the cache is asked which
            // plist that frame came from, so 图片集 starts filled in; if the frame isn't cached, the
            // field stays "".
            if(类型 == TextureType.PList文件)
            {
                dynamic cache = EditorGlobal.Singleton.global.cc.SpriteFrameCache.getInstance();
                dynamic frame = cache.getSpriteFrameByName(PList图片);
                if (frame != null)
                {
                    _plistFile = (string)frame.getPListFile();
                }
            }
        }
        void preloadImage()
        {
            // An empty name turns the hook off; by default preload is off and postload calls a
            // function named postloadImage.
            if(_preloadImageFunction != "")
            {
                mLuaObject[_preloadImageFunction](mLuaObject);
            }
 
        }
        void postloadImage()
        {
            if (_postloadImageFunction != "")
            {
                mLuaObject[_postloadImageFunction](mLuaObject);
            }
        }

        [Category("背景图"), Description("图片文件名")]
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [UIFilenameEditor.FileDialogFilter("图片文件(*.png;*.jpg)|*.png;*.jpg|*.*|*.*")]
        public string 图片文件
        {
            get
            {
                if (类型 == TextureType.图片文件)
                {
                    return (string)mLuaObject[_getTextureFunction](mLuaObject);
                }
                else
                {
                    return "";
                }
            }
            set
            {
                preloadImage();
                // The type is passed as its int value, since the Lua function receives plain
                // numbers.
                mLuaObject[_loadTextureFunction](mLuaObject, value, (int)TextureType.图片文件);
                postloadImage();
            }
        }
        private TextureType 类型
        {
            get
            {
                // Every read calls into Lua, so the type is never cached here.
                return (TextureType)mLuaObject[_getTextureTypeFunction].Call(mLuaObject);
            }
        }
        [Category("图片集"), Description("图片集")]
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [UIFilenameEditor.FileDialogFilter("图片集(*.plist)|*.plist")]
        public string 图片集
        {
            get
            {
                return _plistFile;
            }
            set
            {
                _plistFile = value;
                dynamic cache = EditorGlobal.Singleton.global.cc.SpriteFrameCache.getInstance();
                // Registering the frames lets later PList图片 names resolve; the Lua object itself
                // is not changed.
                cache.addSpriteFramesWithFile(value);
            }
        }
        [Category("图片"), Description("图片集文件")]
        [Editor(typeof(PListSelectorEditor), typeof(UITypeEditor))]
        public string PList图片
        {
            get
            {
                if (类型 == TextureType.PList文件)
                {
                    return (string)mLuaObject[_getTextureFunction](mLuaObject);
                }
                else
                {
                    return "";
                }
            }
            set
            {
                preloadImage();
                // Choosing nothing switches back to plain image mode with an empty file name,
                // rather than loading an empty frame name.
                if(value == "")
                {//若文件名为空表示使用小图
                    mLuaObject[_loadTextureFunction](mLuaObject, "", (int)TextureType.图片文件);
                }
                else
                {
                    mLuaObject[_loadTextureFunction](mLuaObject, value, (int)TextureType.PList文件); 
                }

                
                postloadImage();
            }
        }
    }
}
