/*
 * Particle emitter for a point emitter, expandable in the property grid; it either wraps a given
 * Lua object or, through CreateLuaObject, gets a new one from the global Lua
 * cc.PointEmitter.create().
 */
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("PointEmitter"),
      TypeConverter(typeof(ExpandableObjectConverter))]
    class PointEmitter : ParticleEmitter
    {
        public PointEmitter(object luaObject)
        {
            mLuaObject = luaObject;
        }

        public PointEmitter()
        {
        }

        public override void CreateLuaObject()
        {
            mLuaObject = EditorGlobal.Singleton.global.cc.PointEmitter.create();
        }
    }
}
