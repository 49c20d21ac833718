/*
 * Nine billboard origin values numbered 0 to 8 in declaration order, so reordering them changes
 * their integers.
 */
namespace Editor.Plugins.NodeEditor.Nodes
{
    enum BillboardOrigin
    {
        左上,
        上中,
        右上,
        左中,
        中间,
        右中,
        左下,
        下中,
        右下
    }
}
