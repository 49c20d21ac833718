/*
 * Starts the editor by setting visual style and text rendering defaults, then running the main
 * form with the command-line arguments.
 */
using System;
using System.Windows.Forms;

namespace Editor
{
    public static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Must run before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new EditorForm(args));
        }
    }
}
