/*
 * Exposes a ribbon-trail definition, held as a dynamic script object, to a property grid where it
 * can expand as a nested entry. Each getter reads a field from mLuaObject and casts it to the type
 * the grid shows. Each setter writes the field and then calls saveValue, which passes the whole
 * object back through mLua together with the ribbon taken from mTargetNode.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace Editor.Plugins.UIEditor.Nodes
{
    //刀光信息
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DefaultProperty("RibbonDefine")]
    public class RibbonDefine
    {
        private dynamic mLuaObject;
        private dynamic mLua;
        private dynamic mTargetNode;

        /// <summary>
        /// Returns the same object the properties write into, so it reflects every edit made
        /// through the grid.
        /// </summary>
        public object getLuaObject()
        {
            return mLuaObject;
        }

        public RibbonDefine(object lua, object luaObject, object targetNode)
        {
            mLua = lua;
            mLuaObject = luaObject;
            mTargetNode = targetNode;
        }

        /// <summary>
        /// Runs after every setter and sends the entire object rather than only the changed field,
        /// so the target ribbon gets the full current set of values each time.
        /// </summary>
        void saveValue()
        {
            mLua.setRibbonDefine(mTargetNode.getRibbon(), mLuaObject);
        }

        [Category("RibbonDefineRibbonDefine")]
        [DescriptionAttribute("刀光的最大长度，超过该值时，刀光要开始删减")]
        public float maxLength
        {
            get { return (float)mLuaObject.maxLength; }
            set { mLuaObject.maxLength = value; saveValue(); }
        }

        [Category("RibbonDefineRibbonDefine")]
        [DescriptionAttribute("刀光的差值方式")]
        public InterpMode interpMode
        {
            // The script stores the mode as an integer, so the getter casts it to InterpMode and
            // the setter casts it back; an integer with no matching member comes through as an
            // unnamed enum value.
            get { return (InterpMode)mLuaObject.interpMode; }
            set { mLuaObject.interpMode = (int)value; saveValue(); }
        }

        [Category("RibbonDefineRibbonDefine")]
        [DescriptionAttribute("刀光宽度的一半")]
        public float width
        {
            get { return (float)mLuaObject.width; }
            set { mLuaObject.width = value; saveValue(); }
        }

        [Category("RibbonDefineRibbonDefine")]
        [DescriptionAttribute("列表一颜色：刀光一边的颜色")]
        [Editor(typeof(Editor.EditorCore.CustomColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(HexColorConverter))]
        public Color colourUp
        {
            // The editor's global singleton converts colors: toColor4F when writing and toColor
            // when reading.
            get { return Editor.EditorGlobal.Singleton.toColor( mLuaObject.colourUp ); }
            set { mLuaObject.colourUp = Editor.EditorGlobal.Singleton.toColor4F(value); saveValue(); }
        }

        [Category("RibbonDefineRibbonDefine")]
        [DescriptionAttribute("列表二颜色：刀光另一边的颜色")]
        [Editor(typeof(Editor.EditorCore.CustomColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(HexColorConverter))]
        public Color colourDown
        {
            get { return Editor.EditorGlobal.Singleton.toColor(mLuaObject.colourDown); }
            set { mLuaObject.colourDown = Editor.EditorGlobal.Singleton.toColor4F(value); saveValue(); }
        }

        [Category("RibbonDefineRibbonDefine")]
        [DescriptionAttribute("每秒收集多少个点")]
        public float pointsPerSecond
        {
            get { return (float)mLuaObject.pointsPerSecond; }
            set { mLuaObject.pointsPerSecond = value; saveValue(); }
        }


        [Category("RibbonDefineRibbonDefine")]
        [DescriptionAttribute("分割线的数量：此值越大刀光越细腻(消耗也就越大，建议此值不要超过2)")]
        public float splitLineNum
        {
            // This is a count but is exposed as a float, matching the cast applied to the script
            // value.
            get { return (float)mLuaObject.splitLineNum; }
            set { mLuaObject.splitLineNum = value; saveValue(); }
        }

        [Category("RibbonDefineRibbonDefine")]
        [DescriptionAttribute("刀光是否需要关键帧插值，此值为false则刀光只会用每帧收集的点来画,否则进行关键帧插值来画")]
        public bool interpolation
        {
            get { return (bool)mLuaObject.interpolation; }
            set { mLuaObject.interpolation = value; saveValue(); }
        }
    }
}
