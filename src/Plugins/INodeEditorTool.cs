namespace Editor.Plugins
{
    /// <summary>
    /// Activate and deactivate are called when the tool is switched on and off.
    /// </summary>
    interface INodeEditorTool
    {
        string getName();

        /// <summary>
        /// 激活事件
        /// </summary>
        void activate();

        /// <summary>
        /// 反激活事件
        /// </summary>
        void deactivate();
    }
}
