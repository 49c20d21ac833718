/*
 * Rebuilds the editor's shared tree view from the node held in mNode and handles renaming from
 * that tree. updateTree clears the tree, adds a root for mNode, then recurses through addTreeNode,
 * storing each model node in its TreeNode's Tag so label edits and selection can map back to it.
 * Selection is restored by matching model objects with EqualsObject.
 */
using System;
using System.Windows.Forms;

namespace Editor.Plugins
{
    partial class NodeEditorPlugin: IPlugin
    {
        protected dynamic mNode;

        public static NodeEditorPlugin Singleton;

        private void updateTree(Object selectedObject)
        {
            MultiSelectTreeview.MultiSelectTreeview tree = EditorUI.Singleton.tree;

            if (selectedObject == null)
            {
                // When no object is passed, the selected node's model object is captured before
                // Clear discards it, so the rebuild can reselect it.
                selectedObject = (tree.SelectedNode != null) ? tree.SelectedNode.Tag : null;
            }

            tree.Nodes.Clear();
            TreeNode rootNode = new TreeNode(mNode.getName());
            rootNode.Tag = mNode;
            tree.Nodes.Add(rootNode);
            if (selectedObject == null || mNode.EqualsObject(selectedObject))
            {
                try
                {
                    tree.SelectedNode = rootNode;
                    tree.SelectedNode.EnsureVisible();
                }
                catch (Exception e)
                {
                    e.GetBaseException();                    
                }
            }
            else
            {
                // The root is selected in both branches; addTreeNode later moves the selection to
                // a descendant matching selectedObject.
                tree.SelectedNode = rootNode;
                tree.SelectedNode.EnsureVisible();
            }


            foreach (var level1 in mNode.getChildren()){
                addTreeNode(rootNode, level1, selectedObject);
            }
            tree.ExpandAll();
        }

        private void addTreeNode(TreeNode parent, dynamic luaNode, object selected, int index = -1)
        {
            MultiSelectTreeview.MultiSelectTreeview tree = EditorUI.Singleton.tree;

            TreeNode treeNode = new TreeNode(luaNode.getName());
            treeNode.Tag = luaNode;
            // A checked node is hidden, as tree_AfterCheck sets it.
            treeNode.Checked = !luaNode.isVisible();
            TreeNodeCollection nodes = (parent != null) ? parent.Nodes : tree.Nodes;
            // An index outside 0..Count falls back to appending, e.g. index 5 with 3 siblings
            // appends; recursive calls pass no index, so children keep getChildren order.
            if (index >= 0 && index <= nodes.Count)
                nodes.Insert(index, treeNode);
            else
                nodes.Add(treeNode);

            if (selected != null && luaNode.EqualsObject(selected))
            {
                tree.SelectedNode = treeNode;
                tree.SelectedNode.EnsureVisible();
            }

            foreach (var child in luaNode.getChildren())
            {
                addTreeNode(treeNode, child, selected);
            }
        }

       
		
		private void mTree_AfterLabelEdit(System.Object sender, NodeLabelEditEventArgs e)
		{
			// Empty or whitespace labels are rejected, keeping the old name.
			if (string.IsNullOrWhiteSpace(e.Label))
			{
				e.CancelEdit = true;
				return;
			}
			bool sameName = false;
			checkNodeName(e.Label, ref sameName);
			if (sameName)
			{
				e.CancelEdit = true;
				MessageBox.Show("节点名字重名了，重新命名");
				return;
			}
			dynamic node = e.Node.Tag;
			node.setName(e.Label);
			e.CancelEdit = false;
		}


		/// <summary>
		/// sameName is only ever set to true here, so callers must start it at false; a match on
		/// the root name returns before any child is checked.
		/// </summary>
		private void checkNodeName(string nodeName, ref bool sameName)
		{
			if (mNode.getName() == nodeName)
			{
				sameName = true;
				return;
			}

			foreach (var child in mNode.getChildren())
			{
				checkChildNodeName(child, nodeName, ref sameName);
			}
		}



       
    }

}
