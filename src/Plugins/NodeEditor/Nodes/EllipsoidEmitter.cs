/*
 * Wraps a scripted ellipsoid emitter, either adopting an existing object or creating one; size
 * editing is inherited from AreaEmitter.
 */
using System.ComponentModel;
using Editor.EditorCore;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("EllipsoidEmitter"),
      TypeConverter(typeof(ExpandableObjectConverter))]
    class EllipsoidEmitter : AreaEmitter
    {
        public EllipsoidEmitter(dynamic luaObject)
        {
            mLuaObject = luaObject;
        }

        public EllipsoidEmitter()
        {
        }

        public override void CreateLuaObject()
        {
            // Creates a new object through the global cc table and replaces any object already
            // held.
            mLuaObject = EditorGlobal.Singleton.global.cc.EllipsoidEmitter.create();
        }
    }
}
