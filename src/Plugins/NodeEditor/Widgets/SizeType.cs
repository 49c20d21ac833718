/*
 * Two size modes, the first numbered 0 and the second 1.
 */
namespace Editor.Plugins.NodeEditor.Widgets
{
    public enum SizeType
    {
        像素尺寸,
        百分比尺寸
    }
}
