/*
 * Exposes one engine widget, reached through mLuaObject, to a property grid. Each property
 * forwards its get and set to an engine method and converts the result to an enum, float, PointF
 * or SizeF. 位置 and 尺寸 first read 位置类型 and 尺寸类型 to choose between absolute and percent calls, so
 * those type properties decide what the numbers mean. 布局 looks at the parent's layout type to pick
 * which parameter wrapper to build. The attributes group the properties into categories and attach
 * converters and editors.
 */
using System.Drawing;
using System.ComponentModel;
using static Editor.UIFilenameEditor;
using System.Drawing.Design;
namespace Editor.Plugins.NodeEditor.Widgets
{
    [DefaultProperty("Widget")]
    public class Widget:Nodes.Node2D
    {
        public Widget()
        {

        }

        /// <summary>
        /// Every property below calls through mLuaObject, and the setters that build points or
        /// sizes also need mLua to reach cc.p and cc.size.
        /// </summary>
        public Widget(dynamic lua, dynamic luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        [Category("Widget"), Description("水平翻转")]
        public bool 水平翻转
        {
            get { return mLuaObject.isFlippedX(); }
            set { mLuaObject.setFlippedX(value); }
        }

        [Category("Widget"), Description("垂直翻转")]
        public bool 垂直翻转
        {
            get { return mLuaObject.isFlippedY(); }
            set { mLuaObject.setFlippedY(value); }
        }

        [Category("Widget"), Description("交互（是否响应触摸事件）")]
        public bool 交互
        {
            get { return mLuaObject.isTouchEnabled(); }
            set { mLuaObject.setTouchEnabled(value); }
        }


        [Category("Widget"), Description("")]
        public int ActionTag
        {
            get { return (int)mLuaObject.getActionTag(); }
            set { mLuaObject.setActionTag(value); }
        }

        [Category("Position"),Description("位置类型")]
        public PositionType 位置类型
        {
            // The engine's integer is cast straight to PositionType and back, so the enum's values
            // must match the engine's numbering.
            get { return (PositionType)mLuaObject.getPositionType(); }
            set { mLuaObject.setPositionType((int)value); }
        }

        [Category("Position"),Description("Z轴位置，对于界面一般不要改")]
        public float Z位置
        {
            get { return (float)mLuaObject.getTranslationZ(); }
            set { mLuaObject.setTranslationZ(value); }
        }

        [Category("Position"),PropertyId(100),Description("相对位置"),TypeConverter(typeof(PointFConverter))]
        public PointF 位置 
        {
            get {
                // Percent positions come from the engine as fractions and are shown as 0 to 100. A
                // stored 0.25 reads as 25, and writing 25 sends 0.25 through setPositionPercent.
                if (位置类型 == PositionType.百分比位置)
                    return new PointF((float)mLuaObject.getPositionPercent().x*100, (float)mLuaObject.getPositionPercent().y * 100);
                return new PointF((float)mLuaObject.getPositionX(), (float)mLuaObject.getPositionY()); 
            }
            set { 
                if (位置类型 == PositionType.百分比位置)
                    mLuaObject.setPositionPercent(mLua.cc.p.Call(value.X/100, value.Y/100));
                else
                    mLuaObject.setPosition(mLua.cc.p.Call(value.X, value.Y)); 
            }
        }

        [Category("Size"),Description("尺寸类型")]
        public SizeType 尺寸类型
        {
            get { return (SizeType)mLuaObject.getSizeType(); }
            set { mLuaObject.setSizeType((int)value); }
        }

         [Category("Size"),Description("根据内容大小来决定本节点的尺寸大小，忽略手工设定的尺寸")]
        public bool 自动尺寸
        {
            get { return mLuaObject.isIgnoreContentAdaptWithSize(); }
            set { mLuaObject.ignoreContentAdaptWithSize(value); }
        }

        [Category("Size"),PropertyId(200),Description("像素尺寸")]
        public SizeF 尺寸
        {
            get 
            {
                // In pixel mode the width and height come unchanged from getSize. In percent mode
                // the x and y of getSizePercent are multiplied by 100, so 0.5 is shown as 50.
                if (尺寸类型 == SizeType.像素尺寸)
                {
                    return new SizeF((float)mLuaObject.getSize().width, (float)mLuaObject.getSize().height);
                }
                else
                {
                    return new SizeF((float)mLuaObject.getSizePercent().x*100, (float)mLuaObject.getSizePercent().y*100);
                }

            }
            set 
            {
                // Pixel sizes are built with cc.size. Percent sizes are built with cc.p, each part
                // divided by 100.
                if (尺寸类型 == SizeType.像素尺寸)
                    mLuaObject.setSize(mLua.cc.size.Call(value.Width, value.Height));
                else
                    mLuaObject.setSizePercent(mLua.cc.p.Call(value.Width/100,value.Height/100));

            }
        }

        [Description("尺寸类型"), Category("布局")]
        public LayoutParameter 布局
        {
            get 
            {
                  // The parent's getLayoutType is only called when the parent's Lua object has
                  // that member; otherwise the getter falls through to null.
                  if(mLuaObject.getParent().getLayoutType!=null)
                  {
                       LayoutType layoutType=(LayoutType)mLuaObject.getParent().getLayoutType();
                       // Linear and relative parameters are cast with tolua to their concrete type
                       // before wrapping, so the grid can show their own fields. The two free
                       // linear types get the base LayoutParameter wrapper without a cast.
                       if(layoutType==LayoutType.线性横向 || layoutType==LayoutType.线性纵向)
                       {
                            var layout=mLuaObject.getLayoutParameter();
                            if(layout!=null)
                                  return new LinearLayoutParameter(mLua, mLua.tolua.cast.Call(layout,"cc.LinearLayoutParameter"));
                       }
                       
                       if(layoutType==LayoutType.线性横向自由 || layoutType==LayoutType.线性纵向自由)
                       {
                            var layout=mLuaObject.getLayoutParameter();
                            if(layout!=null)
                                return new LayoutParameter(mLua, layout);
                       }
                              

                       if(layoutType==LayoutType.相对布局)
                       {
                            var layout=mLuaObject.getLayoutParameter();
                            if(layout!=null)
                                return new RelativeLayoutParameter(mLua, mLua.tolua.cast.Call(layout,"cc.RelativeLayoutParameter"));
                       }
                  }
                  // Null is returned when the parent has no getLayoutType, the layout type matches
                  // none of the five handled cases, or the widget has no layout parameter.
                  return null;
            }
            // The engine object inside the grid's wrapper is handed to the engine; the getter
            // builds a new wrapper on every read.
            set { mLuaObject.setLayoutParameter(value.mLuaObject); }
        }

        [Category("测试"),Description("测试是否Enable")]
        public bool 变灰效果
        {
            // The value is inverted: true here means isEnabled is false, and setting true calls
            // setEnabled(false).
            get { return !mLuaObject.isEnabled(); }
            set { mLuaObject.setEnabled(!value); }
        }

        [Category("测试"),Description("测试是否Bright")]
        public bool 禁用效果
        {
            // Also inverted: true means isBright is false.
            get { return !mLuaObject.isBright(); }
            set { mLuaObject.setBright(!value); }
        }

        [Category("测试"),Description("测试是否高亮状态")]
        public bool 按下效果
        {
            // Unlike the two properties above, this one maps isHighlighted directly, with no
            // inversion.
            get { return mLuaObject.isHighlighted(); }
            set { mLuaObject.setHighlighted(value); }
        }

        /// <summary>
        /// UIFilenameEditor opens the file picker, and the FileDialogFilter limits its choices to
        /// wav, mp3 and ogg files.
        /// </summary>
        [Category("测试"),Description("按下去时播放的音效文件"),
            Editor(typeof(UIFilenameEditor), typeof(UITypeEditor)),
            FileDialogFilter("声音文件(*.wav;*.mp3;*.ogg)|*.wav;*.mp3;*.ogg")]
        public string 按下音效
        {
            get
            {
                var ret = mLuaObject.getClickSoundFile();
                // A null file name from the engine is turned into an empty string, so the grid
                // shows blank text.
                return ret == null ? "" : ret;
            }
            set { mLuaObject.setClickSoundFile(value); }
        }
    
    }
}
