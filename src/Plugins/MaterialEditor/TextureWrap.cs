namespace Editor.Plugins.MaterialEditor
{
    /// <summary>
    /// Only two wrap modes are offered; the values are the stored codes.
    /// </summary>
    public enum TextureWrap
    {
        REPEAT = 0x2901,
        CLAMP = 0x812F
    };
}
