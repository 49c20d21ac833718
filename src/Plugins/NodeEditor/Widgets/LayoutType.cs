/*
 * Six layout kinds numbered 0 to 5 in declaration order.
 */
namespace Editor.Plugins.NodeEditor.Widgets
{
    public enum LayoutType
    {
        绝对布局,
        线性纵向,
        线性横向,
        相对布局,
        线性横向自由,
        线性纵向自由,
    }
}
