/*
 * Property id attribute for particle emitter properties: its target lookup climbs the property
 * grid from the edited item until an item's value is a ParticleEmitter, then returns that
 * emitter's Lua object, or null once the root is passed without one.
 */
using System;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Nodes
{
    /// <summary>
    /// 发射器属性的 id, getTarget 返回所在发射器的 lua 对象
    /// </summary>
    class ParticleEmitterIdAttribute : PropertyIdAttribute
    {
        public ParticleEmitterIdAttribute(int id)
            : base(id)
        {
        }

        public override Object getTarget(GridItem item)
        {
            ParticleEmitter emitter = item.Value as ParticleEmitter;
            if (emitter != null)
            {
                return emitter.mLuaObject;
            }
            else if (item.Parent != null)
            {
                // One recursion per grid level, so an item nested several levels under an emitter
                // still resolves to that emitter.
                return getTarget(item.Parent);
            }
            return null;
        }
    }
}
