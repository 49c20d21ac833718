/*
 * Five billboard types numbered 0 to 4 in declaration order, BBT_POINT being 0.
 */
namespace Editor.Plugins.NodeEditor.Nodes
{
    enum BillboardType
    {
        BBT_POINT,
        BBT_ORIENTED_COMMON,
        BBT_ORIENTED_SELF,
        BBT_PERPENDICULAR_COMMON,
        BBT_PERPENDICULAR_SELF
    }
}
