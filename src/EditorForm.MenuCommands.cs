/*
 * Menu and toolbar handlers for the editor window route file commands through the plugin
 * dictionary mPlugins, which is keyed by plugin name. New, Open and Save act on whichever plugins
 * claim the file. Opening first closes every plugin that has an open file, then initializes and
 * opens each plugin that accepts the name, while saving hands the file to the first plugin that
 * accepts it. mFileName holds the current path and is empty for a new document, which makes Save
 * fall back to Save As. Other handlers forward to camera, alignment, material, curve and
 * animation-clip tools, and the timer ticks the timeline and then calls updateCC.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Editor.EditorCore;
using Editor.EditorCore.AnimationEditor;
using Editor.Properties;

namespace Editor
{
    public partial class EditorForm : Form
    {
        private void addPlugin(IPlugin plugin)
        {
            // Indexer assignment, so adding a second plugin with the same name replaces the first
            // instead of throwing.
            mPlugins[plugin.getName()] = plugin;
        }

        private void removePlugin(IPlugin plugin)
        {
            // The plugin is shut down before its entry is removed, and removal uses the same
            // getName key as addPlugin.
            plugin.shutdown();

            mPlugins.Remove(plugin.getName());
        }

        private void TimerTick(object sender, EventArgs e)
        {
            // Each tick advances the timeline first and then calls updateCC; the stopCC call in
            // the closing handler pairs with these calls.
            mTimeline.Tick();

            Lua52.LuaDLL.updateCC();
        }

        private void EditorFormFormClosing( object sender, FormClosingEventArgs e )
        {
            // Runs in FormClosing, before the form is actually closed.
            Lua52.LuaDLL.stopCC();
        }

        private void EditorFormFormClosed( object sender, FormClosedEventArgs e )
        {
        }

        #region 文件操作
        // 保存文件
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // No path yet, either from a new document or because nothing was opened, so the user
            // is asked for one.
            if (string.IsNullOrEmpty(mFileName))
            {
                saveAsToolStripMenuItem_Click(sender, e);
                return;
            }

            // saveFile returns false when no plugin accepts the name, and the user then picks
            // another name through Save As.
            if (!saveFile(mFileName))
            {
                saveAsToolStripMenuItem_Click(sender, e);
            }
        }

		// 保存文件
		private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            String filter = "";
            // Only plugins with an open file add their save formats, so the dialog offers formats
            // for the current document only.
            foreach (KeyValuePair<string, IPlugin> pair in mPlugins)
            {
                IPlugin plugin = pair.Value;
                if (!plugin.isFileOpened())
                {
                    continue;
                }

                Dictionary<string, string> allFilters = plugin.getSupportSaveExt();
                foreach (KeyValuePair<string, string> p in allFilters)
                {
                    // Each entry maps an extension to a description; key "xml" with value "Scene"
                    // appends "Scene(*.xml)|*.xml|".
                    filter += p.Value + "(*." + p.Key + ")|*." + p.Key + "|";
                }
            }

            // When no plugin has an open file, the filter is empty and no dialog is shown.
            if (filter.Length == 0)
            {
                return;
            }

            // Drops the trailing '|' left by the loop; the Filter property rejects a filter with
            // an unpaired part.
            filter = filter.Remove(filter.Length - 1);

            saveDialog.Filter = filter;

            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                saveFile(saveDialog.FileName);
                // The chosen path becomes the current file and is appended to the window title.
                mFileName = saveDialog.FileName;
                this.Text = "手游编辑器" + saveDialog.FileName;
            }
        }

        private void closeAllPlugin()
        {
            foreach (KeyValuePair<String, IPlugin> pair in mPlugins)
            {
                var plugin = pair.Value;
                // Only plugins with an open file are closed and shut down; the others are left as
                // they are.
                if (plugin.isFileOpened())
                {
                    plugin.closeFile();
                    plugin.shutdown();
                }
            }
        }

        private bool saveFile(string filename)
        {
            foreach (KeyValuePair<String, IPlugin> pair in mPlugins)
            {
                var plugin = pair.Value;
                // Dictionary order decides which plugin handles the file when several accept the
                // same name, because the first match saves and returns.
                if (plugin.isSupportSaveFile(filename))
                {
                    plugin.saveFile(filename);
                    return true;
                }
            }

            return false;
        }

        private void openFile(string fileName)
        {
            // Whatever is open is closed before anything is loaded.
            closeAllPlugin();

            foreach (KeyValuePair<String, IPlugin> pair in mPlugins)
            {
                IPlugin plugin = pair.Value;
				// Every plugin that accepts the name is initialized and opens the file, not just
				// the first one.
				if (plugin.isSupportLoadFile(fileName))
				{
                    plugin.init();
                    plugin.openFile(fileName);
                }
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            // The initial directory is set only once, to the working directory; after that the
            // dialog uses its own default.
            if (_InitialDirectory.Length <= 0)
            {
                _InitialDirectory = Directory.GetCurrentDirectory();
                openDialog.InitialDirectory = _InitialDirectory;
            }

            // The filter is built in three passes: a first entry whose description lists all
            // formats, then its pattern joining every extension with ';', then one entry per
            // format. With extensions a and b described as A and B, the result is "A(*.a) B(*.b)
            // |*.a;*.b;|A(*.a)|*.a|B(*.b)|*.b".
            String filter = "";
            foreach (KeyValuePair<string, IPlugin> pair in mPlugins)
            {
                Dictionary<string, string> allFilters = pair.Value.getSupportLoadExt();
                foreach (KeyValuePair<string, string> p in allFilters)
                {
                    filter += p.Value + "(*." + p.Key + ") ";
                }
            }

            filter += "|";

            foreach (KeyValuePair<string, IPlugin> pair in mPlugins)
            {
                var allFilters = pair.Value.getSupportLoadExt();
                foreach (KeyValuePair<string, string> pp in allFilters)
                {
                    filter += "*." + pp.Key + ";";
                }
            }

            foreach (KeyValuePair<string, IPlugin> pair in mPlugins)
            {
                var allFilters = pair.Value.getSupportLoadExt();
                foreach (KeyValuePair<string, string> pp in allFilters)
                {
                    filter += "|" + pp.Value + "(*." + pp.Key + ")|*." + pp.Key;
                }
            }

            openDialog.Filter = filter;

            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                openFile(openDialog.FileName);
                mFileName = openDialog.FileName;
            }
        }

		/// <summary>
		/// The Tag of the clicked item holds the plugin that creates the new document.
		/// </summary>
		private void toolStripMenuItemNew_Click( object sender, EventArgs e )
        {
            closeAllPlugin();

            var menuItem = sender as ToolStripMenuItem;
            var plugin = menuItem.Tag as IPlugin;
            plugin.init();
            plugin.newFile();

            // An empty name sends the next Save to Save As.
            mFileName = "";
        }
        #endregion

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog();
        }

        private void onSizeChanged(object sender, EventArgs e)
        {
        }

        private void play()
        {
        }

        private void stop()
        {
        }

        private void reload()
        {
        }

        private void mPlayToolStripButton_Click_1(object sender, EventArgs e)
        {
            play();
        }

        private void mStopToolStripButton_Click(object sender, EventArgs e)
        {
            stop();
        }

        private void menuImportPlist_Click(object sender, EventArgs e)
        {
            // A tree node must be selected before the dialog is offered.
            if (mTree.SelectedNode == null)
            {
                return;
            }

            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = "粒子效果文件(*.plist)|*.plist";
            openDialog.ShowDialog();
        }

        private void menuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void toolStripButtonReload_Click(object sender, EventArgs e)
        {
            reload();
        }

        private void SettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the application settings in the property grid for editing.
            mPropertyGrid.SelectedObject = Settings.Default;
        }

        private void toolStripCameraType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 selects the 2D camera, and any other index selects the 3D camera.
            if (toolStripCameraType.SelectedIndex == 0)
            {
                lua.app.activate2DCamera();
                return;
            }

            lua.app.activate3DCamera();
        }

        /// <summary>
        /// Setting SelectedIndex raises SelectedIndexChanged when the index changes, which
        /// activates the matching camera; an unknown mode falls back to 2D.
        /// </summary>
        public void setCameraMode(CameraMode mode)
        {
            switch (mode)
            {
                case CameraMode.Camera_2D:
                    toolStripCameraType.SelectedIndex = 0;
                    return;
                case CameraMode.Camera_3D:
                    toolStripCameraType.SelectedIndex = 1;
                    return;
                default:
                    toolStripCameraType.SelectedIndex = 0;
                    return;
            }
        }

        private void MaterialToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Editor.Plugins.MaterialEditor.MaterialUI.Singleton.showMaterialDialog();
        }

        private void CurveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditorUI.Singleton.getCurveEditor().showCurveForm();
        }

        public void showAnimationClipDialog()
        {
            // The clip editor opens only when the timeline clock is an AnimationClock with an
            // animation loaded; otherwise nothing happens.
            AnimationClock clock = EditorUI.Singleton.timeline.Clock as AnimationClock;
            if (clock != null && clock.getAnimation() != null)
            {
                AnimationClipEditor clipEditor = new AnimationClipEditor(clock, clock.getAnimation());
                clipEditor.Show();
            }
        }

        private void ToolStripMenuItemAnimationClip_Click(object sender, EventArgs e)
        {
            showAnimationClipDialog();
        }

		#region alignment
        /// <summary>
        /// The alignment handlers forward to alignTool on the global app object, with no checks of
        /// their own.
        /// </summary>
        private void AlignLeft_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.@global.app.alignTool.AlignLeft();
        }

        private void AlignCenter_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.@global.app.alignTool.AlignCenter();
        }

        private void AlignRight_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.@global.app.alignTool.AlignRight();
        }

        private void AlignTop_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.@global.app.alignTool.AlignTop();
        }
        #endregion
    }
}
