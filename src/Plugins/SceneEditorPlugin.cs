/*
 * Scene-file plugin for the node editor. The constructor registers node types with shortcut keys.
 * newFile asks for scene and tile sizes before building a node and map. init adds an obstacle tool
 * and switches to a 3D camera. The two toolbar buttons either toggle obstacle and grid visibility
 * or generate a height field from the selected tree node and save it under the editor's directory.
 */
using Editor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Editor.Plugins.NodeEditor;
using Editor.Plugins.NodeEditor.Nodes;
using Editor.Plugins.SceneEditor;

namespace Editor.Plugins
{
    class SceneEditorPlugin : NodeEditorPlugin
    {
        public SceneEditorPlugin() :
            base()
        {
            mName = "场景";
            mExt = "scene";
            mEditorClassName = "SceneEditor";
            // Each node type is registered with a shortcut key; the two billboard types get
            // Keys.None and so have no shortcut.
            addNodeType(typeof(Node), Keys.D1);
            addNodeType(typeof(Scene), Keys.D2);
            addNodeType(typeof(AIModelNode), Keys.D3);
            addNodeType(typeof(ModelNode), Keys.D4);
            addNodeType(typeof(Billboard2DNode), Keys.None);
            addNodeType(typeof(Billboard3DNode), Keys.None);
            addNodeType(typeof(EffectFileNode), Keys.D5);
            addNodeType(typeof(SoundSourceNode), Keys.D6);
            addNodeType(typeof(SphericalCameraNode), Keys.D7);
        }

        public override void newFile()
        {
            SceneSettingDialog dlg = new SceneSettingDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // A new node and map are created only after the dialog returns OK.
                mNode = EditorGlobal.Singleton.global.app.editor.newNode();
                // The map's size comes from the dialog's scene and tile values.
                EditorGlobal.Singleton.global.app.editor.initMap(dlg.mSceneWidth, dlg.mSceneHeight, dlg.mTileWidth, dlg.mTileHeight);

                // createUI runs only on the OK path, so no UI is built for a cancelled new file.
                createUI();
            }
            else
            {
                // Cancelling opens no file, so the init the New menu made is undone here: a plugin
                // with no open file is never shut down by closeAllPlugin.
                shutdown();
            }
        }

        public override void init()
        {
            base.init();

            // The obstacle tool is added after base.init, so it follows whatever tools the base
            // class put in mNodeTool.
            mNodeTool.Add(new ObstacleTool());

        EditorUI.Singleton.mainForm.setCameraMode(CameraMode.Camera_3D);
        }
        protected override void createToolbar()
        {
            ToolStripButton buttonCreate = new ToolStripButton("创建高度图");
            buttonCreate.Click += buttonCreateHeightField_Click;
            addTool(buttonCreate);
            ToolStripButton buttonShow = new ToolStripButton("隐藏障碍块");
            buttonShow.CheckOnClick = true;
            buttonShow.CheckedChanged += buttonShowBlock_CheckedChanged;
            addTool(buttonShow);

            base.createToolbar();
        }
        private void buttonShowBlock_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripButton button = (ToolStripButton)sender;
            // Checked hides and unchecked shows, so the obstacle node and the grid node always
            // share one visibility.
            EditorGlobal.Singleton.app.editor.MapEditor.ObstacleNode.setVisible(!button.Checked);
            EditorGlobal.Singleton.app.editor.MapEditor.GridNode.setVisible(!button.Checked);
        }
        private void buttonCreateHeightField_Click(object sender, EventArgs e)
        {
            FileDialog dialog = new SaveFileDialog();
            dialog.Title = "选择需要保存的高度图文件";
            dialog.Filter = "高度图文件(*.hmap)|*.hmap|*.*|*.*";

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string relFilename = UIFilenameEditor.GetRelativePath(AppDomain.CurrentDomain.BaseDirectory, dialog.FileName);
                // A relative path starting with ".." lies outside the editor's base directory.
                // Such a path is refused, and the dialog is disposed before the early return
                // because the Dispose at the end is skipped.
                if (relFilename.StartsWith(".."))
                {
                    MessageBox.Show("不能使用编辑器目录之外的资源:\r\n" + "from:" + AppDomain.CurrentDomain.BaseDirectory + "to:" + dialog.FileName + "rel:" + relFilename);
                    dialog.Dispose();
                    return;
                }

                // Only the first selected tree node is used; with no selection, nothing is
                // generated or saved and no message is shown.
                TreeNode node = EditorUI.Singleton.tree.SelectedNodes.FirstOrDefault();
                if (node != null)
                {
                    var tag = node.Tag;

                    // The node's Tag and a point built from (0.5, 0.5) go to generateHeightField.
                    // The result is dynamic, so save is resolved at runtime.
                    dynamic heightField = EditorGlobal.Singleton.global.cc.HeightFieldComponent.generateHeightField(tag, EditorGlobal.Singleton.global.cc.p.Call(0.5, 0.5));

                    heightField.save(relFilename);

                    if (mNode.getHeightMap() == relFilename)
                    {
                        mNode.setHeightMap(relFilename);
                    }
                    MessageBox.Show("保存高度图文件成功：" + relFilename);
                }
            }

            // This Dispose covers both the saved and the cancelled dialog.
            dialog.Dispose();
        }
    }
}
