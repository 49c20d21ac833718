/*
 * NONE is 0, and the nine alignment values after it are 1 to 9.
 */
namespace Editor.Plugins.NodeEditor.Widgets
{
    public enum RelativeAlign
    {
        NONE,     
        上左,     
        上中,     
        上右,     
        中左,     
        中间,     
        中右,     
        下左,     
        下中,     
        下右,     
    }
}
