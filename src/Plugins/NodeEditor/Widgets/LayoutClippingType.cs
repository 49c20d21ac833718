/*
 * Three clipping modes, LAYOUT_CLIPPING_STENCIL as 0 up to LAYOUT_CLIPPING_FORCEDONTCLIPPING as 2,
 * in declaration order.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DynamicTypeDescriptor;

using LuaInterface;
using Editor.Plugins.NodeEditor.Nodes;

namespace Editor.Plugins.NodeEditor.Widgets
{ 
    public enum LayoutClippingType
    {
        LAYOUT_CLIPPING_STENCIL,
        LAYOUT_CLIPPING_SCISSOR,
        LAYOUT_CLIPPING_FORCEDONTCLIPPING
    }
}
