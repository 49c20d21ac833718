namespace Editor.Plugins.NodeEditor.Widgets
{
    /// <summary>
    /// Values follow the order: TOP is 0, CENTER is 1, BOTTOM is 2.
    /// </summary>
    public enum TextVAlignment
    {
        TOP,                ///< Align text to the top
        CENTER,             ///< Align text to the center
        BOTTOM              ///< Align text to the bottom
    }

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
