/*
 * Wraps a scripted cylinder emitter, either adopting an existing object or creating one; size
 * editing is inherited from AreaEmitter.
 */
using System.ComponentModel;
using Editor.EditorCore;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("CylinderEmitter"),
      TypeConverter(typeof(ExpandableObjectConverter))]
    class CylinderEmitter : AreaEmitter
    {
        public CylinderEmitter(dynamic luaObject)
        {
            // An adopted object is kept as is, so CreateLuaObject is not needed.
            mLuaObject = luaObject;
        }

        public CylinderEmitter()
        {
        }

        public override void CreateLuaObject()
        {
            mLuaObject = EditorGlobal.Singleton.global.cc.CylinderEmitter.create();
        }
    }
}
