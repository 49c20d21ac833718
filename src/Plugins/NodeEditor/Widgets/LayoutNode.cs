using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DynamicTypeDescriptor;
using LuaInterface;

namespace Editor.Plugins.NodeEditor.Widgets
{
    /// <summary>
    /// Pixel position is 0 and percent position is 1.
    /// </summary>
    public enum PositionType
    {
        像素位置,
        百分比位置
    }

    /// <summary>
    /// Pixel size is 0 and percent size is 1.
    /// </summary>
    public enum SizeType
    {
        像素尺寸,
        百分比尺寸
    }
}
