using System;
using System.Windows.Forms;

namespace Editor.Plugins
{
	partial class NodeEditorPlugin : IPlugin
	{
		#region 事件响应
		//递归检测XX名称是否重复
		private void checkChildNodeName(dynamic node, string nodeName, ref bool sameName)
		{
			// Walks the whole subtree depth-first; sameName is only ever set to true, so the
			// caller must pass it in as false.
			// A null node also counts as a match, so a missing parent reports the name as taken.
			if (node == null || node.getName() == nodeName)
			{
				sameName = true;
				return;
			}
			foreach(var childNode in node.getChildren())
			{
				checkChildNodeName(childNode, nodeName, ref sameName);
			}
		}

		//拖动
		private void mTree_ItemDrag(object sender, ItemDragEventArgs e)
		{
			EditorUI.Singleton.tree.DoDragDrop(e.Item, DragDropEffects.Move);
		}
		private void mTree_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(TreeNode)))
				e.Effect = DragDropEffects.Move;
			else
				e.Effect = DragDropEffects.None;
		}
		private void mTree_DragDrop(object sender, DragEventArgs e)
		{
			TreeNode targetNode = null;
			if (e.Data.GetDataPresent(typeof(TreeNode)) == true)
			{
				// targetNode is the dragged node; the node under the cursor is found below.
				targetNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
			}
			else
			{
				MessageBox.Show("error");
			}

			Position.X = e.X;
			Position.Y = e.Y;
			// DragEventArgs gives screen coordinates, and GetNodeAt needs tree client coordinates.
			Position = EditorUI.Singleton.tree.PointToClient(Position);

			TreeNode treeNode = EditorUI.Singleton.tree.GetNodeAt(Position);

			//找到目标
			if(treeNode != null && treeNode.Parent != targetNode && treeNode != targetNode)
			{
				// If the data held no TreeNode, targetNode is still null here once the message box
				// closes.
				dynamic curObj = targetNode.Tag;
				dynamic parentObj = treeNode.Tag;

				EditorGlobal.Singleton.global.app.editor.commandModityNode(curObj, parentObj);
			}

		}

		//快捷键
		private void MultiSelectTreeview_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control == true && e.KeyCode == Keys.Z)
			{
				EditorGlobal.Singleton.global.app.undoRedoManager.undo();
				e.SuppressKeyPress = true; // Stops other controls on the form receiving event.
				e.Handled = true;
			}
			else if (e.Control == true && e.KeyCode == Keys.Y)
			{
				EditorGlobal.Singleton.global.app.undoRedoManager.redo();
				e.SuppressKeyPress = true; // Stops other controls on the form receiving event.
				e.Handled = true;
			}
			else if (e.Control == true && e.KeyCode == Keys.C)
			{
				copy();
				e.SuppressKeyPress = true; // Stops other controls on the form receiving event.
				e.Handled = true;
			}
			else if (e.Control == true && e.KeyCode == Keys.V)
			{
				paste();
				e.SuppressKeyPress = true; // Stops other controls on the form receiving event.
				e.Handled = true;
			}
			else if (e.Control == true && e.KeyCode == Keys.D)
			{
				copyAnim();
				e.SuppressKeyPress = true; // Stops other controls on the form receiving event.
				e.Handled = true;
			}
			else if (e.Control == true && e.KeyCode == Keys.F)
			{
				pasteAnim();
				e.SuppressKeyPress = true; // Stops other controls on the form receiving event.
				e.Handled = true;
			}
			else if(e.KeyCode == Keys.Oemtilde && EditorUI.Singleton.tree.SelectedNode != null)
			{
				EditorUI.Singleton.tree.SelectedNode.BeginEdit();
				e.SuppressKeyPress = true; // Stops other controls on the form receiving event.
				e.Handled = true;
			}
			else if(e.KeyCode == Keys.Delete)
			{
				//删除对象
				EditorGlobal.Singleton.global.app.editor.commandDeleteSelectNodes();
			}
		}
	}
	#endregion
}
