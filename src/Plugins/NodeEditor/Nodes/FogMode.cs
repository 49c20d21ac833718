/*
 * Fog modes numbered 0 to 3: none, linear, EXP and EXP2.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DynamicTypeDescriptor;
using LuaInterface;
using Editor.Plugins.MaterialEditor;
namespace Editor.Plugins.NodeEditor.Nodes
{
    public enum FogMode
    {
        FOG_NONE = 0,
        FOG_LINEAR = 1,
        FOG_EXP = 2,
        FOG_EXP2 = 3,
    }
}
