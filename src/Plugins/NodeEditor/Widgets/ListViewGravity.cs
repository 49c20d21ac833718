/*
 * Six list view gravity values numbered 0 to 5: left, right and horizontal centre, then top,
 * bottom and vertical centre.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DynamicTypeDescriptor;
using LuaInterface;

namespace Editor.Plugins.NodeEditor.Widgets
{
    public enum ListViewGravity
    {
        LISTVIEW_GRAVITY_LEFT,
        LISTVIEW_GRAVITY_RIGHT,
        LISTVIEW_GRAVITY_CENTER_HORIZONTAL,
        LISTVIEW_GRAVITY_TOP,
        LISTVIEW_GRAVITY_BOTTOM,
        LISTVIEW_GRAVITY_CENTER_VERTICAL
    }
}
