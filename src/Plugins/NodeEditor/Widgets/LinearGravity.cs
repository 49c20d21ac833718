/*
 * NONE is 0, and the six gravity values after it are 1 to 6.
 */
namespace Editor.Plugins.NodeEditor.Widgets
{
    public enum LinearGravity
    {
        NONE = 0,
        纵向左对齐 ,
        横向上对齐 ,
        纵向右对齐 ,
        横向下对齐 ,
        横向居中 ,
        纵向居中 
    }
}
