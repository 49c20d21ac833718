/*
 * Forwards property-grid edits to a Lua track object: each getter and setter calls the matching
 * Lua method on every access, so nothing is cached. The expandable converter lets the grid unfold
 * these properties.
 */
using Editor.Plugins.NodeEditor.Nodes;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.ComponentModel.DefaultProperty("ModelAppearanceTrack")]
    class ModelAppearanceTrack : BaseTrack
    {
        public ModelAppearanceTrack(dynamic luaObject)
        {
            mLuaObject = luaObject;
        }

        [System.ComponentModel.Description("绑定目标信息类型")]
        [System.ComponentModel.Category("ModelAppearanceTrack")]
        public Binder BindTarget
        {
            get { return (Binder)mLuaObject.getBindTarget(); }
            // The binding goes to Lua as an int, and the getter casts the reply back to Binder.
            set { mLuaObject.setBindTarget((int)value); }
        }

        [System.ComponentModel.Description("是否朝向目标")]
        [System.ComponentModel.Category("ModelAppearanceTrack")]
        public bool Direction
        {
            get { return (bool)mLuaObject.getDirection(); }
            set { mLuaObject.setDirection(value); }
        }

        [System.ComponentModel.Description("模型位移操作节点")]
        [System.ComponentModel.Category("ModelAppearanceTrack")]
        public Transform Transform
        {
            // A new Transform wrapper is built on each read; the setter hands Lua the wrapped
            // object, so value must not be null.
            get { return new Transform(mLuaObject.getTransform()); }
            set { mLuaObject.setTransform(value.mLuaObject); }
        }
    }
}
