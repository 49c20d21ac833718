/*
 * Three interpolation modes, numbered 0 to 2 in declaration order.
 */
namespace Editor.Plugins.UIEditor.Nodes
{
    public enum InterpMode
    {
        线性插值,
        曲线插值,
        不插值
    }
}
