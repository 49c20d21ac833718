/*
 * Layout parameter kinds, LAYOUT_PARAMETER_NONE as 0 up to LAYOUT_PARAMETER_RELATIVE as 2.
 */
namespace Editor.Plugins.NodeEditor.Widgets
{
    enum LayoutParameterType
    {
        LAYOUT_PARAMETER_NONE,
        LAYOUT_PARAMETER_LINEAR,
        LAYOUT_PARAMETER_RELATIVE
    }
}
