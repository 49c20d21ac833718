/*
 * Exposes a font configuration to a property grid as editable properties, backed by a dynamically
 * typed Lua-side config object and a target node. Most setters write one field on the Lua object,
 * then pass the whole object back through the node's setFontConfig so the change takes effect. The
 * colour properties convert between System.Drawing.Color and the Lua colour value through
 * EditorGlobal.Singleton. The spacing property is the exception: it reads and writes padding on
 * the node directly.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Editor.EditorCore;

namespace Editor.Plugins.UIEditor.Widgets
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show these properties as nested children
    /// where a FontConfig appears as a property value.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DefaultPropertyAttribute("FontConfige")]
    public class FontConfig
    {
        /// <summary>
        /// All three fields are dynamic, so member accesses on them are bound at runtime; a missing
        /// member fails only when a property is read or set.
        /// </summary>
        dynamic mLuaObject;
        dynamic mLua;
        dynamic mTargetNode;

        public object getLuaObject() { return mLuaObject; }
        
        public FontConfig(object lua, object luaObject, object targetNode)
        {
            mLua = lua;
            mLuaObject = luaObject;
            mTargetNode = targetNode;
        }
      

        [Category("文本"), Description(""), Editor(typeof(UIFilenameEditor), typeof(UITypeEditor)), UIFilenameEditor.FileDialogFilterAttribute("字体文件(*.ttf;*.ttc)|*.ttf;*.ttc"+"|"+"*.*"+"|"+"*.*")]
        public string 字体 {
            get
            {
                return mLuaObject.fontFilePath;
            }
            set
            {
                mLuaObject.fontFilePath = value;
                // Changing the field alone is not enough; the full config object is re-sent so the
                // node applies it.
                mTargetNode.setFontConfig(mLuaObject);
            }
        }

        [Category("文本"), Description("")]
        public int 字号
        {
            get
            {
                // The explicit int cast is bound at runtime against the stored value's actual
                // type.
                return (int)mLuaObject.fontSize;
            }
            set
            {
                mLuaObject.fontSize = value;
                mTargetNode.setFontConfig(mLuaObject);
            }
        }

        [Category("文本"), Description(""), TypeConverter(typeof(HexColorConverter)), Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        public Color 字体颜色
        {
            get
            {
                return EditorGlobal.Singleton.toColorBy4B(mLuaObject.texColor);
            }
            set
            {
                mLuaObject.texColor = EditorGlobal.Singleton.toColor4B(value);
                mTargetNode.setFontConfig(mLuaObject);
            }
        }

        [Category("文本"), Description("")]
        public Point 文字间距
        {
            get
            {
                // X comes from the node's char padding and Y from its line padding, not from the
                // Lua object.
                return new Point((int)mTargetNode.getCharPadding(),(int)mTargetNode.getLinePadding());
            }
            set
            {
                // Because padding lives on the node, setFontConfig is not called here.
                mTargetNode.setPadding(value.X,value.Y);
            }
        }

        [Category("效果"), Description("")]
        public int 描边大小
        {
            get
            {
                return (int)mLuaObject.outlineSize;
            }
            set
            {
                mLuaObject.outlineSize = value;
                mTargetNode.setFontConfig(mLuaObject);
            }
        }
        [Category("效果"), Description(""), TypeConverter(typeof(HexColorConverter)), Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        public Color 描边颜色
        {
            get
            {
                return EditorGlobal.Singleton.toColorBy4B(mLuaObject.effectColor);
            }
            set
            {
                mLuaObject.effectColor = EditorGlobal.Singleton.toColor4B(value);
                mTargetNode.setFontConfig(mLuaObject);
            }
        }
    }
}
