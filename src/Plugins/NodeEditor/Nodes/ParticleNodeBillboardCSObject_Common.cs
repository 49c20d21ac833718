using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DynamicTypeDescriptor;
using LuaInterface;

namespace Editor.Plugins.NodeEditor.Nodes
{
    /// <summary>
    /// Implicit values: BillBoardParticle is 0.
    /// </summary>
    enum ParticleRendererType
    {
        BillBoardParticle,
        EffectParticle
    }

    /// <summary>
    /// Implicit values 0 to 4 follow the declaration order.
    /// </summary>
    enum BillboardType
    {
        BBT_POINT,
        BBT_ORIENTED_COMMON,
        BBT_ORIENTED_SELF,
        BBT_PERPENDICULAR_COMMON,
        BBT_PERPENDICULAR_SELF
    }
}
