/*
 * Two outline modes, numbered 0 and 1.
 */
namespace Editor.Plugins.MaterialEditor
{
    public enum OutLineMode
    {
        OUTLINE = 0,                                //描边
        OUTLINE_WITH_Z = 1,                     //进行了z值处理得描边
    }
}
