/*
 * Two billboard rotation modes, BBR_VERTEX as 0 and BBR_TEXCOORD as 1.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DynamicTypeDescriptor;
using LuaInterface;
using Editor.Plugins.MaterialEditor;
namespace Editor.Plugins.NodeEditor.Nodes
{
    enum RotationType
    {
        BBR_VERTEX,
        BBR_TEXCOORD
    }
}
