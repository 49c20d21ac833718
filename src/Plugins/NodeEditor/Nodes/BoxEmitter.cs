/*
 * Lets a property grid edit a Lua-side box emitter. An instance either adopts an existing Lua
 * object or builds one through CreateLuaObject. Its single property hands reads and writes to that
 * object's inner-size accessors, converting between PointF and the engine point type on each
 * access.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
namespace Editor.Plugins.NodeEditor.Nodes
{
    [TypeConverter(typeof(ExpandableObjectConverter)), DefaultProperty("BoxEmitter")]
    class BoxEmitter : AreaEmitter
    {
        public BoxEmitter(object luaObject)
        {
            mLuaObject = luaObject;
        }
        public BoxEmitter()
        {
        }
        public override void CreateLuaObject()
        {
            this.mLuaObject = EditorGlobal.Singleton.@global.cc.BoxEmitter.create();
        }

        [Category("BoxEmitter"), TypeConverter(typeof(PointFConverter))]
        [Description("取值范围为[0, 1],取0时表示矩形体，取1表示矩形，取之间值表示矩形环")]
        public PointF 空心区域比例
        {
            get
            {
                // Nothing is cached here, so each read goes back to the Lua object and shows any
                // change made on that side.
                return EditorGlobal.Singleton.toPointF(this.mLuaObject.getInnerSize());
            }
            set
            {
                this.mLuaObject.setInnerSize(EditorGlobal.Singleton.toCCPointF(value));
            }
        }
    }
}
