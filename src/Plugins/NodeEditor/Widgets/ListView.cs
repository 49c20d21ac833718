/*
 * Lets a property grid edit a list widget, with every property reading or writing the wrapped
 * object directly and caching nothing, so each edit reaches that object at once and each read
 * reflects its current state.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

namespace Editor.Plugins.NodeEditor.Widgets
{
    /// <summary>
    /// 列表框
    /// </summary>
    [DefaultProperty("ListView")]
    public class ListView : ScrollView
    {
        public ListView() 
            : base() 
        {

        }

        /// <summary>
        /// Stores the object that each property below dereferences.
        /// </summary>
        public ListView(Object lua, Object luaObject)
            : this()
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        [Category("子控件布局")]
        [Description("")]
        public ListViewGravity 子控件布局
        {
            get
            {
                // Gravity crosses as an int, and the cast maps it to ListViewGravity by numeric
                // value, so a number with no named member passes through unchecked.
                return (ListViewGravity)mLuaObject.getGravity();
            }
            set
            {
                mLuaObject.setGravity((int)value);
            }
        }

        [Category("子控件布局")]
        [Description("")]
        public Single 子控件间隔
        {
            get
            {
                return (Single)mLuaObject.getItemsMargin();
            }
            set
            {
                mLuaObject.setItemsMargin(value);
            }
        }

        /// <summary>
        /// Read-only and hidden from the property grid; it converts the inner container size on
        /// every read.
        /// </summary>
        [Browsable(false)]
        public Size 滑动区域
        {
            get
            {
                return EditorGlobal.Singleton.toSize(mLuaObject.getInnerContainerSize());
            }
        }
    }
}
