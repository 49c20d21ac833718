/*
 * Two position types, numbered 0 and 1 in declaration order.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DynamicTypeDescriptor;
using LuaInterface;

namespace Editor.Plugins.NodeEditor.Widgets
{
    public enum PositionType
    {
        像素位置,
        百分比位置
    }
}
