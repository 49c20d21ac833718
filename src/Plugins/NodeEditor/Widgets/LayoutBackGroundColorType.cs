/*
 * Three background colour choices numbered 0 to 2 in declaration order.
 */
namespace Editor.Plugins.NodeEditor.Widgets
{
    public enum LayoutBackGroundColorType
    {
        无颜色,
        单色,
        渐变色
    }
}
