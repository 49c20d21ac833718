/*
 * Four scroll direction choices, numbered 0 to 3.
 */
using System.ComponentModel;
using DynamicTypeDescriptor;
using LuaInterface;

namespace Editor.Plugins.NodeEditor.Widgets
{
    public enum SCROLLVIEW_DIR
    {
        不滑动,
        垂直滑动,
        水平滑动,
        任意滑动,
    };
}
