/*
 * Exposes a script-side linear layout parameter object to the property grid, with gravity and the
 * two fill flags as properties whose getters and setters forward through dynamic calls on the
 * wrapped object.
 */
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Widgets
{
    [DefaultProperty("LinearLayoutParameter")]
    public class LinearLayoutParameter : LayoutParameter
    {
        public LinearLayoutParameter()
        {
        }

        public LinearLayoutParameter(object lua, dynamic luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        [Description("")]
        [Category("LinearLayoutParameter")]
        public LinearGravity Gravity
        {
            // Gravity crosses the dynamic boundary as an integer: the getter casts the returned
            // value to LinearGravity, and the setter passes the enum's integer value.
            get { return (LinearGravity)mLuaObject.getGravity(); }
            set { mLuaObject.setGravity((int)value); }
        }

        [Description("使用父容器的剩余宽度填充这个控件的宽度")]
        [Category("RelativeLayoutParameter")]
        public bool FillWidth
        {
            get { return (bool)mLuaObject.isFillWidth(); }
            set { mLuaObject.setFillWidth(value); }
        }

        [Description("使用父容器的剩余高度填充这个控件的高度")]
        [Category("RelativeLayoutParameter")]
        public bool FillHeight
        {
            get { return (bool)mLuaObject.isFillHeight(); }
            set { mLuaObject.setFillHeight(value); }
        }
    }
}
