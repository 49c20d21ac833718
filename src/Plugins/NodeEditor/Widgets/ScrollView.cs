/*
 * Exposes a wrapped object's scroll settings as property-grid entries. Each getter reads from
 * mLuaObject and each setter writes straight back, so nothing is cached here and reads show the
 * object's current state.
 */
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Widgets
{
    [DefaultProperty("ScrollView")]
    public class ScrollView : Layout
    {
        public ScrollView()
        {

        }

        /// <summary>
        /// object mLua and object mLuaObject
        /// </summary>
        public ScrollView(object lua,object luaObject)
        {
            // The properties below use only mLuaObject, not mLua.
            mLua = lua;
            mLuaObject = luaObject;
        }


        /// <summary>
        /// if or not open bounce
        /// </summary>
        [Category("滑动特性"), Description("")]
        public bool 开启回弹
        {
            get
            {
                return mLuaObject.isBounceEnabled();
            }
            set
            {
                mLuaObject.setBounceEnabled(value);
            }
        }

        /// <summary>
        /// scrollview direction
        /// </summary>
        [Description(""), Category("滑动特性")]
        public SCROLLVIEW_DIR 滑动方向
        {
            get
            {
                // The object stores direction as an integer. The cast does no range check, so an
                // unknown value comes back as an unnamed SCROLLVIEW_DIR.
                return (SCROLLVIEW_DIR)mLuaObject.getDirection();
            }
            set
            {
                mLuaObject.setDirection((int)value);
            }
        }

        /// <summary>
        /// inner container size
        /// </summary>
        [Category("滑动特性"), Description("")]
        public System.Drawing.Size 滑动区域
        {
            get
            {
                // EditorGlobal.Singleton converts between the object's size type and
                // System.Drawing.Size in both directions.
                return EditorGlobal.Singleton.toSize(mLuaObject.getInnerContainerSize());
            }
            set
            {
                mLuaObject.setInnerContainerSize(EditorGlobal.Singleton.toCCSize(value));
            }
        }
    }
}
