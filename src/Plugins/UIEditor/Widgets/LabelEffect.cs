/*
 * Label effects with explicit values 0, 1 and 3; no member has the value 2, so casting 2 gives an
 * unnamed value.
 */
using Editor.Plugins.NodeEditor;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DynamicTypeDescriptor;
using LuaInterface;
using Editor.Plugins.NodeEditor.Widgets;

namespace Editor.Plugins.UIEditor.Widgets
{
    public enum LabelEffect
    {
        没效果 = 0,
        描边效果 = 1,
        发光效果 = 3
    }
}
