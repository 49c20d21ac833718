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
}
