/*
 * Fit options, numbered 0 to 2 in declaration order.
 */
namespace Editor.Plugins.NodeEditor.Widgets
{
    public enum FitType
    {
        不自动缩放,
        缩放到屏幕大小,
        缩放到父节点大小
    }
}
