/*
 * Copies and pastes node animation data through the clipboard, adds new nodes, and reacts to tree
 * selection. Copying turns each selected node into a binary string and puts the list on the
 * clipboard. Pasting rebuilds each entry and applies it to the one selected node. New nodes are
 * built from a menu item's type, added under the selected node through the undo manager, and shown
 * in the property panel.
 */
namespace Editor.Plugins
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;

    using Editor;

    internal partial class NodeEditorPlugin : IPlugin
    {
        public void copyAnim()
        {
            List<String> dataList = new List<String>();
            String data = "";

            foreach (TreeNode tn in EditorUI.Singleton.tree.SelectedNodes)
            {
                dynamic selectedNode = tn.Tag;
                // When recalcAllPList is present it runs before saveToBinaryString, so the string
                // is taken after that update.
                if (selectedNode.recalcAllPList != null)
                {
                    selectedNode.recalcAllPList();
                }
                data = (string)selectedNode.saveToBinaryString();
                dataList.Add(data);
            }

            // The clipboard holds a List<string> with one entry per selected node, and pasteAnim
            // reads back exactly this type.
            Clipboard.SetDataObject(dataList);
        }

        public void CopyNodeAnimMenu_Click(Object sender, System.EventArgs e)
        {
            copyAnim();
        }

        public void pasteAnim()
        {
            // Any exception, for example when no node is selected, ends the paste silently, and
            // entries already applied stay applied.
            try
            {
                IDataObject iData = Clipboard.GetDataObject();
                if (iData.GetDataPresent(typeof(List<string>)))
                {
                    List<String> dataList = (List<string>)(iData.GetData(typeof(List<string>)));
                    dynamic targetNode = EditorUI.Singleton.tree.SelectedNode.Tag;

                    foreach (var data in dataList)
                    {
                        var node = EditorGlobal.Singleton.global.cc.StreamObject.createFromBinaryString(data);
                        node.SpriteFrameFiles = null;
                        // Every clipboard entry goes to the same target node, one after another.
                        EditorGlobal.Singleton.app.editor.commandCopyNodeAnim(node, targetNode);
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        public void PasteNodeAnimMenu_Click(Object sender, System.EventArgs e)
        {
            pasteAnim();
        }

        private void addNodeByType(Type t)
        {
            if (t == null || EditorUI.Singleton.tree.SelectedNode == null)
            {
                return;
            }

            dynamic global = EditorGlobal.Singleton.global;
            dynamic node = global.app.editor.createNode(t.Name);

            dynamic parent = EditorUI.Singleton.tree.SelectedNode.Tag;
            // The node is added through the undo/redo manager, so the addition can be undone.
            global.app.undoRedoManager.doCommand(global.Commands.addNode(node, parent));
            setPropertyObject(node);
        }

        private void AddNodeMenu_Click(object sender, EventArgs e)
        {
            // A Tag that is not a Type gives null, which addNodeByType ignores.
            Type t = (sender as ToolStripItem).Tag as Type;
            addNodeByType(t);
        }

        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            dynamic node = e.Node.Tag;
            if (node != null)
            {
                Color c = Color.Thistle;
                // Only the direct children are tinted; tree_BeforeClearSelectedNodes resets them
                // before the selection changes.
                foreach (TreeNode tn in e.Node.Nodes)
                {
                    tn.BackColor = c;
                }
            }

            // setPropertyObject is called even when the node's Tag is null.
            setPropertyObject(node);
            updateSelectRectByTree();
        }

    }
}
