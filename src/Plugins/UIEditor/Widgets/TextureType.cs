/*
 * Two texture source kinds, numbered 0 and 1.
 */
namespace Editor.Plugins.UIEditor.Widgets
{
    public enum TextureType
    {
        图片文件,
        PList文件
    }
}
