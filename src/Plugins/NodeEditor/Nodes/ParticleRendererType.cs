/*
 * Internal particle renderer kinds, with billboard as 0 and effect as 1.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DynamicTypeDescriptor;
using LuaInterface;

namespace Editor.Plugins.NodeEditor.Nodes
{
    enum ParticleRendererType
    {
        BillBoardParticle,
        EffectParticle
    }
}
