/*
 * Thin wrapper over Debug.WriteLine, which only emits in builds that define DEBUG.
 */
namespace Editor.EditorCore
{
    /// <summary>
    /// 日志输出, 写到调试输出窗口
    /// </summary>
    public class LogTool
    {
        public LogTool()
        {
        }

        public void WriteLine(object value)
        {
            System.Diagnostics.Debug.WriteLine(value);
        }
    }
}
