/*
 * Wraps a Lua transform track for a property grid. Its single Transform property builds a fresh
 * Transform wrapper on each read and passes the wrapped Lua object back on write.
 */
using Editor.Plugins.NodeEditor.Nodes;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.ComponentModel.DefaultProperty("ModelTransformTrack")]
    class ModelTransformTrack : BaseTrack
    {
        public ModelTransformTrack(dynamic luaObject)
        {
            mLuaObject = luaObject;
        }

        [System.ComponentModel.Description("模型位移操作节点")]
        [System.ComponentModel.Category("ModelTransformTrack")]
        public Transform Transform
        {
            get { return new Transform(mLuaObject.getTransform()); }
            // A null value throws here.
            set { mLuaObject.setTransform(value.mLuaObject); }
        }
    }
}
