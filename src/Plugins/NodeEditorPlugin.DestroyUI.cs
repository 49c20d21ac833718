/*
 * Keeps the node tree in step with property-grid edits, removes the plugin's UI hooks, and maps
 * keys and toolbar clicks to editor actions. Edits to the selected Lua object update its tree
 * node's text or check state. destroyUI unsubscribes handlers from the shared tree, property grid
 * and main view, clears the tree, and deactivates any active node tool.
 */
namespace Editor.Plugins
{
	internal partial class NodeEditorPlugin : IPlugin
	{
		private void propertyGrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			// The match is against the grid's displayed label text, so changing that label
			// elsewhere silently disables this branch.
			if (e.ChangedItem.Label == "名字")
			{
				var selectedNode = EditorGlobal.Singleton.getSelectLuaObject();
				if (selectedNode != null)
				{
					System.Windows.Forms.TreeNode treenode = this.findTreeNodeByLuaNode(selectedNode);
					if (treenode != null)
					{
						// autoSetNodeName runs first, then the tree text is taken straight from
						// the grid's new value.
						EditorGlobal.Singleton.global.app.editor.autoSetNodeName(selectedNode);
						treenode.Text = (string)e.ChangedItem.Value;
					}
				}
			}
			else if (e.ChangedItem.Label == "可见性")
			{
				var selectedNode = EditorGlobal.Singleton.getSelectLuaObject();
				if (selectedNode != null)
				{
					var treenode = this.findTreeNodeByLuaNode(selectedNode);
					if (treenode != null)
					{
						// The check state is the inverse of the edited value: true clears the
						// checkbox, false sets it.
						treenode.Checked = !(bool)e.ChangedItem.Value;
					}
				}
			}
		}

		protected virtual void destroyUI()
		{
			// The tree, grid and main view are singletons that outlive this plugin, so any handler
			// left attached would keep calling back into this instance.
			Editor.EditorUI.Singleton.propertyGrid.PropertyValueChanged -= this.propertyGrid_PropertyValueChanged;
			Editor.EditorUI.Singleton.tree.AfterSelect -= this.tree_AfterSelect;
			Editor.EditorUI.Singleton.tree.AfterCheck -= this.tree_AfterCheck;
			Editor.EditorUI.Singleton.tree.BeforeClearSelectedNodes -= this.tree_BeforeClearSelectedNodes;
			Editor.EditorUI.Singleton.tree.KeyUp -= this.tree_KeyUp;
			Editor.EditorUI.Singleton.tree.ContextMenuStrip = null;

			this.setPropertyObject(null);
			Editor.EditorUI.Singleton.tree.Nodes.Clear();

			Editor.EditorUI.Singleton.tree.LabelEdit = false;
			Editor.EditorUI.Singleton.tree.AfterLabelEdit -= this.mTree_AfterLabelEdit;
			Editor.EditorUI.Singleton.tree.ItemDrag -= this.mTree_ItemDrag;
			Editor.EditorUI.Singleton.tree.DragDrop -= this.mTree_DragDrop;
			Editor.EditorUI.Singleton.tree.DragEnter -= this.mTree_DragEnter;
			Editor.EditorUI.Singleton.tree.KeyDown -= this.MultiSelectTreeview_KeyDown;

			Editor.EditorUI.Singleton.mainView.AllowDrop = false;
			Editor.EditorUI.Singleton.mainView.DragDrop -= this.mainView_DragDrop;
			Editor.EditorUI.Singleton.mainView.DragEnter -= this.mainView_DragEnter;

			this.destroyToolbar();

			// Nulling the reference means a repeated destroyUI call does not deactivate the same
			// tool twice.
			if (this.mActivateNodeTool != null)
			{
				this.mActivateNodeTool.deactivate();
				this.mActivateNodeTool = null;
			}
		}

		private void tree_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.F1)
			{
				Editor.EditorUI.Singleton.mainForm.showAnimationClipDialog();
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.F2)
			{
				Editor.EditorUI.Singleton.getCurveEditor().showCurveForm();
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.F3)
			{
				Editor.Plugins.MaterialEditor.MaterialUI.Singleton.showMaterialDialog();
			}

			// Node-type hotkeys are checked even after an F1–F3 match, so a type bound to F1 both
			// opens the dialog and adds a node; only the first matching type is added.
			foreach (var pair in this.mNodeTypes)
			{
				if (e.KeyCode == pair.Value.hotKey)
				{
					this.addNodeByType(pair.Value.type);
					return;
				}
			}
		}

		protected void Play_Click(object sender, System.EventArgs e)
		{
			EditorGlobal.Singleton.global.app.editor.play();
		}

		protected void Stop_Click(object sender, System.EventArgs e)
		{
			EditorGlobal.Singleton.global.app.editor.stop();
		}
	}
}
