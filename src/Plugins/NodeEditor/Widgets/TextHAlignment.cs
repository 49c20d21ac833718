namespace Editor.Plugins.NodeEditor.Widgets
{
    /// <summary>
    /// Values follow the order: LEFT is 0, CENTER is 1, RIGHT is 2.
    /// </summary>
    public enum TextHAlignment
    {
        LEFT,               ///< Aligns text to the left
        CENTER,             ///< Aligns text to the center
        RIGHT               ///< Aligns text to the right
    }
}
