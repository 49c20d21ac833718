/*
 * Builds and tears down the node editor's interface: toolbar buttons, the tree's context menu and
 * event hooks, and drag-and-drop of node types from the toolbar onto the main view. createUI fills
 * the context menu, subscribes to tree and property-grid events, then calls createToolbar, which
 * registers every added item through addTool so that destroyToolbar can later remove exactly those
 * items. Tool buttons carry their INodeEditorTool in Tag, and node-type buttons and menu items
 * carry a Type, which the click and drop handlers read back. Only one tool is active at a time,
 * tracked in mActivateNodeTool, and activateTool moves the Checked mark between buttons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Editor.Plugins
{
    partial class NodeEditorPlugin : IPlugin
    {
        public virtual void saveFile(string filename)
        {
            EditorGlobal.Singleton.global.app.editor.save(filename);
        }

        public virtual bool isFileOpened()
        {
            return mNode != null;
        }
        
        /// <summary>
        /// The UI is destroyed before the editor closes the node, and mNode is cleared last so
        /// isFileOpened reports false only after teardown.
        /// </summary>
        public virtual void closeFile()
        {
            destroyUI();

            EditorGlobal.Singleton.global.app.editor.closeNode();
            mNode = null;
        }

        /// <summary>
        /// Every item added here is recorded so destroyToolbar can remove it later without touching
        /// items the strip already had.
        /// </summary>
        public void addTool(ToolStripItem item)
        {
            mAllToolItems.Add(item);
            ToolStrip toolStrip = EditorUI.Singleton.toolStrip;
            toolStrip.Items.Add(item);
        }

        protected virtual void createToolbar()
        {
            // Assumes the strip already holds play and stop at indexes 0 and 1; those two are
            // never passed to addTool, so they stay on the strip after teardown.
            ToolStrip toolStrip = EditorUI.Singleton.toolStrip; 
            toolStrip.Items[0].Click += new EventHandler(Play_Click);
            toolStrip.Items[1].Click += new EventHandler(Stop_Click);

            // The INodeEditorTool in Tag is how toolItem_Click finds which tool to activate.
            foreach (INodeEditorTool i in mNodeTool)
            {
                ToolStripButton button = new ToolStripButton(i.getName());
                button.Tag = i;
                button.Click += new EventHandler(toolItem_Click);
                button.CheckOnClick = true;
                addTool(button);
            }
            addTool(new ToolStripSeparator());
            // Tag holds the node's Type, which both a click and a drag onto the main view read
            // back to know what to create.
            foreach (KeyValuePair<string, NodeType> i in mNodeTypes)
            {
                ToolStripButton button = new ToolStripButton(i.Key);
                button.Tag = i.Value.type;
                button.MouseDown += new MouseEventHandler(buttonNodeCreate_MouseDown);
                button.Click += new EventHandler(AddNodeMenu_Click);
                addTool(button);
            }
            addTool(new ToolStripSeparator());
            // Needs at least one tool in mNodeTool, because the first one is activated by default.
            activateTool(mNodeTool[0]);
        }

        private void buttonNodeCreate_MouseDown(object sender, MouseEventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;
            // The button itself is the drag payload, so the drop handler can read the node Type
            // from its Tag.
            button.DoDragDrop(button, DragDropEffects.Copy);
        }

        private void mainView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ToolStripItem)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        void mainView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ToolStripItem)))
            {
                // The drop is ignored when the payload's Tag is not a Type or when no tree node is
                // selected to serve as the parent.
                Type type = (e.Data.GetData(typeof(ToolStripItem)) as ToolStripItem).Tag as Type;
                if (type == null || EditorUI.Singleton.tree.SelectedNode == null)
                {
                    return;
                }
                // e.X and e.Y are screen coordinates, so they are converted to mainView client
                // coordinates before going to cc.p.
                Point point = EditorUI.Singleton.mainView.PointToClient(new Point(e.X, e.Y));
                dynamic p = EditorGlobal.Singleton.global.cc.p.Call(point.X, point.Y);
                dynamic selectedNode = EditorUI.Singleton.tree.SelectedNode.Tag;
                // Only the simple type name, without namespace, is passed to placeNode, along with
                // the selected node's Tag as the parent and the converted point.
                EditorGlobal.Singleton.global.app.editor.placeNode(type.Name, selectedNode, p);
            }
        }

        void activateTool(INodeEditorTool tool)
        {
            // Selecting the tool that is already active does nothing, so deactivate and activate
            // are never called twice in a row on it.
            if (tool != mActivateNodeTool)
            {
                // On the very first activation there is no previous tool, so this block is skipped
                // and no button's Checked state is changed.
                if (mActivateNodeTool != null)
                {
                    mActivateNodeTool.deactivate();
                    foreach (var item in EditorUI.Singleton.toolStrip.Items)
                    {
                        ToolStripButton button = item as ToolStripButton;
                        if (button != null)
                        {
                            // Buttons are matched by reference on Tag, so the old tool's button is
                            // unchecked and the new tool's button is checked in the same pass.
                            if (button.Tag == mActivateNodeTool)
                            {
                                button.Checked = false;
                            }

                            if (button.Tag == tool)
                            {
                                button.Checked = true;
                            }
                        }
                    }
                }
                    
                // The field is set before activate runs, so the tool is already current while its
                // activate code executes.
                this.mActivateNodeTool = tool;
                tool.activate();
            }
        }

        void toolItem_Click(object sender, EventArgs e)
        {
            INodeEditorTool tool = (sender as ToolStripItem).Tag as INodeEditorTool;
            activateTool(tool);
        }

        protected void destroyToolbar()
        {
            ToolStrip toolStrip = EditorUI.Singleton.toolStrip;
            // Removing with a new delegate works because delegates compare equal when their target
            // and method match.
            toolStrip.Items[0].Click -= new EventHandler(Play_Click);
            toolStrip.Items[1].Click -= new EventHandler(Stop_Click);

            foreach (var item in mAllToolItems)
            {
                toolStrip.Items.Remove(item);
            }
            mAllToolItems.Clear();
        }

        // 创建界面
        protected virtual void createUI()
        {
            // 创建菜单
            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
            foreach (KeyValuePair<string, NodeType> i in mNodeTypes)
            {
                ToolStripMenuItem itemCreateNode = new ToolStripMenuItem();
                // The hotkey hint is appended only when the node type has a key other than
                // Keys.None.
                itemCreateNode.Text = "创建" + i.Key + (i.Value.hotKey == Keys.None ? "" : "\t(热键:" + i.Value.hotKey.ToString() + ")");
                // Same Type tag as the toolbar buttons, so AddNodeMenu_Click handles both the menu
                // items and the buttons.
                itemCreateNode.Tag = i.Value.type;
                itemCreateNode.Click += new EventHandler(AddNodeMenu_Click);
                contextMenuStrip.Items.Add(itemCreateNode);
            }
            contextMenuStrip.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem itemRenameNode = new ToolStripMenuItem();
            itemRenameNode.Text = "重命名节点(&R)\t热键:`";
            itemRenameNode.Click += new EventHandler(RenameNodeMenu_Click);
            contextMenuStrip.Items.Add(itemRenameNode);

            ToolStripMenuItem itemCopyNode = new ToolStripMenuItem();
            itemCopyNode.Text = "复制(&C) \t热键:Ctrl + C";
            itemCopyNode.Click += new EventHandler(CopyNodeMenu_Click);
            contextMenuStrip.Items.Add(itemCopyNode);

            ToolStripMenuItem itemPasteNode = new ToolStripMenuItem();
            itemPasteNode.Text = "粘贴(&P) \t热键:Ctrl + V";
            itemPasteNode.Click += new EventHandler(PasteNodeMenu_Click);
            contextMenuStrip.Items.Add(itemPasteNode);

            ToolStripMenuItem itemCopyNodeAnim = new ToolStripMenuItem();
            itemCopyNodeAnim.Text = "复制动画 \t热键:Ctrl + D";
            itemCopyNodeAnim.Click += new EventHandler(CopyNodeAnimMenu_Click);
            contextMenuStrip.Items.Add(itemCopyNodeAnim);

            ToolStripMenuItem itemPasteNodeAnim = new ToolStripMenuItem();
            itemPasteNodeAnim.Text = "粘贴动画 \t热键:Ctrl + F";
            itemPasteNodeAnim.Click += new EventHandler(PasteNodeAnimMenu_Click);
            contextMenuStrip.Items.Add(itemPasteNodeAnim);

            contextMenuStrip.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem itemDelNode = new ToolStripMenuItem();
            itemDelNode.Text = "删除节点(&D)\t热键:Delete";
            itemDelNode.Click += new EventHandler(DelNodeMenu_Click);
            contextMenuStrip.Items.Add(itemDelNode);

            EditorUI.Singleton.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);

            EditorUI.Singleton.tree.ContextMenuStrip = contextMenuStrip;
            EditorUI.Singleton.tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
            EditorUI.Singleton.tree.AfterCheck += new TreeViewEventHandler(tree_AfterCheck);
            EditorUI.Singleton.tree.BeforeClearSelectedNodes += new EventHandler(tree_BeforeClearSelectedNodes);
            EditorUI.Singleton.tree.KeyUp += new KeyEventHandler(tree_KeyUp);
            EditorUI.Singleton.tree.LabelEdit = true;
            EditorUI.Singleton.tree.AfterLabelEdit += new NodeLabelEditEventHandler(mTree_AfterLabelEdit);
            EditorUI.Singleton.tree.ItemDrag += new ItemDragEventHandler(mTree_ItemDrag);
            EditorUI.Singleton.tree.DragDrop += new DragEventHandler(mTree_DragDrop);
            EditorUI.Singleton.tree.DragEnter += new DragEventHandler(mTree_DragEnter);
            EditorUI.Singleton.tree.KeyDown += new KeyEventHandler(MultiSelectTreeview_KeyDown);
            // The toolbar is built after the tree is hooked up, and updateTree(null) then fills
            // the tree.
            createToolbar();
            updateTree(null);

            // AllowDrop must be true or the main view never raises DragEnter or DragDrop.
            EditorUI.Singleton.mainView.AllowDrop = true;
            EditorUI.Singleton.mainView.DragDrop += new DragEventHandler(mainView_DragDrop);
            EditorUI.Singleton.mainView.DragEnter += new DragEventHandler(mainView_DragEnter);
        }

        /// <summary>
        /// Resets the background of the direct children of each selected node before the selection
        /// is cleared; the selected nodes themselves and deeper descendants are left as they are.
        /// </summary>
        void tree_BeforeClearSelectedNodes(object sender, EventArgs e)
        {
            MultiSelectTreeview.MultiSelectTreeview treeView = (MultiSelectTreeview.MultiSelectTreeview)sender;
            foreach (TreeNode mTreeNode in treeView.SelectedNodes)
            {
                foreach (TreeNode i in mTreeNode.Nodes)
                {
                    i.BackColor = Color.Transparent;
                }
            }
        }

        private void tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            dynamic info = e.Node.Tag;
            // Visibility is the inverse of the check box: checking a node calls setVisible(false),
            // and unchecking it calls setVisible(true).
            info.setVisible(!e.Node.Checked);
        }
    }
}
