/*
 * Handles the editor form's menu and view events: bottom alignment, pausing the main view,
 * resizing the camera viewport and showing its size in the status bar, opening a resource folder
 * through a plugin, and exporting all game resources to a chosen folder.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Drawing.Design;

namespace Editor
{
	public partial class EditorForm : Form
	{
		private void MoveBottom_Click(object sender, EventArgs e)
		{
			EditorGlobal.Singleton.global.app.alignTool.MoveBottom ();
		}

		private void mEditorPanel_Resize (object sender, EventArgs e)
		{
			EditorView editor_panel = sender as EditorView;
            // The viewport resize waits until lua is set, but the status label is updated
            // independently of it.
            if (lua != null)
            {
                app.resize(editor_panel.Size.Width, editor_panel.Size.Height);
            }
			
			if (editor_panel != null && EditorUI.Singleton.statusLabel != null) {
				EditorUI.Singleton.statusLabel.Text = string.Format("相机视口大小：{0}x{1} 窗口大小：{2}x{3}", editor_panel.Size.Width, editor_panel.Size.Height, this.Size.Width, this.Size.Height);
			}
		}

		void PauseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			EditorUI.Singleton.mainView.pause();
		}

		void UI_Resource_MenuItem_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fbDlg = new FolderBrowserDialog();///文件夹选取对话框
			// The dialog starts in the res folder under the working directory.
			fbDlg.SelectedPath = Directory.GetCurrentDirectory()+"\\res";
			if (fbDlg.ShowDialog() != DialogResult.OK) {
				return;				
			}
			String selectPath = fbDlg.SelectedPath;
			
			//判断选取的路径是否是编辑器项目下的路径//
			string current = Directory.GetCurrentDirectory();
			// A result of -1 means the working directory string appears nowhere in the selected
			// path.
			int index = selectPath.LastIndexOf(current);
			if(index == -1){
				MessageBox.Show("选择的路径不在"+current+"目录下面");
				return;
			}
			
			// Open plugins are closed first; the plugin registered under the clicked item's text
			// then gets the folder.
			closeAllPlugin();
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			IPlugin plugin = mPlugins[item.Text];
			plugin.init();
			plugin.openFile(selectPath);
			
			mFileName = selectPath;
		}

		void 导出游戏所有资源ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fbDlg = new FolderBrowserDialog();///文件夹选取对话框
			if (fbDlg.ShowDialog() != DialogResult.OK) {
				return;				
			}
			String selectPath = fbDlg.SelectedPath;
			
			// Cancelling either dialog exports nothing.
			EditorGlobal.Singleton.app.exportAllRes (selectPath);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
