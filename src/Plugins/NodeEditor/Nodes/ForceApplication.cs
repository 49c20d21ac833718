/*
 * Two ways of applying a force, FA_AVERAGE as 0 and FA_ADD as 1.
 */
namespace Editor.Plugins.NodeEditor.Nodes
{
    public enum ForceApplication
    {
        FA_AVERAGE,
        FA_ADD
    }
}
